/*
 * Transmission progress; InProgress is value 0 and so the default.
 */
namespace tornevo.Core.API.mydata.Providers;
public enum TransmissionStatus
{
    InProgress,
    Completed,
    Failed
}
