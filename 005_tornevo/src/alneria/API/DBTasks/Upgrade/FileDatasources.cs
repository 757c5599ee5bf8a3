/*
 * Records which SQL data sources an upgrade should read and which database kinds it targets. Each
 * source slot starts unset, and a Use_ method enables it by storing a (null, null) pair.
 * GetDatasourceList returns only the enabled slots, in a fixed order: data file, data init file,
 * source-code file. Source-code file names are resolved against the folder given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using alneria.Connectivity;

namespace alneria.API.DBTasks.Upgrade
{
    public class FileDatasources
    {
        public (string source, string filename)? DataDbFile { get; set; }

        public (string source, string filename)? DataDbInitFile { get; set; }

        public (string source, string filename)? SourceCode_DbFile { get; set; }

        public FileDatasources(string sourcecode_datapath)
        {

            Sourcecode_datapath = Sourcecode_datapath ?? sourcecode_datapath;
            DataDbFile = default;
            DataDbInitFile = default;
            SourceCode_DbFile = default;
            DatabaseKinds = new List<DatabaseKindEnum>();
        }

        string Sourcecode_datapath { get; set; }
        /// <summary>
        /// Keeps kinds unique, so adding the same kind twice leaves one entry.
        /// </summary>
        public void AddDatabaseKind(DatabaseKindEnum dbkind) { if (!DatabaseKinds.Contains(dbkind)) DatabaseKinds.Add(dbkind); }

        public void Use_DataDbFile() { DataDbFile = (null, null); }

        public void Use_DataDbInitFile() { DataDbInitFile = (null, null); }

        public void Use_Sourcecode_DbFile() { SourceCode_DbFile = (null, null); }

        public List<DatabaseKindEnum> DatabaseKinds { get; set; }

        public (string source, string filename)[] GetDatasourceList()
        {
            var r = new (string source, string sql_file)?[]
            {
                DataDbFile,
                DataDbInitFile,
                SourceCode_DbFile
            };

            // Drops slots that were never enabled. With only Use_DataDbInitFile called, the array
            // holds one (null, null) entry.
            var r2 = r.Where(x => x.HasValue).Select(x => x.Value);

            var r3 = r2.ToArray();
            return r3;
        }

        public string GetSourceCodePath(string dBFilename)
        {
            var r = Path.Combine(Sourcecode_datapath, dBFilename);
            return r;
        }
    }
}
