/*
 * Report printing modes; Summary is first, so it is the default value.
 */
namespace tornevo.Core.SignBox
{
    public enum PrintingReportTypeEnum
    {
        Summary,
        Detailed,
        OnlySignatures
    }
}
