/*
 * Settings that locate an API class's endpoints: a schema kind, an optional error status, stage
 * names and Lambda URLs for development and production, and the API Gateway base URL, id and path.
 */
namespace tornevo.Core.ORM.Model;
using tornevo.Core.API;

public interface IAPIClassAttributes
{
    APISchemaKind SchemaKind { get; set; }
    public ApiErrorCode? StatusError { get; set; }

    public string StageDevelopment { get; set; }
    public string StageProduction { get; set; }
    public string LambdaUrlDevelopment { get; set; }
    public string LambdaUrlProduction { get; set; }
    public string ApiGatewayBaseUrl { get; set; }
    public string ApiGatewayId { get; set; }
    public string ApiGatewayPath { get; set; }
}
