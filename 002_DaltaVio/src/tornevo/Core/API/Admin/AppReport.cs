/*
 * Builds a diagnostic report and, if the user agrees, turns it into a GitHub issue. The report
 * holds the processor identifier, the total physical memory and a PNG screenshot saved under the
 * app temp folder. PromptUserToSendReport drives the flow: it asks for a description, then calls
 * Report, which captures the screenshot. It hands the result to ErrorReporter.ReportAsync and then
 * to GenerateAndShareLinkAsync, which uploads files before posting the issue. Each step returns a
 * Result, and later steps run only while earlier ones have finished.
 */
using DaltaVio.DX.Forms;
using Microsoft.VisualBasic.Devices;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using Octokit;
using tornevo.Core.API.Utils.SimplifiedHTML;

namespace tornevo.Core.API.Admin
{
    using Octokit;
    using System.Security.Cryptography;

    /// <summary>
    /// Captures pixels from the screen into bitmaps and writes them out as PNG files.
    /// </summary>
    public static class ScreenshotHelper
    {
        /// <summary>
        /// With a control, only the control's on-screen rectangle is copied. Without one, every
        /// monitor is copied. CopyFromScreen takes what is currently displayed, so any window
        /// covering the area appears in the image.
        /// </summary>
        public static Bitmap CaptureScreenshot(System.Windows.Forms.Control control = null)
        {
            if (control != null)
            {
                if (control == null || !control.IsHandleCreated || control.IsDisposed)
                    throw new ArgumentException("Control must be a valid, visible control.");

                var screen = System.Windows.Forms.Screen.FromControl(control);
                Rectangle screenBounds = screen.Bounds;

                // Capture the entire control area
                Point controlLocation = control.PointToScreen(Point.Empty);

                // Calculate the control's position relative to the screen
                int relativeX = controlLocation.X - screenBounds.X;
                int relativeY = controlLocation.Y - screenBounds.Y;

                Bitmap bmp = new Bitmap(control.Width, control.Height);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.CopyFromScreen(controlLocation, Point.Empty, control.Size);
                }
                return bmp;
            }
            else
            {

                // VirtualScreen spans all monitors and can start at a negative point. For example,
                // with a 1920x1080 monitor placed left of the primary, the bounds are (-1920, 0,
                // 3840, 1080), which is why bounds.Location is used as the copy source.
                Rectangle bounds = System.Windows.Forms.SystemInformation.VirtualScreen;

                Bitmap screenshot = new Bitmap(bounds.Width, bounds.Height);
                using (Graphics g = Graphics.FromImage(screenshot))
                {
                    g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
                return screenshot;
            } 
        }

        /// <summary>
        /// Always writes PNG data, whatever extension filePath carries.
        /// </summary>
        public static void SaveScreenshot(Bitmap bitmap, string filePath)
        {
            bitmap.Save(filePath, ImageFormat.Png);
        }
    }

    public static class ErrorReporterUI
    {
        /// <summary>
        /// The report object is returned even when the screenshot fails. In that case
        /// ScreenshotPath stays unset and the failure is carried in res.
        /// </summary>
        public static Result<SystemReport> Report(System.Windows.Forms.Control currentControl=null)
        {
            var res = new Result<SystemReport>();
            var Report = new SystemReport
            {
                CPUInfo = GetCPUInfo(),
                RAM = GetRAMInfo(),
            };
            res.Object = Report;

            Result<string> res_screenshot = res.Check(SaveScreenshot(currentControl));
            if (res_screenshot.Finished && res_screenshot.Object is string screenshot)
                Report.ScreenshotPath = screenshot;

            return res;
        }

        static string GetCPUInfo()
        {
            // Returns null when the PROCESSOR_IDENTIFIER variable is not set.
            return Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");
        }

        static string GetRAMInfo()
        {
            // Total physical memory in bytes as a decimal string; for example, 16 GiB gives
            // "17179869184".
            return new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory.ToString();
        }

