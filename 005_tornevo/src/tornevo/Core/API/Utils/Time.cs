/*
 * Checks the local clock against an NTP server and records the offset in Configuration.timediff;
 * it also offers end-of-day and DateTime.MinValue helpers. GetNetworkTime reads both UTC clocks
 * into one SystemClockInfo. It passes that object to ValidateSystemClock for the offset, then to
 * NotifyIfLocalClockTimeOff. The notifier saves a local error notification only for
 * administrators. Configuration.NotifyMaxTimeDiff acts as a latch, so one notification is saved
 * per drift episode unless forcenotify is set. A difference back under the threshold clears the
 * latch.
 */
using tornevo.Core.API.Authentication;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using static tornevo.Core.API.Utils.TimeZoneHelper;

namespace tornevo.Core.API.Utils
{
	public static class Time
	{
		private static int NotifyMaxSecondsDiff = 300;//5 minutes
		private static int MaxSecondsDiffForTampered = 3600 * 2;//2 hours

		/// <summary>
		/// A null argument means the day of Configuration.Now; any time on a day gives 23:59:59 of
		/// that day.
		/// </summary>
		public static DateTime LastSecOfDate(this DateTime? datetime)
		{
			return (datetime ?? Configuration.Now).Date.AddDays(1).AddSeconds(-1);
		}

		/// <summary>
		/// Any time on a day gives 23:59:00 of that day; null uses Configuration.Now.
		/// </summary>
		public static DateTime LastMinOfDate(this DateTime? datetime)
		{
			return (datetime ?? Configuration.Now).Date.AddDays(1).AddMinutes(-1);
		}

		public static DateTime StartOfDate(this DateTime datetime)
		{
			return datetime.Date;
		}

		public static void GetNetworkTime( bool forcenotify=false)
		{
			const string ntpServer = "0.gr.pool.ntp.org" ;
			try
			{
				var networktime = NtpClient.NtpConnection.Utc(ntpServer);
				var systemtime = DateTime.UtcNow;
				SystemClockInfo clockinfo = new SystemClockInfo(systemtime, networktime);
				var td = ValidateSystemClock(clockinfo);
				// timediff is stored before notification runs. If NotifyIfLocalClockTimeOff
				// throws, the new offset is kept while the catch clears
				// SyncedWithInternetTimeServer. If the NTP call itself throws, timediff stays
				// unchanged.
				Configuration.timediff = td.Object;
				Configuration.SyncedWithInternetTimeServer = Configuration.Now;
				var res = NotifyIfLocalClockTimeOff(clockinfo,forcenotify);
			}
			catch (Exception ex)
			{
				Configuration.SyncedWithInternetTimeServer = null;
				Log.WriteLine("NtpClient error: " + ex.Message);
			}
		}

		/// <summary>
		/// Returns NetworkTime minus SystemTime, but a gap of more than two hours first overwrites
		/// NetworkTime with SystemTime, giving zero. E.g. a 90-minute gap is returned as is, while
		/// a 3-hour gap gives TimeSpan.Zero. The caller's object is changed in place, so the
		/// notifier that follows sees a zero difference.
		/// </summary>
		public static Result<TimeSpan> ValidateSystemClock(SystemClockInfo clockinfo)
		{
            Result<TimeSpan> res = new Result<TimeSpan>();
            var tampered = clockinfo.GetDiffSeconds();
			if (tampered> MaxSecondsDiffForTampered)
				clockinfo.NetworkTime=clockinfo.SystemTime;

			res.Object = clockinfo.GetDiffTimeSpan;
			return res;
		}

