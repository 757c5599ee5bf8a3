/*
 * Provides static shortcuts to configuration options, report storage and one shared workflow
 * service.
 */
using System.Drawing;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Aws;
using tornevo.Core.ORM.Model;

namespace tornevo.Core
{
    public static class _Configuration
    {
        internal static IReportStorage reportStorage => API.ReportsApi.reportStorage;
        public static Options options => Configuration.options as Options;
        public static Customer options_Owner => Configuration2.options?.Owner;

        private static CrossAppWorkflowService _crossAppWorkflowService = null;

        public static CrossAppWorkflowService CrossAppWorkflowService
        {
            get
            {
                // Built on first access with no DynamoDB client, then reused for every later call.
                if (_crossAppWorkflowService == null)
                {
                    _crossAppWorkflowService = new CrossAppWorkflowService((AwsDynamoDB)null);
                }

                return _crossAppWorkflowService;
            }
        }

        public static bool forceFirstRun = false;
        /// <summary>
        /// Upper limit for the main window size, 1460 by 850 pixels.
        /// </summary>
        public static Size MaximumMainWindowSize = new Size(1460, 850);
    }
}
