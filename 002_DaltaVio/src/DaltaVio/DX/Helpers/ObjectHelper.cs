/*
 * Turns HTML into plain text by loading it into one shared static rich-edit server, then trimming
 * leading whitespace.
 */
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using System;

namespace DaltaVio.DX.Helpers
{
    public class ObjectHelper
    {

        private static RichEditDocumentServer rich = new RichEditDocumentServer();

        public static string GetPlainText(string htmlText)
        {
            rich.HtmlText = htmlText;
            return rich.Text.TrimStart();
        }
    }
}
