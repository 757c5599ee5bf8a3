/*
 * Retry intervals valued 0 to 9, declared from shortest to longest after Never.
 */
namespace tornevo.Core.Model.Executor;

public enum RetryFrequency
{
    Never,
    Immediate,
    FewSeconds,
    FewMinutes,
    Hourly,
    TwoHourly,
    FourHourly,
    TwiceADay,
    Daily,
    Weekly
}
