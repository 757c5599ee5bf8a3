/*
 * Reasons for cancelling active actions; None is zero, so it is the default value.
 */
namespace DevExpress.ActiveDemos {
    using System.Windows.Forms;
    using System.ServiceModel;



    public enum ActiveActionsCancelMode {
        None,
        ApplicationDeactivated,
        UserCancel,
        UnknownTopWindow
    }
}
