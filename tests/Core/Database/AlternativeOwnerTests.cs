using System;
using System.IO;
using System.Linq;
using tornevo.Core;
using tornevo.Core.API.Admin;
using Core.Tests.Backup;
using Xunit;

namespace Core.Tests.Database;

[Collection("AnsiConsole")]
public class AlternativeOwnerTests
{
    [Fact] // C48: "owner_readonly:<owner>" at start re-keys with the product key: without an activated key the switch is refused before any folder moves; the login list finds the primary's and the other owners' folders
    public void SetAlternativeOwner_RefusedWithoutAKey_FoldersStillDiscovered()
    {
        TestDb.Start();
        tornevo.Core.Program.InitApi(); // as the command line does first
        var dataDir = Configuration.app_data_dir;
        var other = Directory.CreateDirectory(Path.Combine(Configuration.commonappdata, Configuration.app_name_default + "-123456789", "Data")).Parent;
        try
        {
            Assert.Throws<wyDay.TurboActivate.NotActivatedException>(() => Support.SetAlternativeOwner("123456789", true));

            Assert.Equal(dataDir, Configuration.app_data_dir);
            Assert.False(Configuration.IsAlternativeOwner);
            var found = Support.DiscoverAvailableDataFolders().Object.Select(i => (i.IsPrimary, i.Folder, i.Enabled)).ToList();
            Assert.Contains((true, Configuration.app_name_default, true), found);
            Assert.Contains((false, other.Name, false), found); // no database in the other folder yet
        }
        finally { other.Delete(true); }
    }

    [Fact] // C48: another owner's file (a restored or received backup) re-keyed for this one: the new key opens it, its login password is reset, notices hidden, the connection's keys kept
    public void ChangeDBOwnerOnOtherFile_RekeysAndResetsTheLogin()
    {
        BackupTests.WithOwnerDatabase(dir =>
        {
            var conn = Configuration.conn;
            var other = Path.Combine(dir, "other.sdf");
            File.Copy(conn.OtherDatasource, other);
            var keys = (conn.Password, conn.NewPassword);

            var res = alneria.API.Admin.SupportCore.ChangeDBOwnerOnOtherFile(other, "owner-key", "new-key", deletenotificatoins: true);

            Assert.True(res.Finished, res.ToString());
            Assert.Equal(keys, (conn.Password, conn.NewPassword));
            Assert.False(((ConnSqlCe)conn).CheckIfSQLDB(conn.GetCS(false, other), silent: true).Result.isDB);
            Assert.True(((ConnSqlCe)conn).CheckIfSQLDB(conn.GetCS("new-key", datasource: other), silent: true).Result.isDB);
            Assert.All(conn.QueryScriptList("SELECT opt_password FROM Options", null, conn.GetCS("new-key", datasource: other), nocache: true), r => Assert.Equal("123456", r["opt_password"]));
        });
    }
}
