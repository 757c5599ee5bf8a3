/*
 * Carries the common outcome fields of an API response: a trace id, an error code, message and
 * category, and an optional severity, along with a RequestStatusEnum status that GetStatus returns
 * for IResponseStatus.
 */
namespace tornevo.Core.API
{
    using tornevo.Core.API.Utils;
    using tornevo.Core.API.Utils.Serialization;
    using tornevo.Core.ORM;
    using tornevo.Core.ORM.Model;
    using tornevo.Core.ORM.Model.Attributes;
    using Newtonsoft.Json;
    using Spectre.Console;
    using System.Collections.Concurrent;
    using System.Data.Common;

    public class CommonResponse : IResponseStatus
    {
        public string TraceId { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorCategory { get; set; }
        public RequestStatusEnum Status { get; set; }
        
        public RequestStatusEnum GetStatus()
        {
            return Status;
        }

        /// <summary>
        /// Nullable, so a response can leave the severity unset.
        /// </summary>
        public ErrorSeverity? ErrorSeverity { get; set; }
    }
}
