namespace DaltaVio.gr.gsis.www1 {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;

}
