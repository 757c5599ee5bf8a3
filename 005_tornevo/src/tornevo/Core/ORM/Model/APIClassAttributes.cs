/*
 * Class attribute describing a model served by an API: schema kind, Lambda and API Gateway
 * settings, and two stage aliases. The development alias stands for StageEnum.Testing and the
 * production alias for StageEnum.Production. GetApiGatewayEndpoint, GetStagesMapping and GetStage
 * all read the same two alias properties, so changing an alias changes all three consistently.
 */
using System;
using System.Collections.Generic;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
    [AttributeUsage(AttributeTargets.Class)]
    public class APIClassAttributes : ClassDatasourceAttribute, IAPIClassAttributes
    {
        public string StageDevelopment { get; set; } = "development";
        public string StageProduction { get; set; } = "production";

        /// <summary>
        /// Short form with no datasource, ready by default and no serialization options.
        /// </summary>
        public APIClassAttributes(APISchemaKind schemaKind, string apiMethod) : this(null, apiMethod, schemaKind, true, SerializationOptions.None)
        {
        }

        public APIClassAttributes(string datasource, string apiMethod, APISchemaKind schemaKind, bool isready = true, SerializationOptions options = SerializationOptions.None)
            : base(datasource, apiMethod, DataSourceKind.API, isready, options)
        {
            SchemaKind = schemaKind;
        }

        public APISchemaKind SchemaKind { get; set; }
        public ApiErrorCode? StatusError { get; set; }
        public string LambdaUrlDevelopment { get; set; }
        public string LambdaUrlProduction { get; set; }

        public string LambdaName { get; set; }

        /// <summary>
        /// Get the Api Gateway base url
        /// </summary>
        public string ApiGatewayBaseUrl { get; set; }
        /// <summary>
        /// Api Gateway Id for monitoring
        /// </summary>
        public string ApiGatewayId { get; set; }
        /// <summary>
        /// Get the Api Gateway Endpoint Path to com_name_lastname_phone
        /// </summary>
        public string ApiGatewayPath { get; set; }

        /// <summary>
        /// Every stage except Production, including Testing, resolves to the development alias.
        /// </summary>
        private string GetAliasFromStage(StageEnum stage) => stage == StageEnum.Production ? StageProduction : StageDevelopment;

        /// <summary>
        /// Joins base URL, stage alias and path with '/', then trims trailing slashes. For example,
        /// base "gw", Production and path "orders" give "gw/production/orders" with the default
        /// aliases.
        /// </summary>
        public string GetApiGatewayEndpoint(StageEnum stage, string path) =>
            new[] { ApiGatewayBaseUrl, GetAliasFromStage(stage), path }.ToText("/").TrimEnd('/');

        public Dictionary<StageEnum, string> GetStagesMapping() => new Dictionary<StageEnum, string>
        {
            { StageEnum.Testing,  StageDevelopment },
            { StageEnum.Production, StageProduction }
        };

        /// <summary>
        /// Case-insensitive match, checking the development alias first; an empty alias is skipped,
        /// and an unmatched name gives null. For example, "PRODUCTION" returns Production.
        /// </summary>
        public StageEnum? GetStage(string stageName)
        {
            if (StageDevelopment.IsNotEmpty() && stageName.EqNoCase(StageDevelopment)) return StageEnum.Testing;
            else if (StageProduction.IsNotEmpty() && stageName.EqNoCase(StageProduction)) return StageEnum.Production;
            else return null;
        }
    }
}
