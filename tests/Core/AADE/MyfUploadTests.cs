using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using Xunit;

namespace Core.Tests.AADE;

[Collection("AnsiConsole")]
public class MyfUploadTests
{
    [Fact] // C31: GSIS's answer to an MYF upload is kept on the upload's row (status, upload id, time); the upload and
           // the status call post to GSIS's fixed address and are not run
    public void UploadAnswer_IsKeptOnTheRow()
    {
        TestDb.Start();
        var row = new MYFList { myfl_status = WebRequestStatusEnum.Draft, myfl_notes = "03/2024" };
        row.Save();

        MYFWebRequest.ProcessResult(row, new UploadMYFResponse { Status = WebRequestStatusEnum.Fail, UploadId = "77", Error = "Λάθος ΑΦΜ" });

        var stored = Configuration.conn.ORMObject<MYFList>(row.Code, nocache: true);
        Assert.Equal((WebRequestStatusEnum.Fail, "77"), (stored.myfl_status, stored.myfl_uploadid));
        Assert.NotNull(stored.myfl_uploaded);
    }
}