        static Result<string> SaveScreenshot(System.Windows.Forms.Control currentControl)
        {
            var res = new Result<string>();

            // The lambda's return value, the saved file path, becomes the result object.
            res.ExecuteMerge(() =>
            {
                // The capture is placed between RestoreApp and LoadingApp(null), so the loading
                // call comes only after the pixels are copied.
                Configuration.Out.RestoreApp();

                // Capture and save screenshot
                Bitmap screenshot = null;

                // The capture goes through InvokeIfRequired so that PointToScreen and the size
                // reads run on the control's own thread.
                currentControl.InvokeIfRequired(() =>
                {
                    screenshot = ScreenshotHelper.CaptureScreenshot(currentControl);
                });

                Configuration.Out.LoadingApp(null);
                // CreateDirectory also creates any missing ErrorReports and Screenshots parent
                // folders under app_temp_dir.
                string screenshotDir = Path.Combine(Configuration.app_temp_dir, "ErrorReports", "Screenshots");
                if (!Directory.Exists(screenshotDir))
                    Directory.CreateDirectory(screenshotDir);
                // The name is stamped with local time to the second, so two captures in the same
                // second get the same path.
                string screenshotFilename = $"Screenshot_{DateTime.Now:yyyyMMdd_HHmmss}.png";

                string screenshotFilePath = Path.Combine(screenshotDir, screenshotFilename);
                ScreenshotHelper.SaveScreenshot(screenshot, screenshotFilePath);


                return screenshotFilePath;
            });

            return res;
        }

        static System.Windows.Forms.Form GetTopMostForm() => FormUtils.GetTopmostFormInZOrder();

        /// <summary>
        /// Works in two stages. The upload returns a dictionary of (filename, link, rel_link)
        /// entries and stops the method on errors. Those entries are then passed to PostToGitHub.
        /// Exceptions from either stage are added to the result rather than thrown.
        /// </summary>
        static async Task<Result<Issue>> GenerateAndShareLinkAsync(SystemReport Report)
        {
            var result = new Result<Issue>();

            try
            {
                // Share  link
                Result<Dict<(string filename, string link, string rel_link)>> res_share =
                    await ErrorReporter.GenerateAndShareLinkAsync(Report);
                if (result.Check(res_share).HasErrors)
                    return result;

                var files = res_share.Object;

                Result<Issue> res_github = await ErrorReporter.PostToGitHub(files);
                result.Merge(res_github);
                if (result.Finished)
                    result.Object = res_github.Object;
            }
            catch (Exception e)
            {
                result.AddException(e);
            }


            return result;
        }

        public static async Task<Result> PromptUserToSendReport()
        {
            var r = new Result<Issue>();
            // The top form is taken before the input box opens, so the screenshot targets the
            // application window and not the prompt.
            var topmost = FormUtils.GetTopForm();

            var (value, res) = await Configuration.Out.ShowInputBox<string>(
                "Would you like to create a debug report?".Size(2, true),
                "Error Report", "Describe the issue...");

            // Any answer other than Yes marks the result as cancelled and returns before anything
            // is captured.
            if (res is not OutResult.Yes)
            {
                r.UserCancelled = true;
                return r;
            }

            var res_reportUI = r.CheckValue(Report(topmost), true);
            if (res_reportUI.Finished && res_reportUI.Object is SystemReport reportUI)
            {
                reportUI.UserMessage = value;
                var res_report = ErrorReporter.ReportAsync(reportUI);
                if (res_report.Finished && res_report.Object is SystemReport report)
                {
                    // Share  link
                    Result<Issue> res_share =
                        await GenerateAndShareLinkAsync(report);
                    r.Merge(res_share);
                    if (r.Finished)
                        r.Object = res_share.Object;
                }
            }

            // The app is restored whether or not the report succeeded. Success shows the issue
            // number as a link to its HtmlUrl.
            Configuration.Out.RestoreApp();
            if (r.CheckAndShow())
            {
                Configuration.Out.ShowSuccess("Github Issue created successfully! (open #" + r.Object.Number.ToString()
                    .Link(r.Object.HtmlUrl) + ")");
            }

            return r;
        }
    }
}
