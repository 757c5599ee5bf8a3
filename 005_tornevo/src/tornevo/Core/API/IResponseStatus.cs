/*
 * Exposes the current request status as a RequestStatusEnum value.
 */
namespace tornevo.Core.API;
public interface IResponseStatus
{
	RequestStatusEnum GetStatus();
}
