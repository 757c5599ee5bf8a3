/*
 * Represents a stored notification row, with recipients, reference owners, file attachments and a
 * JSON data payload, and turns it into display text. Title and description come from translation
 * templates keyed by the notification kind. string.Format fills those templates with the
 * positional values of objectarguments_text. The attachments double as the file list for upload
 * handling. The class also offers a version-range check, a content hash, and status updates that
 * are saved only when a connection is passed.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.Aws;
using tornevo.Core.ORM.Model.Attributes;
using Markdig.Extensions.EmphasisExtras;
using MySqlConnector;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using alneria.Connectivity;


namespace tornevo.Core.ORM.Model
{
	[ClassAttributes(TableName = "Notifications", IsApiProviderReady = false)]
	public class Notification : ORMObjectSave, ITimeValue, IFilesToUpload
	{
		/// <summary>
		/// Cache behind DataDict; it is filled from Data on first read and is not refreshed when
		/// Data changes later, unless it is set back to null.
		/// </summary>
		public Dict datadict = null;

		public Notification() : base()
		{
			Code = -1;
		}

		public Notification(Dict row) : base(row) { }
		public Notification(DataRow row) : base(row) { }

		[ModelAttributes(Field = "noti_code")]
		public override int Code { get; set; }
		[ModelAttributes(Field = "noti_type")]
		public NotificationTypesEnum Type { get; set; }
		[ModelAttributes(Field = "noti_kind")]
		public NotificationKindEnum Kind { get; set; }
		[ModelAttributes(Field = "noti_level")]
		public NotificationLevel Level { get; set; }
		[ModelAttributes(Field = "noti_intcode")]
		public string IntCode { get; set; }
		[ModelAttributes(Field = "noti_originator")]
		public string Originator { get; set; }
		[ModelAttributes(Field = "noti_recipient")]
		public string[] RecipientsOwners { get; set; }
		[JsonIgnore()]
		public string ReferenceOwner { get; set; }
		[ModelAttributes(Field = "noti_referenceowner")]
		public string[] ReferenceOwners { get; set; }
		[ModelAttributes(Field = "noti_refissue")]
		public string ReferenceIssueId { get; set; }
		[ModelAttributes(Field = "noti_refother")]
		public string ReferenceIdOther { get; set; }
		[ModelAttributes(Field = "noti_attachment")]
		public FilesInfo[] Attachments { get; set; }		
		[JsonIgnore()]
		public string ZipFileName { get; set; }
		[JsonIgnore()]
		public bool NeedsUserConfirmToUpload { get; set; }
		[JsonIgnore()]
		public bool AllowUploadOnlyByOwner { get; set; }
		[JsonIgnore()]
		public string EntityNameAsPrefix { get; set; }
		[JsonIgnore()]
		public bool ZipEachFileBeforeUpload { get; set; }
		[JsonIgnore()]
		public FilesInfo[] Files { get => Attachments; set => Attachments = value; }
		[ModelAttributes(Field = "noti_notes")]
		public string Notes { get; set; }
		[ModelAttributes(Field = "noti_data")]
		public string Data { get; set; }
		[JsonIgnore()]
		public string[] DataJSonArray => JsonConvert.DeserializeObject<string[]>(Data);
		[JsonIgnore()]
		public object[] objectarguments => [Originator ?? "", RecipientsOwners ?? [], ReferenceOwners ?? [], DateCreated.ToString("s"), Status.ToString(), ReferenceOwners?.FirstOrDefault() ?? "", "", "", "", "", "", DataDict != null ? new List<object>(DataDict.Values) : null];
		[JsonIgnore()]
		public object[] objectarguments_text => [
			Originator ?? "",
			string.Join("\n",RecipientsOwners ?? []),
			string.Join("\n",ReferenceOwners ?? []),
			DateCreated.ToString("s"),
			Status.ToString(),
			ReferenceOwners?.FirstOrDefault(),"","","","","",];

		[JsonIgnore()]
		public Dict DataDict
		{
			get
			{
				if (datadict == null && Data != null)
					datadict = JsonConvert.DeserializeObject<Dict>(Data);
				return datadict;
			}
		}
		[ModelAttributes(Field = "noti_date_created")]
		public DateTime DateCreated { get; set; }
		[ModelAttributes(Field = "noti_version_min")]
		public string VersionMin { get; set; }
		[ModelAttributes(Field = "noti_version_max")]
		public string VersionMax { get; set; }
		[ModelAttributes(Field = "noti_hash")]
		public string Hash { get; set; }
		[ModelAttributes(Field = "noti_status")]
		public NotificationStatusEnum Status { get; set; }
		[ModelAttributes(Field = "noti_readbyuser")]
		public bool ReadByUser { get; set; }
		[ModelAttributes(Field = "flst_code")]
		public int? Flowstep { get; set; }
		[ModelAttributes(Field = "noti_visible", ApiProvider = APIProviderEnum.No)]
		public override bool Visible { get; set; }
		/// <summary>
		/// TimeStamp and Value satisfy ITimeValue; the value is always zero.
		/// </summary>
		[JsonIgnore()]
		public DateTime TimeStamp => DateCreated;
		[JsonIgnore()]
		public decimal Value => 0m;
		public uploadS3_reason UploadReason { get; set; }


		public bool IsInVersionRange(string version)
		{
			// Both bounds are inclusive and a null bound is open; strings are compared with
			// CompareTo, e.g. min "1.2" and max "1.5" accept "1.3" but reject "1.6".
			if (VersionMin != null && version.CompareTo(VersionMin) < 0) return false;
			if (VersionMax != null && VersionMax.CompareTo(version) < 0) return false;
			return true;
		}


		[JsonIgnore()]
		public string Title
		{
			get
			{
				var str = "Notification_Title_NotificationKindEnum_" + this.Kind.ToString();
				var r = Translations.S(str);
				// When no translation exists for the kind, the key itself is shown as the title.
				return r == null ? str : string.Format(Translations.S("Notification_Title_NotificationKindEnum_" + this.Kind.ToString()), objectarguments_text);
			}
		}

		private TextDecorationBase tf => Configuration.Out.TextFormat;

		[JsonIgnore()]
		[ModelAttributes(Field = "", _Widget = Widget.Info, Order = 1)]
		public string Description
		{
			get
			{
				// Fills the kind's description template with objectarguments_text.
				return string.Format(Translations.S("Notification_Description_NotificationKindEnum_" + this.Kind.ToString()), objectarguments_text);
			}
		}

		[JsonIgnore()]
		public string CaptionForDateCreated => Resource1.Notification_DateCreated_Caption;
		[JsonIgnore()]
		public string DateCreatedDisplayText => Field.datetime.GetDisplayText(DateCreated);
		[JsonIgnore()]
		public string DateCreatedWithCaption => CaptionForDateCreated + " " + DateCreatedDisplayText;

		public string TitleForNotes()
		{
			if (Kind == NotificationKindEnum.Local_LocalClockTimeOff)
				return Resource1.Notification_Notes_Title;
			else
				return Resource1.Notifications_EmailMergeNotes;
		}
		[JsonIgnore()]
		[ModelAttributes(Field = "", _Widget = Widget.Info, Order = 3)]
		public string NotesWithCaption => !string.IsNullOrWhiteSpace(Notes) ? new List<string>() { "", SimplifiedHTML.Bold(TitleForNotes()), Notes }.ToTextLines() : "";

		[JsonIgnore()]		
		[ModelAttributes(Field = "", _Widget = Widget.Info, Order = 4)]
		public string Action_OpenReferenceOwner
		{
			get
			{
				// Shown only when there is a reference owner and at least one non-null attachment;
				// the link uses the first reference owner as both target and label and starts on a
				// new line.
				if (ReferenceOwners?.Length > 0 && Attachments?.Any(x => x != null) == true)
					return "\n" + string.Format(Resource1.Notification_Action_OpenReferenceOwner, "<" + "href=open:" + ReferenceOwners.First() + ">" + ReferenceOwners.First() + "</href>");
				else
					return "";
			}
		}

		internal string CreateHash(bool useversions = false)
		{
			// Combines type, kind, internal code, flow step and every argument, plus the version
			// bounds when requested, then formats the string's hash code as hexadecimal.
			var source = this.Type.ToString() + this.Kind.ToString() + this.IntCode + (this.Flowstep.HasValue ? this.Flowstep.ToString() : "") + string.Join("", objectarguments) + 
				(useversions ? this.VersionMax + this.VersionMin : "");
			return string.Format("{0:X}", source.GetHashCode());
		}

		public void SetStatus(ConnBase dbSave, NotificationStatusEnum status, bool readbyuser)
		{
			this.Status = status;
			this.ReadByUser = readbyuser;
			// Without a connection the change stays in memory only.
			if (dbSave != null)
				this.Save(false, false, false, null, dbSave);
		}

		public void SetDone(ConnBase dbSave)
		{
			// Done also marks the notification as read by the user.
			SetStatus(dbSave, NotificationStatusEnum.Done, true);
			
		}
	}
}
