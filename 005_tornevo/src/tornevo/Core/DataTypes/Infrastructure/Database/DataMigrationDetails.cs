/*
 * Holds the settings and progress of a database migration: a script import description, remote and
 * local stage database URIs, the script, schema and report file paths, the last inserted record's
 * table and source id, and a growing list of short notes built from enum values.
 */
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using alneria.Connectivity;

namespace tornevo.Core.DataTypes.Infrastructure.Database
{
    public class DataMigrationDetails
    {
        /// <summary>
        /// Each argument is copied only when it is non-null, so an omitted one leaves its property
        /// at null.
        /// </summary>
        public DataMigrationDetails(ImportDbFromScriptInfo? importInfo = null, string? stageDbRemoteURI = null, string? stageDbLocalURI = null, string? sqlScriptsFile = null)
        {
            if (importInfo is not null) ImportInfo = importInfo;
            if (stageDbRemoteURI is not null) StageDbRemoteURI = stageDbRemoteURI;
            if (stageDbLocalURI is not null) StageDbLocalURI = stageDbLocalURI;
            if (sqlScriptsFile is not null) SQLScriptsFile = sqlScriptsFile;
        }

        public ImportDbFromScriptInfo? ImportInfo { get; set; }
        public string? StageDbRemoteURI { get; set; }
        public string? StageDbLocalURI { get; set; }
        public string? SQLScriptsFile { get; set; }
        public string? DBSchemasFile { get; set; }
        public string? ReportFile { get; set; }


        public string? LastInsertedRecordTable { get; set; }
        public int LastInsertedRecordSourceId { get; set; }
        public List<string>? AdditionalInfo { get; set; }

        /// <summary>
        /// Creates the list on the first call, then appends the enum's short description; repeated
        /// values are kept.
        /// </summary>
        public void AddAdditionalInfo<TEnum>(TEnum value) where TEnum : Enum
        {
            if (AdditionalInfo == null) AdditionalInfo = new ();
            AdditionalInfo.Add(EnumUtils.CommonShortDescr(value));
        }


    }//cls
}//ns
