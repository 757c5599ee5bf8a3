using tornevo.Core.gr.gsis.www1;
namespace DaltaVio.gr.gsis.www1 {
    using System.Web.Services;
    using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
public delegate void rgWsPublicAfmMethodCompletedEventHandler(object sender, rgWsPublicAfmMethodCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
public delegate void rgWsPublicVersionInfoCompletedEventHandler(object sender, rgWsPublicVersionInfoCompletedEventArgs e);
}
