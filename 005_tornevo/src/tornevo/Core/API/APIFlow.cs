/*
 * Provides a generic API base that holds flow steps for each type, together with a shared
 * validation that checks registration and, optionally, ownership. It also defines a result type
 * that writes request and response text, prefixed by BaseUrl, to a log file under the app data
 * directory.
 */
using System.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using tornevo.Core.Sql;
using tornevo.Core.WebRequests;
using alneria;
using alneria.API.Admin;

namespace tornevo.Core.API
{
    // Summary:
    //     Base class for all APIs
    public class APIFlow<T> : APIClass
	{
		//==============================================================================
		//FLOW
		public static FlowStepProcess<T>[] FlowSteps;
		public static FlowStepProcess<T> InitialValidation;
		
		/// <summary>
		/// Static fields exist once per closed type, so each T has its own FlowSteps; the array
		/// must be assigned before this call, and null is returned when no step matches fs.
		/// </summary>
		public static FlowStepProcess<T> GetFlowStep(FlowStepsEnum fs)
		{
			return FlowSteps.FirstOrDefault(x => x.FlowStepEnum == fs);
		}
		public static Result FlowStepCommonValidate(bool checkRegKey,bool checkIfOwner)
		{
			Result result = new Result();

			// Any state other than Yes stops at once with the registration error, before the owner
			// check runs.
			if (UserRegInfo.ValidKeyInstalled != Registration.UserRegInfo.ValidKeyInstalledEnum.Yes)
			{
				result.AddError(Resource1.Support_RegistrationInfoIsNotAvailable, (string)null, (string)null, (string)null, 0);
				return result;
			}
			if(checkIfOwner)
			{
				if (!result.Check(SupportCore.CheckIfOwner()))
					return result;
			}


			return result;
		}
		
	}
	public class APIResultCommon<T>:Result<T>
	{
		/// <summary>
		/// All requests in one batch have the same number
		/// </summary>
		public string BatchId { get; set; }

		public string BaseUrl { get; set; }

		/// <summary>
		/// Joins BaseUrl and the message as separate text lines, so each log entry starts with the
		/// endpoint.
		/// </summary>
		private string GetLogMessage(string message)
		{
			return new string[]
			{
				BaseUrl,
				message,

			}.ToTextLines();
		}
		public void LogResponse(string message)
		{
			var content = GetLogMessage(message);
			Log.WriteLine(content, Path.Combine(Configuration.app_data_dir, GetFilename()));
		}
		public void LogResponse<K>(K obj)
		{
			var resptext = XML.SerializeObject(obj);
			LogResponse(resptext);
		}
		public void LogRequest<K>(RequestDetails<K> req)
		{
			var post = req.GetPostContent();
			string text = GetLogMessage(req.PostContentText);

			Log.WriteLine(text, Path.Combine(Configuration.app_data_dir, GetFilename()));
		}
		public virtual string CompressToBase64<K>(K obj, SerializationType serialtype)
		{
			return Compress.CompressToBase64(obj, serialtype);
		}
		public static K DecompressFromBase64<K>(string zippedtext, SerializationType stype) where K:class
		{
			return Compress.DecompressFromBase64<K>(zippedtext, stype);

		}
        /// <summary>
        /// Uses a monthly log file by default; subclasses can override this to log to a different
        /// file under app_data_dir.
        /// </summary>
        protected virtual string GetFilename()
        {
            return Log.GetMonthlyFilename();
        }
    }
}