		/// <summary>
		/// At 300 seconds or more, this logs the resource message filled from ToArray and may save
		/// a notification. Below 300 seconds, it clears the latch so a later drift can notify
		/// again. The returned Result carries nothing set here.
		/// </summary>
		public static Result NotifyIfLocalClockTimeOff(SystemClockInfo clockinfo, bool forcenotify = false)
		{
			Result res = new Result();
			int sec = clockinfo.GetDiffSeconds();
			if (sec >= NotifyMaxSecondsDiff)//max 5 minutes
			{
				var dict = clockinfo.ToDict();
				string[] items = clockinfo.ToArray();
				string tmp = string.Format(Resource1.Common_LocalClockTimeOff_Notes, items);
				Log.WriteLine($"{Resource1.Common_LocalClockTimeOff}{tmp}");
				bool administrator = UserPermissions.ownerfolderinfo?.Folder != null ? true : false;

				// The non-short-circuit | acts like || here because both operands are plain
				// values.
				if (administrator && (Configuration.NotifyMaxTimeDiff==null | forcenotify))
				{
					//notification
					Notification notification = new Notification
					{
						Visible = true,
						DateCreated = Configuration.Now,
						Type = NotificationTypesEnum.Local,
						Kind = NotificationKindEnum.Local_LocalClockTimeOff,
						Status = NotificationStatusEnum.Pending,
						Level = NotificationLevel.Error,
						Data = JsonConvert.SerializeObject(dict),
						Notes = tmp
					};
					notification.Hash = notification.CreateHash();
					notification.Save();
					// Setting the latch blocks further notifications until the difference drops
					// below 300 seconds or forcenotify is passed.
					Configuration.NotifyMaxTimeDiff = clockinfo;
				}
			}
			else if (sec < NotifyMaxSecondsDiff && Configuration.NotifyMaxTimeDiff!=null)
            {
				//ξαναριζέ Configuration.NotifyMaxTimeDiff έτσι να μπορεί να ξαναεμφανιστεί ενα μήνυμα ειδοποίησης όταν γίνετε απαραίτητο
                Configuration.NotifyMaxTimeDiff = null;
            }
			return res;
		}

        public static void SyncWithNetworkTime()
        {
			// In safe mode there is no network call, and timediff keeps its old value.
			if (Configuration.InSafeMode) return;
            Time.GetNetworkTime(false);        
        }

        /// <summary>
        /// Lazily yields each pair whose value equals DateTime.MinValue; an empty result means none
        /// matched.
        /// </summary>
        public static IEnumerable<KeyValuePair<TKey, DateTime>> IsAnyMinDateTime<TKey>(this IEnumerable<KeyValuePair<TKey, DateTime>> datetimes)
		{
			foreach (KeyValuePair<TKey, DateTime> dt in datetimes)
			{
				if (dt.Value == DateTime.MinValue)
					yield return dt;
			}
		}
		public static IEnumerable<DateTime> IsAnyMinDateTime(params DateTime[] datetimes)
		{
			foreach (DateTime dt in datetimes)
			{
				if (dt == DateTime.MinValue)
					yield return dt;
			}
		}


	}

	/// <summary>
	/// Pairs a system and a network UTC reading. GetDiffTimeSpan is signed as network minus system.
	/// GetDiffSeconds is its rounded absolute value, e.g. -299.6 s gives 300.
	/// </summary>
	public class SystemClockInfo
	{
		public DateTime SystemTime { get; set; }
		public DateTime NetworkTime { get; set; }

		public SystemClockInfo(DateTime systemtime,DateTime network)
		{ 
			SystemTime=systemtime;
			NetworkTime=network;
		}
		public  TimeSpan GetDiffTimeSpan { get => NetworkTime.Subtract(SystemTime); }
		public int GetDiffSeconds() {
			int val0 = (int)Math.Abs(Math.Round(GetDiffTimeSpan.TotalSeconds, 0));
			return val0;
		}
        public Dict ToDict() => new Dict() { { "SystemTime", SystemTime.ToDefaultString() }, { "NetworkTime", NetworkTime.ToDefaultString() }, { "DiffSeconds", GetDiffSeconds().ToString() }};
        /// <summary>
        /// Its values, in Dict's enumeration order, fill the positional placeholders of the
        /// local-clock notes template.
        /// </summary>
        public string[] ToArray() => ToDict().Select(x=> x.Value.ToString()).ToArray();


    }

}
