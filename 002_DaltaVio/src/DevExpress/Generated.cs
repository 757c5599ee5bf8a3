/*
 * At module load, before other code in this assembly runs, passes an empty first argument and the
 * assembly-qualified names of the barcode and PDF processor types to DXLicenseProvider.SetTrial.
 */
namespace DevExpress {
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static class Generated {
        [ModuleInitializer]
        internal static void Init() {
            DevExpress.Utils.About.DXLicenseProvider.SetTrial("", "DevExpress.BarCodes.BarCode, DevExpress.Docs.v24.2, Version=24.2.6.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a", "DevExpress.Pdf.PdfDocumentProcessor, DevExpress.Docs.v24.2, Version=24.2.6.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a");
        }
    }
}
