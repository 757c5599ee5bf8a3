/*
 * Shows a flow's steps as a compact stacked list, one row per step with a caption, a right-aligned
 * status text and a 4-pixel progress bar, plus an optional overall bar. ConfigureStepsFromFlow
 * rebuilds the rows from flowProcess.FlowSteps. The Mark and Update overrides then restyle a
 * single row, which they find through FindStepPanelIndex. Rows are kept in four parallel lists
 * filled in reverse flow order, so list position and flow index run opposite ways and every lookup
 * must go through that mapping. The overall bar is only touched when it was requested in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Admin
{
    /// <summary>
    /// Step display for FlowProgressUIBase that builds its own small set of controls for each step;
    /// T is passed through to the base and to FlowStepProgress&lt;T&gt;.
    /// </summary>
    public class FlowProgressUIHorizontalThin<T> : FlowProgressUIBase<T>
        where T : ORMObject, new()
    {
        // Περιοχή περιεχομένου για τα βήματα
        private PanelControl stepsContainerPanel;

        private DateTime _lastStepProgressTime;
        private (int, int) _lastStepProgressParams;

        // Λίστα με τα στοιχεία UI για κάθε βήμα
        private List<PanelControl> stepItemPanels = new List<PanelControl>();
        /// <summary>
        /// These lists are parallel. CreateStepItem appends to all four together and
        /// ClearExistingSteps empties them together, so one index addresses one row. Index 0 holds
        /// the last flow step, because rows are created from the last step backwards.
        /// </summary>
        private List<LabelControl> stepNameLabels = new List<LabelControl>();
        private List<LabelControl> stepStatusLabels = new List<LabelControl>();
        private List<ProgressBarControl> stepProgressBars = new List<ProgressBarControl>();
        /// <summary>
        /// Set once by the constructor before the controls are built. When false, the inherited
        /// progressBar is hidden and the overall updates below skip it.
        /// </summary>
        private bool showOverallProgressBar = false;

        public FlowProgressUIHorizontalThin(bool showOverallProgress = false)
        {
            showOverallProgressBar = showOverallProgress;
            // Must run after the flag is stored, since the flag decides whether the overall bar is
            // added or hidden.
            InitializeHorizontalThinComponents();
        }

        private void InitializeHorizontalThinComponents()
        {
            // Δημιουργία του container για τα βήματα
            stepsContainerPanel = new PanelControl();
            stepsContainerPanel.Dock = DockStyle.Top;
            stepsContainerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // AutoScroll lets the rows scroll once their total height passes the 200-pixel cap
            // applied in ConfigureStepsFromFlow.
            stepsContainerPanel.AutoScroll = true;
            stepsContainerPanel.Padding = new Padding(0, 5, 0, 5);

            // Προσθήκη στο κυρίως panel
            mainPanel.Controls.Add(stepsContainerPanel);

            // Τοποθέτηση βασικού progress bar (κάτω από τα βήματα)
            if (showOverallProgressBar)
            {
                // The overall bar joins mainPanel only when requested. Otherwise it stays hidden,
                // and because MarkStepAsStarted and UpdateStepProgress also check Visible, they
                // never move it.
                progressBar.Margin = new Padding(0, 10, 0, 15);
                mainPanel.Controls.Add(progressBar);
            }
            else
            {
                progressBar.Visible = false;
            }

            // Βελτίωση του status label
            statusLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            statusLabel.Margin = new Padding(0, 15, 0, 15);
            mainPanel.Controls.Add(statusLabel);
        }

        /// <summary>
        /// Rebuilds all rows from flowProcess.FlowSteps, dropping any earlier rows first. It
        /// returns without change when there is no flow or no steps array, which leaves the old
        /// rows in place.
        /// </summary>
        protected override void ConfigureStepsFromFlow(bool includeStepProgressBar = false)
        {
            if (flowProcess == null || flowProcess.FlowSteps == null)
                return;

            // Καθαρισμός προηγούμενων βημάτων
            ClearExistingSteps();

            // Προσαρμογή ύψους για κάθε βήμα
            int stepHeight = 35; // Λίγο μεγαλύτερο για να χωρέσει το progress bar
            // Height example: 3 steps need 3 × (35 + 8) + 10 = 139 pixels and get them all. 5
            // steps need 225 pixels, which the cap below cuts to 200, so the container scrolls.
            int spacing = 8;    // Απόσταση μεταξύ των βημάτων

            // Υπολογισμός συνολικού ύψους της περιοχής βημάτων
            int totalStepsHeight = flowProcess.FlowSteps.Length * (stepHeight + spacing) + 10;

            // Ορισμός ύψους για το container
            stepsContainerPanel.Height = Math.Min(totalStepsHeight, 200);

            // Δημιουργία κάθετου step display - προσθήκη με ανάποδη σειρά για να ξεκινήσει από το πρώτο
            for (int i = flowProcess.FlowSteps.Length - 1; i >= 0; i--)
            {
                // The loop runs from the last step to the first because each new top-docked row is
                // placed above the rows added before it. Step 0, added last, therefore ends up at
                // the top. As a result the parallel lists hold the steps reversed: with 4 steps,
                // flow index 0 sits at list index 3.
                var step = flowProcess.FlowSteps[i];
                CreateStepItem(step, i, stepHeight, spacing);
            }
        }

        /// <summary>
        /// Builds one row panel with a caption label, an empty status label and a thin bar, and
        /// tags the panel with its step. It appends the three controls and the panel to the
        /// parallel lists, then adds the panel to the container. Only the step caption from
        /// GetStepDisplayCaptions is displayed.
        /// </summary>
        private void CreateStepItem(FlowStepProcess<T> flowStep, int index, int stepHeight, int spacing)
        {
            // Λήψη των captions από το extension method
            var (stepNumberCaption, steCaption) = GetStepDisplayCaptions(flowStep);

            // Δημιουργία panel που περιέχει το βήμα
            var itemPanel = new PanelControl();
            itemPanel.Dock = DockStyle.Top;
            itemPanel.Height = stepHeight;
            itemPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            itemPanel.Margin = new Padding(0, 0, 0, spacing);
            itemPanel.Tag = flowStep;

            // Δημιουργία ετικέτας για το όνομα του βήματος
            var nameLabel = new LabelControl();
            nameLabel.Text = steCaption;
            nameLabel.Dock = DockStyle.None;
            nameLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
            nameLabel.Location = new Point(5, 2);
            nameLabel.Width = 300;
            nameLabel.Height = 16;
            nameLabel.Appearance.Font = new Font(nameLabel.Appearance.Font, FontStyle.Regular);
            nameLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Near;

            // Δημιουργία ετικέτας για την κατάσταση
            var statusLabel = new LabelControl();
            // This local label shadows the inherited statusLabel field for the rest of the method,
            // so the lines below style the row's own status label, not the form-wide one.
            statusLabel.Text = "";
            statusLabel.Dock = DockStyle.None;
            statusLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
            statusLabel.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            statusLabel.Width = 80;
            statusLabel.Height = 16;
            // The X position comes from the panel's width at this moment, before the panel is laid
            // out in the container. The Right anchor then keeps the label at the same distance
            // from the right edge as the panel resizes.
            statusLabel.Location = new Point(itemPanel.Width - statusLabel.Width - 5, 2);
            statusLabel.Appearance.Font = new Font(statusLabel.Appearance.Font, FontStyle.Regular);
            statusLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Far;

            // Δημιουργία progress bar κάτω από το βήμα
            var stepProgressBar = new ProgressBarControl();
            stepProgressBar.Dock = DockStyle.None;
            stepProgressBar.Height = 4; // Πολύ λεπτό progress bar
            // The bar sits at y = 20, below the 16-pixel labels that start at y = 2 and inside the
            // 35-pixel row. It starts 5 pixels in on each side and stretches with the panel
            // through its Left and Right anchors.
            stepProgressBar.Location = new Point(5, 20); // Τοποθέτηση κάτω από τις ετικέτες
            stepProgressBar.Width = itemPanel.Width - 10;
            stepProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // Ρύθμιση του progress bar
            stepProgressBar.Properties.ShowTitle = false;
            stepProgressBar.Properties.PercentView = false;
            // The 0–100 range matches the percent values written by the Mark and Update methods.
            stepProgressBar.Properties.Maximum = 100;
            stepProgressBar.Properties.Minimum = 0;
            stepProgressBar.Position = 0; // Αρχικά μηδενικό
            stepProgressBar.Properties.LookAndFeel.Style = LookAndFeelStyle.Skin;

            // Προσθήκη των στοιχείων στο panel
            itemPanel.Controls.Add(nameLabel);
            itemPanel.Controls.Add(statusLabel);
            itemPanel.Controls.Add(stepProgressBar);

            // Αποθήκευση των στοιχείων για μελλοντική ενημέρωση
            stepItemPanels.Add(itemPanel);
            stepNameLabels.Add(nameLabel);
            stepStatusLabels.Add(statusLabel);
            stepProgressBars.Add(stepProgressBar);

            // Προσθήκη στο container
            stepsContainerPanel.Controls.Add(itemPanel);
        }

        /// <summary>
        /// Removes every row from the container and empties the four lists in the same call, so the
        /// lists keep equal lengths.
        /// </summary>
        private void ClearExistingSteps()
        {
            stepsContainerPanel.Controls.Clear();
            stepItemPanels.Clear();
            stepNameLabels.Clear();
            stepStatusLabels.Clear();
            stepProgressBars.Clear();
        }

        /// <summary>
        /// Returns every row to its initial look: default text color, empty status text and an
        /// empty bar. The per-list bounds checks guard against lists of unequal length. The overall
        /// bar is not reset here.
        /// </summary>
        protected override void ResetAllSteps()
        {
            for (int i = 0; i < stepItemPanels.Count; i++)
            {
                // Επαναφορά της εμφάνισης των βημάτων
                if (i < stepNameLabels.Count)
                {
                    // Setting the color back to Empty and turning UseForeColor off lets the label
                    // fall back to its skin color. The same pattern is used on every label and
                    // state below.
                    stepNameLabels[i].Appearance.ForeColor = Color.Empty;
                    stepNameLabels[i].Appearance.Options.UseForeColor = false;
                }

                if (i < stepStatusLabels.Count)
                {
                    stepStatusLabels[i].Text = "";
                    stepStatusLabels[i].Appearance.ForeColor = Color.Empty;
                    stepStatusLabels[i].Appearance.Options.UseForeColor = false;
                }

                if (i < stepProgressBars.Count)
                {
                    stepProgressBars[i].Position = 0;
                    stepProgressBars[i].Properties.StartColor = Color.Empty;
                    stepProgressBars[i].Properties.EndColor = Color.Empty;
                }
            }
        }

        /// <summary>
        /// Shows a step as just begun, with status text 0% and an empty bar, after mapping the flow
        /// index to a row through FindStepPanelIndex. An index with no row is ignored.
        /// </summary>
        protected override void MarkStepAsStarted(int stepIndex)
        {
            // Υπολογισμός του δείκτη στο UI βάσει του πραγματικού δείκτη
            int uiIndex = FindStepPanelIndex(stepIndex);
            if (uiIndex < 0 || uiIndex >= stepItemPanels.Count)
                return;

            // Ενημέρωση της εμφάνισης για το τρέχον βήμα
            if (uiIndex < stepNameLabels.Count)
            {
                stepNameLabels[uiIndex].Appearance.ForeColor = Color.Empty;
                stepNameLabels[uiIndex].Appearance.Options.UseForeColor = false;
            }

            if (uiIndex < stepStatusLabels.Count)
            {
                stepStatusLabels[uiIndex].Text = "0%";
                stepStatusLabels[uiIndex].Appearance.ForeColor = Color.Empty;
                stepStatusLabels[uiIndex].Appearance.Options.UseForeColor = false;
            }

            if (uiIndex < stepProgressBars.Count)
            {
                stepProgressBars[uiIndex].Properties.StartColor = Color.Empty;
                stepProgressBars[uiIndex].Properties.EndColor = Color.Empty;
                stepProgressBars[uiIndex].Position = 0;
            }

            // Ενημέρωση του κύριου progress bar αν επιθυμείται
            if (showOverallProgressBar && progressBar.Visible)
            {
                // The overall bar shows the share of the steps that come before this one: with 4
                // steps, starting step 2 gives 2 × 25 = 50. This uses the flow index, not the
                // reversed row index.
                var currentStep = stepIndex; // Χρήση του πραγματικού δείκτη από τη διεπαφή
                double progressPerStep = 100.0 / flowProcess.FlowSteps.Length;
                double progressValue = currentStep * progressPerStep;
                progressBar.Position = (int)Math.Round(progressValue);
            }
        }

        /// <summary>
        /// Fills the step's bar to 100 and sets the completion text. Like the other Mark methods,
        /// it only resets colors to skin defaults and does not move the overall bar.
        /// </summary>
        protected override void MarkStepAsCompleted(int stepIndex)
        {
            tornevo.Core.Log.WriteLine($"MarkStepAsCompleted  {stepIndex}", true);
            // Υπολογισμός του δείκτη στο UI βάσει του πραγματικού δείκτη
            int uiIndex = FindStepPanelIndex(stepIndex);
            if (uiIndex < 0 || uiIndex >= stepItemPanels.Count)
                return;

            // Ενημέρωση της εμφάνισης για το ολοκληρωμένο βήμα
            if (uiIndex < stepNameLabels.Count)
            {
                stepNameLabels[uiIndex].Appearance.ForeColor = Color.Empty;
                stepNameLabels[uiIndex].Appearance.Options.UseForeColor = false;
            }

            if (uiIndex < stepStatusLabels.Count)
            {
                stepStatusLabels[uiIndex].Text = "Ολοκληρώθηκε";
                stepStatusLabels[uiIndex].Appearance.ForeColor = Color.Empty;
                stepStatusLabels[uiIndex].Appearance.Options.UseForeColor = false;
            }

            if (uiIndex < stepProgressBars.Count)
            {
                stepProgressBars[uiIndex].Properties.StartColor = Color.Empty;
                stepProgressBars[uiIndex].Properties.EndColor = Color.Empty;
                stepProgressBars[uiIndex].Position = 100;
            }
        }

        /// <summary>
        /// Looks the same as a completed step except for the error text: the bar is filled to 100
        /// and colors stay at skin defaults.
        /// </summary>
        protected override void MarkStepAsFailed(int stepIndex, string errorMessage)
        {
            tornevo.Core.Log.WriteLine($"MarkStepAsFailed  {stepIndex}", true);
            // Υπολογισμός του δείκτη στο UI βάσει του πραγματικού δείκτη
            int uiIndex = FindStepPanelIndex(stepIndex);
            if (uiIndex < 0 || uiIndex >= stepItemPanels.Count)
                return;

            // Ενημέρωση της εμφάνισης για το απέτυχε βήμα
            if (uiIndex < stepNameLabels.Count)
            {
                stepNameLabels[uiIndex].Appearance.ForeColor = Color.Empty;
                stepNameLabels[uiIndex].Appearance.Options.UseForeColor = false;
            }

            if (uiIndex < stepStatusLabels.Count)
            {
                stepStatusLabels[uiIndex].Text = "Σφάλμα";
                stepStatusLabels[uiIndex].Appearance.ForeColor = Color.Empty;
                stepStatusLabels[uiIndex].Appearance.Options.UseForeColor = false;
            }

            if (uiIndex < stepProgressBars.Count)
            {
                stepProgressBars[uiIndex].Properties.StartColor = Color.Empty;
                stepProgressBars[uiIndex].Properties.EndColor = Color.Empty;
                stepProgressBars[uiIndex].Position = 100;
            }
        }

        /// <summary>
        /// Sets the cancelled text and resets colors but leaves the bar at its last position. The
        /// completed and failed cases, by contrast, fill it to 100.
        /// </summary>
        protected override void MarkStepAsCancelled(int stepIndex)
        {
            tornevo.Core.Log.WriteLine($"MarkStepAsCancelled  {stepIndex}", true);
            // Υπολογισμός του δείκτη στο UI βάσει του πραγματικού δείκτη
            int uiIndex = FindStepPanelIndex(stepIndex);
            if (uiIndex < 0 || uiIndex >= stepItemPanels.Count)
                return;

            // Ενημέρωση της εμφάνισης για το ακυρωμένο βήμα
            if (uiIndex < stepNameLabels.Count)
            {
                stepNameLabels[uiIndex].Appearance.ForeColor = Color.Empty;
                stepNameLabels[uiIndex].Appearance.Options.UseForeColor = false;
            }

            if (uiIndex < stepStatusLabels.Count)
            {
                stepStatusLabels[uiIndex].Text = "Ακυρώθηκε";
                stepStatusLabels[uiIndex].Appearance.ForeColor = Color.Empty;
                stepStatusLabels[uiIndex].Appearance.Options.UseForeColor = false;
            }

            if (uiIndex < stepProgressBars.Count)
            {
                stepProgressBars[uiIndex].Properties.StartColor = Color.Empty;
                stepProgressBars[uiIndex].Properties.EndColor = Color.Empty;
            }
        }

        /// <summary>
        /// Moves one row's bar and percent text and, when enabled, the overall bar. ShouldProcess
        /// is asked first with the method name and the (step, percent) pair, and a false answer
        /// ends the call. The row is looked up before any control is touched. The control updates
        /// run inside the lambda handed to UIThreadHelper.ExecuteOnUIThread.
        /// </summary>
        protected override void UpdateStepProgress(int stepIndex, int percentDone)
        {
            if (!ShouldProcess("UpdateStepProgress", (stepIndex, percentDone))) return;

            // Βρίσκουμε το ακριβές στοιχείο που αντιστοιχεί στο stepIndex
            int actualIndex = FindStepPanelIndex(stepIndex);
            // Bounds are checked against stepProgressBars because that is the list the lambda
            // indexes first.
            if (actualIndex < 0 || actualIndex >= stepProgressBars.Count)
                return;

            // Ενημέρωση του progress bar και του labelText στο UI thread
            UIThreadHelper.ExecuteOnUIThread(() =>
            {
                // Ενημέρωση της τιμής του progress bar
                stepProgressBars[actualIndex].Position = percentDone;

                // Ενημέρωση του ποσοστού στο status label
                if (actualIndex < stepStatusLabels.Count)
                {
                    stepStatusLabels[actualIndex].Text = $"{percentDone}%";
                }

                // Ενημέρωση του κύριου progress bar αν επιθυμείται
                if (showOverallProgressBar && progressBar.Visible && flowProcess != null)
                {
                    int currentStep = stepIndex;
                    double progressPerStep = 100.0 / flowProcess.FlowSteps.Length;
                    // The overall value is the share of the earlier steps plus this step's
                    // fraction of one share: with 4 steps, step 1 at 40% gives 1 × 25 + 0.4 × 25 =
                    // 35.
                    double stepCompletionPercentage = (percentDone / 100.0) * progressPerStep;
                    double value = (currentStep * progressPerStep) + stepCompletionPercentage;
                    progressBar.Position = (int)Math.Round(value);
                }
            });
        }

        /// <summary>
        /// Turns a flow step index into a position in the reversed row lists using row = steps − 1
        /// − index, so with 5 steps, index 1 maps to row 3. It returns -1 when there is no flow,
        /// when the index is outside FlowSteps, or when that row has not been built yet. Every
        /// caller treats -1 as nothing to do.
        /// </summary>
        private int FindStepPanelIndex(int flowStepIndex)
        {
            if (flowProcess == null || flowStepIndex < 0 || flowStepIndex >= flowProcess.FlowSteps.Length)
                return -1;

            // Επιστρέφουμε τον δείκτη στο stepItemPanels αντίστροφα (από το τέλος προς την αρχή)
            int panelIndex = flowProcess.FlowSteps.Length - 1 - flowStepIndex;

            return (panelIndex >= 0 && panelIndex < stepItemPanels.Count) ? panelIndex : -1;
        }
    }
}
