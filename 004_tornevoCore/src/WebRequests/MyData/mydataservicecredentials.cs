/*
 * Supplies the connection settings for the myDATA service provider and the error item that its
 * failed calls produce. FunctionCommonSecrets reads a user id and secret key for the Testing or
 * Production stage from AWS Secrets and stores them in static properties together with that stage.
 * The constructor passes those statics to the base class, with a base URL chosen by stage.
 * MyDataErrorResultItem extends an HTTP result item with an obstruction cause whose numeric code
 * is kept in TransmissionFailureCode.
 */
namespace tornevo.Core.WebRequests.MyData
{
    using tornevo.Core.API;
    using tornevo.Core.API.Utils;
    using tornevo.Core.Aws;
    using tornevo.Core.ORM.Model;
    using System;
    using System.Net;
    using System.Threading.Tasks;

    /// <summary>
    /// MyDataServiceCredentials Expansion.
    /// </summary>
    public class MyDataServiceCredentials : MyDataCredentials
    {
        /// <summary>
        /// _Url_Prod_Default.
        /// </summary>
        public const string _Url_Prod_Default = "https://mydatapi.aade.gr/myDataProvider";

        /// <summary>
        /// _Url_Dev_Default.
        /// </summary>
        public const string _Url_Dev_Default = "https://mydataapidev.aade.gr/myDataProvider";

        /// <summary>
        /// userid.
        /// </summary> 
        public static string userid { get; set; }

        /// <summary>
        /// secretkey.
        /// </summary>   
        public static string secretkey { get; set; }

        /// <summary>
        /// StageKind.
        /// </summary>
        public static StageEnum? StageKind { get; set; }

        /// <summary>
        /// GetBaseUrlByStage.
        /// </summary>
        public static string GetBaseUrlByStage(StageEnum? stage)
        {
            // A null stage falls back to the stored StageKind. Any stage other than Production,
            // including Testing or a null fallback, gets the development URL. For example, with
            // stage null and StageKind Production, the production URL is returned.
            return (stage ?? StageKind) == StageEnum.Production
                ? _Url_Prod_Default
                : _Url_Dev_Default;
        }

        /// <summary>
        /// MyDataServiceCredentials.
        /// </summary>
        public MyDataServiceCredentials(StageEnum? stage) : base(userid, secretkey, GetBaseUrlByStage(stage))
        {
            // This uses the same fallback as GetBaseUrlByStage, so Stage matches the URL passed to
            // the base constructor.
            Stage = stage ?? StageKind;
            Url_Prod = _Url_Prod_Default;
            Url_Dev = _Url_Dev_Default;
        }

        /// <summary>
        /// FunctionCommonSecrets.
        /// </summary>
        public static async Task<Result> FunctionCommonSecrets(StageEnum stageKind, AwsSecrets awssecrets, bool nocache = true)
        {
            Result result = new();

            // nocache defaults to true, so the secrets are fetched again unless a caller passes
            // false while a secret key is already loaded.
            if (nocache || secretkey == null)
            {
                // Testing maps to the dev secret path and Production to the prod path. Any other
                // stage gets a default tuple and is rejected below.
                var secretPath = StageEnum.Testing == stageKind
                    ? ("dev/mydataProvider/creds", ("userid", "secretkey"))
                    : StageEnum.Production == stageKind
                    ? ("prod/mydataProvider/creds", ("userid", "secretkey"))
                    : default;

                if (stageKind != StageEnum.Testing && stageKind != StageEnum.Production)
                {
                    result.AddError("Invalid stage for myDATA Service Provider credentials");
                }
                else if (result.Finished && secretPath != default((string, (string, string))))
                {
                    Result<(string, string)> r = await awssecrets.GetSecretCreds(secretPath.Item1, secretPath.Item2);

                    // The three statics are assigned only when both values are non-empty. On any
                    // other outcome they keep their earlier values, and the result is returned
                    // unchanged by this block.
                    if (result.Check(r).Finished && r.Object is var (u, s) && u.IsNotEmpty() && s.IsNotEmpty())
                    {
                        userid = u;
                        secretkey = s;
                        // The stage is stored with the credentials, so later constructors given a
                        // null stage pick the URL that matches them.
                        StageKind = stageKind;
                        return result;
                    }
                }
            }

            return result;
        }


    }

    /// <summary>
    /// MyDataErrorResultItem.
    /// </summary>
    /// <seealso cref="tornevo.Core.API.HttpResponseResultItem"/>
    /// <seealso cref="ITransmissionFailureItem"/>
    public class MyDataErrorResultItem : HttpResponseResultItem, ITransmissionFailureItem
    {
        /// <summary>
        /// This backing field lets the setter also update TransmissionFailureCode.
        /// </summary>
        private ObstructionCauseEnum? transmissionFailure;

        /// <summary>
        /// ObstructionCause.
        /// </summary>
        public ObstructionCauseEnum? ObstructionCause { get; set; }

        /// <summary>
        /// TransmissionFailure.
        /// </summary>
        public ObstructionCauseEnum? TransmissionFailure
        {
            get => transmissionFailure;
            set
            {
                transmissionFailure = value;
                // This keeps the integer failure code in step with the enum value just stored.
                TransmissionFailureCode = (int)value.Value;
            }
        }

        /// <summary>
        /// MyDataErrorResultItem.
        /// </summary>
        public MyDataErrorResultItem(ObstructionCauseEnum transmissionFailure, string source, string reasonPhrase, HttpStatusCode? statusCode, string message, DateTime timestamp) : base(source, reasonPhrase, statusCode, message, timestamp)
        {
            // Both properties start with the same cause. Only TransmissionFailure updates the
            // numeric code.
            TransmissionFailure = transmissionFailure;
            ObstructionCause = transmissionFailure;
        }

        /// <summary>
        /// GetTechnicanError.
        /// </summary>
        public static MyDataErrorResultItem GetTechnicanError(HttpResponseResultItem resultItem, ObstructionCauseEnum transmissionFailure)
        {
            // The source, reason phrase, status code, message and timestamp are copied from the
            // given item into a new item carrying the supplied cause.
            return new MyDataErrorResultItem(transmissionFailure, resultItem.Source, resultItem.ReasonPhrase, resultItem.StatusCode, resultItem.Message, resultItem.TimeStamp);
        }

        /// <summary>
        /// SetHttpResultItem.
        /// </summary>
        public override void SetHttpResultItem(IHttpExceptionItem other)
        {
            base.SetHttpResultItem(other);
            // This runs after the base copy. If other does not implement ITransmissionFailureItem,
            // or its cause is null, both properties become Failure_Unknown.
            ObstructionCause = TransmissionFailure = (other as ITransmissionFailureItem)?.ObstructionCause ?? ObstructionCauseEnum.Failure_Unknown;
        }
    }
}
