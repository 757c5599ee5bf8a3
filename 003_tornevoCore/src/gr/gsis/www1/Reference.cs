namespace tornevo.Core.gr.gsis.www1 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void rgWsPublicVersionInfoCompletedEventHandler(object sender, rgWsPublicVersionInfoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void rgWsPublicAfmMethodCompletedEventHandler(object sender, rgWsPublicAfmMethodCompletedEventArgs e);
}
