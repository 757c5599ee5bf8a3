/*
 * Shows a flow's steps on one DevExpress StepProgressBar, with one item per step in flow order and
 * the inherited overall bar and status label stacked below it. ConfigureStepsFromFlow rebuilds the
 * items from flowProcess.FlowSteps. The Mark and Update overrides then change one item's state,
 * progress and second caption. Because items are added in flow order, the flow index is used
 * directly as the item index, and any index outside the items is ignored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Admin
{
    public class FlowProgressUIStepBar<T> : FlowProgressUIBase<T>
        where T : ORMObject, new()
    {
        /// <summary>
        /// Holds one item per flow step, at the same index the step has in FlowSteps.
        /// </summary>
        private StepProgressBar stepProgressBar;

        public FlowProgressUIStepBar() : base()
        {
            InitializeStepBarComponents();
        }

        private void InitializeStepBarComponents()
        {
            // Αρχικοποίηση του StepProgressBar και προσαρμογή του στο UI
            this.stepProgressBar = new StepProgressBar();
            this.stepProgressBar.Dock = DockStyle.Top;
            this.stepProgressBar.Height = 120;
            this.stepProgressBar.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

            // Ρύθμιση εμφάνισης
            this.stepProgressBar.DistanceBetweenContentBlockElements = 35;
            this.stepProgressBar.IndicatorToContentBlockDistance = 5;
            this.stepProgressBar.IndentBetweenItems = 80;
            this.stepProgressBar.ItemOptions.Indicator.Width = 20;
            this.stepProgressBar.ConnectorLineThickness = 1;
            this.stepProgressBar.Appearances.CommonActiveColor = Color.RoyalBlue;
            this.stepProgressBar.Appearances.CommonInactiveColor = Color.LightGray;
            this.stepProgressBar.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;

            // Προσθήκη στο mainPanel από τον αρχικό UserControl
            this.mainPanel.Controls.Add(stepProgressBar);

            // Ρύθμιση margins
            this.stepProgressBar.Margin = new Padding(0, 0, 0, 15);

            this.progressBar.Margin = new Padding(0, 15, 0, 15);

            // Αναδιάταξη των στοιχείων στη σωστή σειρά
            this.mainPanel.Controls.Add(this.progressBar); // Τοποθέτηση του progressBar μετά το stepProgressBar
            this.statusLabel.Margin = new Padding(0, 15, 0, 15);
            this.mainPanel.Controls.Add(this.statusLabel); // Τοποθέτηση του statusLabel μετά το progressBar
        }

        /// <summary>
        /// Clears the items and adds one Inactive item per step, captioned with the step text and
        /// tagged with the step. It does nothing if there is no flow or no steps array.
        /// </summary>
        protected override void ConfigureStepsFromFlow(bool includeStepProgressBar = false)
        {
            if (flowProcess == null || flowProcess.FlowSteps == null)
                return;

            // Απαλοιφή προηγούμενων βημάτων
            stepProgressBar.Items.Clear();

            // Προσθήκη των βημάτων από το FlowProcess
            foreach (var step in flowProcess.FlowSteps)
            {
                // Get the formatted captions from our extension method
                var (stepNumberCaption, steCaption) = GetStepDisplayCaptions(step);

                var item = new StepProgressBarItem
                {
                    State = StepProgressBarItemState.Inactive,
                    Tag = step,
                };
                item.ContentBlock1.Caption = steCaption;
                // The second caption starts empty and later carries the outcome text set by the
                // Mark methods.
                item.ContentBlock2.Caption = "";

                stepProgressBar.Items.Add(item);
            }
        }

        /// <summary>
        /// Puts every item back to Inactive with an empty outcome caption. The inactive indicator
        /// color must also be restored, because MarkStepAsFailed turns it red.
        /// </summary>
        protected override void ResetAllSteps()
        {
            foreach (StepProgressBarItem item in stepProgressBar.Items)
            {
                item.State = StepProgressBarItemState.Inactive;
                item.ContentBlock2.Caption = "";
                item.Appearance.InactiveIndicatorColor = stepProgressBar.Appearances.CommonInactiveColor;
            }
        }

        /// <summary>
        /// Activates and selects the item. Progress is set to a fixed 50 here, and
        /// UpdateStepProgress later overwrites it with reported values.
        /// </summary>
        protected override void MarkStepAsStarted(int stepIndex)
        {
            if (stepIndex >= 0 && stepIndex < stepProgressBar.Items.Count)
            {
                var item = stepProgressBar.Items[stepIndex];
                item.State = StepProgressBarItemState.Active;
                stepProgressBar.SelectedItemIndex = stepIndex;
                item.Progress = 50;
            }
        }

        /// <summary>
        /// Sets progress to 100, writes the outcome into the second caption and returns the item to
        /// Inactive. The failed and cancelled cases follow the same pattern with other text.
        /// </summary>
        protected override void MarkStepAsCompleted(int stepIndex)
        {
            if (stepIndex >= 0 && stepIndex < stepProgressBar.Items.Count)
            {
                var item = stepProgressBar.Items[stepIndex];
                item.Progress = 100;
                item.ContentBlock2.Caption = "Complete";
                item.State = StepProgressBarItemState.Inactive;
            }
        }

        protected override void MarkStepAsFailed(int stepIndex, string errorMessage)
        {
            if (stepIndex >= 0 && stepIndex < stepProgressBar.Items.Count)
            {
                var item = stepProgressBar.Items[stepIndex];
                item.Progress = 100;
                item.ContentBlock2.Caption = "Error";
                item.State = StepProgressBarItemState.Inactive;
                // Only a failure changes the indicator color, and ResetAllSteps restores it.
                item.Appearance.InactiveIndicatorColor = Color.Red;
            }
        }

        protected override void MarkStepAsCancelled(int stepIndex)
        {
            if (stepIndex >= 0 && stepIndex < stepProgressBar.Items.Count)
            {
                var item = stepProgressBar.Items[stepIndex];
                item.Progress = 100;
                item.ContentBlock2.Caption = "Cancelled";
                item.State = StepProgressBarItemState.Inactive;
            }
        }

        /// <summary>
        /// Writes the percentage straight to the item's Progress. The overall bar and the status
        /// label are not touched here.
        /// </summary>
        protected override void UpdateStepProgress(int stepIndex, int percentDone)
        {
            if (stepIndex >= 0 && stepIndex < stepProgressBar.Items.Count)
            {
                var item = stepProgressBar.Items[stepIndex];
                item.Progress = percentDone;
            }
        }
    }
}
