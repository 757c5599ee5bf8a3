namespace Tlk.API.Licensing {
    public class LambdaRequest {
        public string? xml_content { get; set; }
    }
}
