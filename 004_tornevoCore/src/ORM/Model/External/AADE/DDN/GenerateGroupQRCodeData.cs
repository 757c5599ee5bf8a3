/*
 * Request and result for grouping several delivery-note QR URLs under one group QR URL. The result
 * also carries the URL count, expiry, status code and sync outcome.
 */
namespace tornevo.Core.ORM.Model.External.AADE.DDN
{
    public class GenerateGroupQRCodeData
    {
        public string[] QrUrls { get; set; }
    }
    public class DDNGenerateGroupQRCodeResult
    {
        public string GroupQrUrl { get; set; }
        public int QrUrlsCount { get; set; }
        public string ExpiresAt { get; set; }
        public string StatusCode { get; set; }
        public bool IsSyncedWithAADE { get; set; }
        public string Message { get; set; }
    }
}
