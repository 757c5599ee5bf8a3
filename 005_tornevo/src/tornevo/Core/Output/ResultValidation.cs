/*
 * Carries the outcome of one validation: a success flag and message. A failure is also recorded as
 * an error on the base Result.
 */
using tornevo.Core.API;

namespace tornevo.Core.Output;

public class ResultValidation : Result
{
	public bool Successful { get; }
	public string ErrorMessage { get; }

	/// <summary>
	/// Private, so instances come only from Success or Error.
	/// </summary>
	private ResultValidation(bool successful, string errorMessage = null)
	{
		Successful = successful;
		ErrorMessage = errorMessage;
		if(!successful)
		{
			AddError(errorMessage);
		}
	}

	public static ResultValidation Success() => new ResultValidation(true);
	public static ResultValidation Error(string message) => new ResultValidation(false, message);
}
