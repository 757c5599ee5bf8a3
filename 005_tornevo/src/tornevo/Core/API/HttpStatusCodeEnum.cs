/*
 * HTTP verbs as bit flags, and status codes as enum members whose values equal the HTTP codes, so
 * (int)HttpStatusCodeEnum.NotFound is 404. Each status carries an HttpStatus attribute holding a
 * message and the mask of verbs it applies to.
 */
namespace tornevo.Core.API;

[Flags]
public enum HttpMethods
{
	None = 0,
	GET = 0B00_0001,
	POST = 0B00_0010,
	PUT = 0B00_0100,
	PATCH = 0B00_1000,
	DELETE = 0B01_0000,
	HEAD = 0B10_0000,
	/// <summary>
	/// ALL sets the bits from 1 to 16, giving 31 (0b01_1111). HEAD sits at 32, outside that range,
	/// so ALL &amp; HEAD is None.
	/// </summary>
	ALL = GET | POST | PUT | PATCH | DELETE,
}

public enum HttpStatusCodeEnum
{
	[HttpStatus("Standard success response", HttpMethods.GET | HttpMethods.PUT | HttpMethods.PATCH)]
	OK = 200,
	[HttpStatus("Resource successfully created", HttpMethods.POST)]
	Created = 201,
	[HttpStatus("Success but no content to return", HttpMethods.DELETE)]
	NoContent = 204,
	[HttpStatus("Invalid request format, validation failed", HttpMethods.ALL)]
	BadRequest = 400,
	[HttpStatus("Authentication required/failed", HttpMethods.ALL)]
	Unauthorized = 401,
	[HttpStatus("Authentication succeeded but not authorized", HttpMethods.ALL)]
	Forbidden = 403,
	[HttpStatus("Resource not found", HttpMethods.GET | HttpMethods.PUT | HttpMethods.PATCH | HttpMethods.DELETE)]
	NotFound = 404,
	[HttpStatus("Conflict with current state (e.g., duplicate)", HttpMethods.POST | HttpMethods.PUT)]
	Conflict = 409,
	[HttpStatus("Validation errors", HttpMethods.POST | HttpMethods.PUT | HttpMethods.PATCH)]
	UnprocessableEntity = 422,
	[HttpStatus("Rate limiting reached", HttpMethods.ALL)]
	TooManyRequests = 429,
	[HttpStatus("Unexpected server error", HttpMethods.ALL)]
	InternalServerError = 500,
	[HttpStatus("Server temporary unavailable", HttpMethods.ALL)]
	ServiceUnavailable = 503,
}
