/*
 * Refreshes locally stored notifications from a remote JSON file, using the HTTP ETag as a version
 * stamp. The visible notification with the highest IntCode that has a hash supplies the last seen
 * ETag. The file is downloaded only when that ETag differs or no stamped notification exists. Rows
 * matched by IntCode are updated, unmatched ones are inserted as visible, and all are stamped with
 * the new ETag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaltaVio.Aws;
using Amazon.S3.Model;
using DaltaVio.ORM;
using DaltaVio.Model;

namespace DaltaVio.API
{
	class Notifications : APIClass
	{
		internal static Result<Notification[]> Sync()
		{
			var result = new Result<Notification[]>();

			try
			{
				var dbnoties = Program.conn.ORMListObject<Notification>("noti_visible = 1 order by noti_intcode desc");

				var currnoti = dbnoties.Where(p => p.Hash != null).FirstOrDefault();

				var url = "https://s3-eu-west-1.amazonaws.com/files.vendor.example/data/public/notifications.txt";

				string file = null;

				using (System.Net.WebClient wc = new System.Net.WebClient())
				{
					// OpenRead is called only so that ResponseHeaders is filled and the ETag can
					// be read before deciding whether to download.
					wc.OpenRead(url);
					string hash = wc.ResponseHeaders["ETag"];

					if ((currnoti == null) ||
						string.IsNullOrWhiteSpace(currnoti.Hash) ||
						(hash != currnoti.Hash))
					{
						Utils.WriteLine("Trying to download new notification file ...", true);
						file = wc.DownloadString(url);
						Utils.WriteLine("Trying to download new notification file ... DONE", true);
					}

					if (file != null)
					{
						var notify = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Notification[]>(file);

						var newnoti = new List<Notification>();

						foreach (var notif in notify)
						{
							var currNotif = dbnoties.Where(p => p.IntCode == notif.IntCode).FirstOrDefault();
							
							//if the noti file exists in db, just update the contents. otherwise insert
							if (currNotif != null)
							{
								currNotif.Data = notif.Data;
								currNotif.VersionMin = notif.VersionMin;
								currNotif.VersionMax = notif.VersionMax;
								currNotif.Hash = hash;
								currNotif.Save(true, false);
							}
							else
							{
								Utils.WriteLine("New notification: " + notif.IntCode, true);

								notif.Visible = true;
								notif.Hash = hash;

								notif.Save(false, false);

								newnoti.Add(notif);
							}
						}

						// Only inserted notifications are returned. When the file was not
						// downloaded, Object stays unset.
						result.Object = newnoti.ToArray(); //return the added notifications
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, whether network or parsing, is logged and returned as an item
				// carrying the exception message.
				Utils.Exc(ex);
				result.Items.Add(new ResultItem() { Message = ex.Message });
			}

			return result;
		}
	}
}
