/*
 * Static helpers for the backup and database-maintenance tasks. One method probes whether a folder
 * is writable. A "database touched" flag carries a timestamp and raises change events. Two lookups
 * query visible backup records, and a parser reads backup attributes back out of a backup file
 * name. The flag, its timestamp and BackupInProgress are process-wide static state shared by every
 * caller.
 */
using tornevo.Core;
using tornevo.Core.ORM.Model;
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace alneria.API.DBTasks
{
    public class Common
    {
        /// <summary>
        /// Backing field for DBTouched; it is written only through that property's setter, so the
        /// events stay in step with it.
        /// </summary>
        static bool dbtouched;

        /// <summary>
        /// Length of the hash segment in backup file names; GetBackupInstanceAtrributes picks that
        /// segment out by this length.
        /// </summary>
        public const int HashNumberOfDigits = 10;


        public static bool HasWriteAccessToFolder(string folderPath)
        {
            try
            {
                // try file write

                var filepath = Path.Combine(folderPath, Path.GetRandomFileName());
                // DeleteOnClose removes the probe file when the stream is disposed. Any exception,
                // such as a denied write or a missing folder, falls through to the catch and
                // returns false.
                using (var fs = File.Create(filepath, 1, FileOptions.DeleteOnClose))
                {
                    // nothing
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static DateTime DBTouchedAt { get; set; }

        public static event EventHandler DBTouchedChanged;
        public static event EventHandler DBTouchedAtChanged;

        public static bool DBTouched
        {
            get { return dbtouched; }
            set
            {
                if (dbtouched != value)
                {
                    dbtouched = value;
                    DBTouchedChanged?.Invoke(new object(), EventArgs.Empty);
                }
                // Setting true stamps the current time and notifies, even when the flag was
                // already true. Setting false clears the stamp to MinValue, but only if a stamp
                // exists, so repeated false assignments raise no event.
                if (DBTouchedAt != DateTime.MinValue || value)
                { // if either true or not unassigned, change and notify
                    DBTouchedAt = value ? Configuration.Now : DateTime.MinValue;
                    DBTouchedAtChanged?.Invoke(new object(), EventArgs.Empty);
                }

            }
        }

        public static BackupInstance GetLastBackup()
        {
            try
            {
                // Filters to visible backups and orders by date descending. Any query error is
                // logged and reported as null.
                return Configuration.conn.ORMObject<BackupInstance>("back_visible = 1", orderby: new string[] { "back_date desc" });
            }
            catch (Exception ex)
            {
                Log.Exc(ex);
                return null;
            }
        }

        public static BackupInstance CheckIfHashIdExists(BackupInstance other)
        {            
            // Only the date part of the backup time is compared, so any visible record with the
            // same hash from that day or later matches. Single quotes in the hash are doubled for
            // the SQL literal, and a null hash becomes an empty literal.
            return Configuration.conn.ORMObject<BackupInstance>(
                "back_visible = 1 and "+Configuration.conn.DateSQLText("back_date") + " >= '" + other.BackupTime.ToString("yyyy-MM-dd") +
                "' and back_hashid = '" + other.HashId?.Replace("'", "''") + "'", orderby: new string[] { "back_date desc" });
        }

        public static BackupProgressEnum BackupInProgress { get; set; }

        public static BackupAttributes GetBackupInstanceAtrributes(string filename)
        {
            try
            {
                // The expected shape is "name#note_<8-char date>_<6-char time>_<10-char
                // hash>_2.ext", which yields comment "note", reason 2 and the parsed date and
                // time. The middle segments are matched by length, not position. A missing or
                // unparsable date, or a non-numeric reason, throws and makes the method return
                // null.
                var split1 = filename.Split('_');
                var s3 = split1.Last();
                BackupReason reason = (BackupReason)int.Parse(s3.Split('.')[0]);
                DateTime backupDate = DateTime.MinValue;
                var split2 = split1.First();
                string comment = null;
                if (split2.Contains("#")) { comment = split2.Substring(split2.IndexOf('#') + 1); }
                var strings = split1.Skip(1).Take(split1.Length - 2);
                var date = strings.FirstOrDefault(x => x.Length == 8);
                var time = strings.FirstOrDefault(x => x.Length == 6);
                var hashId = strings.FirstOrDefault(x => x.Length == HashNumberOfDigits);
                var dateFormat = "yyyyMMdd_HHmmss";
                // Names without a 6-character time segment are parsed as midnight of the date.
                if (time == null) dateFormat = "yyyyMMdd";
                backupDate = DateTime.ParseExact(date + (time != null ? "_" + time : ""), dateFormat, CultureInfo.InvariantCulture);
                return new BackupAttributes(comment, reason, backupDate, hashId);
            }
            catch
            {
                return null;
            }

        }
    }
}
