/*
 * Represents a database backup row of the "Backups" table, with columns mapped by ModelAttributes
 * fields. An instance comes from a Dict or DataRow through the FilesInfo base, or from a local
 * file path. Owner and Reason share a private BackupAttributes object, which is fetched from the
 * database by DBFilename on first use and then reused. As an ITimeValue it reports BackupTime as
 * its timestamp and 0 as its value. ToString2 joins owner, reason, time and location into a
 * multi-line text.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks;

namespace tornevo.Core.ORM.Model;


[ClassAttributes(TableName = "Backups")]
public class BackupInstance : FilesInfo, ITimeValue
{
	public BackupInstance()
	{
		Code = -1;
	}

	public BackupInstance(Dict row) : base(row) { }

	public BackupInstance(DataRow row) : base(row) { }

	/// <summary>
	/// With E:\MSSQL\Backup\x\202507240805.bak, both file names hold the full path and Path becomes
	/// E:\MSSQL\Backup\x.
	/// </summary>
	public BackupInstance(string localfilename)
	{
		IsCloud = false;
		FullFilename = DBFilename = localfilename;
		Path = System.IO.Path.GetDirectoryName(FullFilename);
	}

    [ModelAttributes(Field = "back_code")]
    public override int Code { get; set; }

    [ModelAttributes(Field = "back_visible", ApiProvider = APIProviderEnum.No)]
	public override bool Visible { get; set; }

    public string ConnectionString { get; set; }

    /// <summary>
    /// In case of cloud, should contain only filename.
    /// Otherwise contains full server path. \\computername\path\file .bak or /var/opt/mssql/data/xxx.bak
    /// </summary>
    [ModelAttributes(Field = "back_filename")]
    public string DBFilename { get; set; }

    /// <summary>
    /// MS SQL version
    /// </summary>
    public string Version { get; set; }

    [ModelAttributes(Field = "back_iscloud")]
    public bool IsCloud { get; set; }

    /// <summary>
    /// If this is a local backup, this is the directory path
    /// E:\MSSQL\Backup\test1\test2\202507240805.bak -> this would be E:\MSSQL\Backup\test1\test2
    /// </summary>
    public string Path { get; set; }

    /// <summary>
    /// When Path is null, as for a cloud backup or a row-loaded instance, the resource text is
    /// shown instead.
    /// </summary>
    public string PathOrCloud => Path??API.Resource1.BackupInstance_PathOrCloud_Cloud;

    [ModelAttributes(Field = "back_date")]
    public DateTime BackupTime { get; set; }

    [ModelAttributes(Field = "back_hashid")]
    public override string HashId { get; set; }

    public DateTime ModifiedTime { get; set; }

	public string Owner
	{
		get
		{
			// DBFilename must already be set, because the lookup uses it. After the first read,
			// Owner and Reason use the cached result.
			if (attributes == null)
				// to get attributes we have to connect to the database
				attributes = alneria.API.DBTasks.Common.GetBackupInstanceAtrributes(DBFilename);
			return attributes.owner;
		}
	}

	public BackupInstance Parent { get; set; }

	BackupAttributes attributes { get; set; }

	public BackupReason Reason
	{
		get
		{
			if (attributes == null)
				// to get attributes we have to connect to the database
				attributes = alneria.API.DBTasks.Common.GetBackupInstanceAtrributes(DBFilename);
			return attributes.reason;
		}
	}

    /// <summary>
    /// Reading this triggers the Reason lookup, and the class name is passed as the translation
    /// context.
    /// </summary>
    public string Reason_Translated => TranslateUtils.TranslateEnum<BackupReason>(GetType().Name, Reason);

    public override DateTime TimeStamp => BackupTime;

    public override decimal Value => 0;

	public string ToString2()
	{
		// A BackupTime at 00:00 on day D with ModifiedTime at 14:30 on day D shows D 14:30. If
		// ModifiedTime is on another day, D 00:00 is shown.
		var datetime = BackupTime.TimeOfDay.Ticks > 0 ? BackupTime
										: BackupTime.Date == ModifiedTime.Date ? BackupTime.Date.Add(ModifiedTime.TimeOfDay)
										: BackupTime.Date;
		// Building this text reads Owner and Reason, so it can connect to the database.
		return String.Join("\n", new[]
		{
			API.Resource1.BackupInstanceNoneOwner + ": " + Owner,
			API.Resource1.BackupInstanceNoneReason_Translated + ": " + Reason_Translated,
			API.Resource1.BackupInstanceNoneBackupTime + ": " + datetime.ToString("dd/MM/yyyy HH:mm:ss"),
			API.Resource1.BackupInstanceNonePathOrCloud + ": " + PathOrCloud
		});
	}
}

public class BackupAttributes
{
	public string owner;
	public DateTime datetime;
    internal BackupReason reason;
    public string hashid;

    public BackupAttributes(string owner, BackupReason reason, DateTime datetime, string hashid)
	{
		this.owner = owner;
		this.datetime = datetime;
		this.reason = reason;
		this.hashid = hashid;
	}

	/// <summary>
	/// False when datetime is exactly midnight.
	/// </summary>
	public bool HasTime => datetime.TimeOfDay.Ticks > 0;
}
