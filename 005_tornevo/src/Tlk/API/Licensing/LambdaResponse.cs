namespace Tlk.API.Licensing {
    public class LambdaResponse {
        public bool success { get; set; }
        public LimeLMData? data { get; set; }
        public string? error { get; set; }
        public string? code { get; set; }
    }

    public class LimeLMData {
        public ActRespXml? act_resp_xml { get; set; }
        public string? stat { get; set; }
    }

    public class ActRespXml {
        public string? data { get; set; }
    }
}
