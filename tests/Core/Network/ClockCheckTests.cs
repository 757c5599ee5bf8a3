using System;
using tornevo.Core;
using tornevo.Core.API.Utils;
using Xunit;

namespace Core.Tests.Network;

[Collection("AnsiConsole")]
public class ClockCheckTests
{
    [Fact] // C66 (the time server itself is a fixed host, not called): the offset is kept within 2 hours, thrown away beyond; a clock back within 5 minutes re-arms the notice
    public void ValidateSystemClock_AndNoticeRearm()
    {
        var now = new DateTime(2025, 3, 1, 10, 0, 0, DateTimeKind.Utc);
        Assert.Equal(TimeSpan.FromMinutes(7), Time.ValidateSystemClock(new SystemClockInfo(now, now.AddMinutes(7))).Object);
        Assert.Equal(TimeSpan.Zero, Time.ValidateSystemClock(new SystemClockInfo(now, now.AddHours(3))).Object);

        Configuration.NotifyMaxTimeDiff = new SystemClockInfo(now, now.AddMinutes(7));
        Assert.False(Time.NotifyIfLocalClockTimeOff(new SystemClockInfo(now, now.AddSeconds(20))).HasErrors);
        Assert.Null(Configuration.NotifyMaxTimeDiff);
    }
}
