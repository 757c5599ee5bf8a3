/*
 * Shows a flow's steps as a vertical stack of colored labels, one per step, each of which can
 * carry a thin progress bar near its right edge. ConfigureStepsFromFlow rebuilds the labels and
 * bars from flowProcess.FlowSteps. The overridden Reset, Mark and Update methods then restyle a
 * step by its index. stepLabels and stepProgressBars are parallel lists that share that index.
 * Bars exist only when the last rebuild asked for them, so bar lookups can return null. Until a
 * rebuild has run, both lists are empty and every per-step call does nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Admin
{
    /// <summary>
    /// FlowProgressUI with vertical labels layout instead of a status grid
    /// </summary>
    public class FlowProgressUIVerticalLabels<T> : FlowProgressUIBase<T> where T : ORMObject, new()
    {
        private PanelControl stepsPanel;

        /// <summary>
        /// Index i holds the label for reversedSteps[i], so index 0 is the last element of
        /// FlowSteps; the step indexes passed to the Mark and Update methods follow this reversed
        /// order.
        /// </summary>
        private List<LabelControl> stepLabels = new List<LabelControl>();
        /// <summary>
        /// Uses the same indexing as stepLabels, and stays empty when ConfigureStepsFromFlow is
        /// called with includeStepProgressBar set to false.
        /// </summary>
        private List<ProgressBarControl> stepProgressBars = new List<ProgressBarControl>();

        public FlowProgressUIVerticalLabels()
        {
            InitializeVerticalLabelsComponents();
        }

        /// <summary>
        /// Reads mainPanel, progressBar and statusLabel, which must already be set when the
        /// constructor runs; stepsPanel goes into mainPanel first, ahead of the overall progress
        /// bar and the status label.
        /// </summary>
        private void InitializeVerticalLabelsComponents()
        {
            // Create steps panel
            stepsPanel = new PanelControl();
            stepsPanel.Dock = DockStyle.Top;
            stepsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            stepsPanel.AutoScroll = true;

            // Add controls to main panel
            mainPanel.Controls.Add(stepsPanel);
            progressBar.Margin = new Padding(0, 15, 0, 15);
            mainPanel.Controls.Add(progressBar);

            statusLabel.Margin = new Padding(0, 15, 0, 15);
            mainPanel.Controls.Add(statusLabel);
        }

        protected override void ConfigureStepsFromFlow(bool includeStepProgressBar)
        {
            // With no flow or no steps the method returns before clearing anything, so labels from
            // an earlier rebuild stay on screen.
            if (flowProcess == null || flowProcess.FlowSteps == null) return;
            // All three are cleared together so the two lists stay aligned with the panel's
            // children.
            stepsPanel.Controls.Clear();
            stepLabels.Clear();
            stepProgressBars.Clear();
            // Get steps in reverse order (highest rank first)
            var reversedSteps = Enumerable.Reverse(flowProcess.FlowSteps).ToArray();
            // Calculate needed height based on number of steps
            int stepHeight = 40;
            // Each step takes 40 pixels plus 5 of spacing: 3 steps give 135, while 6 steps give
            // 270, which the next line caps to 200.
            int totalStepsHeight = reversedSteps.Length * (stepHeight + 5); // Add spacing
            // Set the steps panel height to fit all steps, but not exceed maximum
            stepsPanel.Height = Math.Min(totalStepsHeight, 200);

            // WinForms stacks a later top-docked control above earlier ones, so walking the
            // reversed array puts the first element of FlowSteps at the top of the panel.
            for (int i = 0; i < reversedSteps.Length; i++)
            {
                var step = reversedSteps[i];

                // Get both caption and description
                var (caption, description) = GetStepDisplayCaptions(step);

                // The description becomes the visible text, and Tag keeps the step object on the
                // label.
                var stepLabel = new LabelControl
                {
                    Text = description, // Use description as the label text
                    Dock = DockStyle.Top,
                    AutoSizeMode = LabelAutoSizeMode.None,
                    Height = stepHeight,
                    Appearance = {
                    BackColor = Color.LightGray,
                    Options = { UseBackColor = true },
                    TextOptions = { HAlignment = DevExpress.Utils.HorzAlignment.Near }
                },
                    Padding = new Padding(10, 0, 0, 0),
                    Margin = new Padding(0, 5, 0, 0),
                    Tag = step
                };
                // Builds a bold font from the label's current appearance font, because the
                // initializer above does not set the weight.
                stepLabel.Appearance.Font = new Font(stepLabel.Appearance.Font, FontStyle.Bold);

                // Create progress bar for this step if requested
                if (includeStepProgressBar)
                {
                    // Width is read before the label has a parent, so the x offset is 120 pixels
                    // in from the label's size at construction. The Top|Right anchor keeps that
                    // right-hand gap as docking later resizes the label. The y offset (40 - 5) / 2
                    // is 17 with integer division, which roughly centres the 5-pixel bar. The bar
                    // starts hidden until MarkStepAsStarted shows it.
                    var stepProgressBar = new ProgressBarControl
                    {
                        Dock = DockStyle.None,
                        Height = 5,
                        Width = 100,
                        Location = new Point(stepLabel.Width - 120, (stepHeight - 5) / 2),
                        Anchor = AnchorStyles.Top | AnchorStyles.Right,
                        Properties = {
                        ShowTitle = false,
                        PercentView = false,
                        StartColor = Color.LightGray,
                        EndColor = Color.LightGray,
                        LookAndFeel = { Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat }
                    },
                        Visible = false
                    };

                    // The bar is added at the same index as its label, which GetStepProgressBar
                    // relies on.
                    stepProgressBars.Add(stepProgressBar);
                    stepLabel.Controls.Add(stepProgressBar);
                }
                stepLabels.Add(stepLabel);
                stepsPanel.Controls.Add(stepLabel);
            }
        }

        /// <summary>
        /// Walks every label; the bar lookup returns null for indexes that have no bar, and the
        /// check below skips those.
        /// </summary>
        protected override void ResetAllSteps()
        {
            for (int i = 0; i < stepLabels.Count; i++)
            {
                var label = stepLabels[i];
                label.Appearance.BackColor = Color.LightGray;
                label.Appearance.ForeColor = Color.Black;
                label.Appearance.Options.UseBackColor = true;
                label.Appearance.Options.UseForeColor = true;

                // Reset step progress bar
                var stepProgressBar = GetStepProgressBar(i);
                if (stepProgressBar != null)
                {
                    stepProgressBar.Visible = false;
                    stepProgressBar.Position = 0;
                }
            }
        }

        /// <summary>
        /// Blue with white text marks the running step; its bar is turned white, shown and
        /// restarted at 0.
        /// </summary>
        protected override void MarkStepAsStarted(int stepIndex)
        {
            if (stepIndex >= 0 && stepIndex < stepLabels.Count)
            {
                var label = stepLabels[stepIndex];
                label.Appearance.BackColor = Color.RoyalBlue;
                label.Appearance.ForeColor = Color.White;
                label.Appearance.Options.UseBackColor = true;
                label.Appearance.Options.UseForeColor = true;

                // Show step progress bar
                var stepProgressBar = GetStepProgressBar(stepIndex);
                if (stepProgressBar != null)
                {
                    // Set the progress bar color to white
                    stepProgressBar.Properties.StartColor = Color.White;
                    stepProgressBar.Properties.EndColor = Color.White;

                    stepProgressBar.Visible = true;
                    stepProgressBar.Position = 0;
                }
            }
        }

        /// <summary>
        /// The Contains check keeps repeated calls from appending " - Complete" twice, and the bar
        /// is hidden once the step is done.
        /// </summary>
        protected override void MarkStepAsCompleted(int stepIndex)
        {
            if (stepIndex >= 0 && stepIndex < stepLabels.Count)
            {
                var label = stepLabels[stepIndex];
                label.Appearance.BackColor = Color.ForestGreen;
                label.Appearance.ForeColor = Color.White;
                label.Appearance.Options.UseBackColor = true;
                label.Appearance.Options.UseForeColor = true;

                // Add completed status to the label text
                string currentText = label.Text;
                if (!currentText.Contains(" - Complete"))
                {
                    label.Text = currentText + " - Complete";
                }

                // Hide step progress bar when completed
                var stepProgressBar = GetStepProgressBar(stepIndex);
                if (stepProgressBar != null) stepProgressBar.Visible = false;
            }
        }

        protected override void MarkStepAsFailed(int stepIndex, string errorMessage)
        {
            if (stepIndex >= 0 && stepIndex < stepLabels.Count)
            {
                var label = stepLabels[stepIndex];
                label.Appearance.BackColor = Color.Red;
                label.Appearance.ForeColor = Color.White;
                label.Appearance.Options.UseBackColor = true;
                label.Appearance.Options.UseForeColor = true;

                // Add error status to the label text
                string currentText = label.Text;
                if (!currentText.Contains(" - Error"))
                {
                    label.Text = currentText + " - Error";
                }

                // Hide progress bar when failed
                var stepProgressBar = GetStepProgressBar(stepIndex);
                if (stepProgressBar != null) stepProgressBar.Visible = false;
            }
        }

        /// <summary>
        /// Orange variant of the same pattern. A label that already carries another suffix keeps it
        /// and gains this one, so "Step A - Complete" becomes "Step A - Complete - Cancelled".
        /// </summary>
        protected override void MarkStepAsCancelled(int stepIndex)
        {
            if (stepIndex >= 0 && stepIndex < stepLabels.Count)
            {
                var label = stepLabels[stepIndex];
                label.Appearance.BackColor = Color.Orange;
                label.Appearance.ForeColor = Color.White;
                label.Appearance.Options.UseBackColor = true;
                label.Appearance.Options.UseForeColor = true;

                // Add cancelled status to the label text
                string currentText = label.Text;
                if (!currentText.Contains(" - Cancelled"))
                {
                    label.Text = currentText + " - Cancelled";
                }

                // Hide progress bar when cancelled
                var stepProgressBar = GetStepProgressBar(stepIndex);
                if (stepProgressBar != null) stepProgressBar.Visible = false;
            }
        }

        /// <summary>
        /// Checks only the upper bound. It returns null when no bars were built or the index is
        /// past them, and every caller rejects negative indexes before calling.
        /// </summary>
        private ProgressBarControl GetStepProgressBar(int stepIndex)
        {
            if (stepProgressBars.Count > stepIndex)
            {
                return stepProgressBars[stepIndex];
            }
            return null;
        }

        /// <summary>
        /// Sets the running bar's position directly from percentDone; out-of-range indexes and
        /// steps without a bar are ignored.
        /// </summary>
        protected override void UpdateStepProgress(int stepIndex, int percentDone)
        {
            if (stepIndex >= 0 && stepIndex < stepLabels.Count)
            {
                var stepProgressBar = GetStepProgressBar(stepIndex);
                if (stepProgressBar != null)
                {
                    stepProgressBar.Position = percentDone;
                }
            }
        }
    }
}
