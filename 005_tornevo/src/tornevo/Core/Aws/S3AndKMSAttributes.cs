namespace tornevo.Core.Aws
{
    using tornevo.Core.ORM.Model.Attributes;

    /// <summary>
    /// Enumeration for S3 endpoint static urls.
    /// Values used for POST requests from requestauth.aspx file.
    ///     tornevo= i1 reqtypeses=1
    ///     provider= p1 reqtypeses=2
    ///     pos= pos reqtypeses=3
    /// </summary>
    public enum s3endpoint
    {
        /// <summary>
        /// Indicates `tornevo-userobjects` s3 bucket
        /// </summary>
        [Common("`tornevo-userobjects` s3 bucket", url: "https://userobjects.storage.example")]
        tornevo = 0,

        /// <summary>
        /// Indicates `provider-userobjects` s3 bucket
        /// </summary>
        [Common("`provider-userobjects` s3 bucket", url: "https://provider-objects.storage.example")]
        provider = 1
    }

    /// <summary>
    /// Enumeration for KMS message types.
    /// This is the value which will be specified in a request for the KMS Encrypt or Sign API.
    /// </summary>
    public enum KMSMessageType
    {
        /// <summary>
        /// Indicates `EncryptToWithRawMessageType` or `SignToWithRawMessageType`
        /// </summary>
        RAW = 0,

        /// <summary>
        /// Indicates `EncryptToWithDigestMessageType` or `SignToWithDigestMessageType`
        /// </summary>
        DIGEST = 1
    }

    /// <summary>
    /// Each member holds a readable template and a positional format string. In the format string,
    /// {0} is the region, {1} the bucket and {2} the key.
    /// </summary>
    public enum S3PathFormat
    {
        [S3PathFormat("https://s3.{region}.amazonaws.com/{bucket-name}/{key}",
            "https://s3.{0}.amazonaws.com/{1}/{2}")]
        S3EndpointUrl,

        [S3PathFormat("https://{bucket-name}.s3.{region}.amazonaws.com/{key}",
            "https://{1}.s3.{0}.amazonaws.com/{2}")]
        VirtualHostedStyleUrl
    }

    /// <summary>
    /// Enumeration for S3 KMS upload reasons.
    /// Is a reference for 1(tornevo) and 2(Provider) s3 buckets.
    /// </summary>
    public enum uploadS3_reason
    {
        /// <summary>
        /// Places the file in `tornevo-userobjects` s3 bucket with key name `invoices/` as file sub folder. Values used for POST requests from requestauth.aspx file: `tornevo_s3inv`
        /// </summary>
        [Common("`tornevo-userobjects` s3 bucket", "tornevo_s3inv", null, url: "https://userobjects.storage.example")]
        invoices = 0,

        /// <summary>
        /// Places the file in `tornevo-userobjects` s3 bucket with key name `pushnotifications/` as file sub folder. Values used for POST requests from requestauth.aspx file: `tornevo_s3notif`
        /// </summary>
        [Common("`tornevo-userobjects` s3 bucket", "tornevo_s3notif", null, url: "https://userobjects.storage.example")]
        notifications = 1,

        /// <summary>
        /// Places the file in `tornevo-userobjects` s3 bucket with key name `files/` as file sub folder. Values used for POST requests from requestauth.aspx file: `tornevo_s3uo`
        /// </summary>
        [Common("`tornevo-userobjects` s3 bucket", "tornevo_s3uo", null, url: "https://userobjects.storage.example")]
        userfiles = 2,

        /// <summary>
        /// Places the file in `tornevo-debug` s3 bucket with key name `logfiles/` as file sub folder. Values used for POST requests from requestauth.aspx file: `tornevo_s3de`
        /// </summary>
        [Common("`tornevo-debug` s3 bucket", "tornevo_s3de", null, url: "https://debug.storage.example")]
        debugfiles = 3,

        /// <summary>
        /// Places the file in `tornevo-userobjects` s3 bucket with key name `data_migration/` as file sub folder. Values used for POST requests from requestauth.aspx file: `tornevo_s3migration`
        /// </summary>
        [Common("`tornevo-userobjects` s3 bucket", "tornevo_s3migration", url: "https://userobjects.storage.example")]
        dbmigration = 4,

        /// <summary>
        /// Places the file in `provider-userobjects` s3 bucket with key name `invoices/` as file sub folder. Values used for POST requests from requestauth.aspx file: `prov_s3inv`
        /// </summary>
        [Common("`provider-userobjects` s3 bucket", "prov_s3inv", url: "https://provider-objects.storage.example")]
        provider_invoices = 5,

        /// <summary>
        /// Places the file in `provider-userobjects` s3 bucket with key name `files/` as file sub folder. Values used for POST requests from requestauth.aspx file: `prov_s3uo`
        /// </summary>
        [Common("`provider-userobjects` s3 bucket", "prov_s3uo", url: "https://provider-objects.storage.example")]
        provider_userfiles = 6,
        Sync,

        // Folders the 004 DB tasks name (GetS3Path gives "<name>-<owner>"): database backups
        // (Backup uploads, RestoreFlow lists the same folder), files exchanged by an upload with no
        // flow step, journal/attachment files of a flow step, update and downgrade packages.
        Backup = 8,
        DB_BACKUP = Backup,
        Data_Exchanged = 9,
        Journal_Attach = 10,
        Updates_Downgrades = 11,
    }
}
