/*
 * Kinds of API schema and format. Only members 1 to 4 carry an Enum description, and Unknown is 0,
 * which is the default value.
 */
using tornevo.Core.API.Utils;

namespace tornevo.Core.API;

public enum APISchemaKind
{
    Unknown = 0, // 0
    [Enum("Request schema")]
    RequestModel = 1, // 1
    [Enum("Response schema")]
    ResponseModel = 2, // 2
    [Enum("Sample of request schema")]
    SampleModel = 3, // 3
    [Enum("Endpoint schema")]
    EndpointSchema = 4, // 4
    XML = 5,
    JSON = 6,
    MessageRequest = 7,
    MessageResponse = 8,
    PublicApi = 9,
    client = 10,
    EDocument = 11,
    View = 12,
}
