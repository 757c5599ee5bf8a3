/*
 * Exports one Individual as a CustomerReport to a PDF file, a tab-separated UTF-8 text file, or
 * both, inside the configured temporary folder. The ORMObject overload wraps the object in a
 * Provider and passes everything to the Provider overload. That overload checks that the object
 * exists, resolves both output paths, loads the object's children and binds the report to a
 * one-item list. It then writes the requested files and returns the report in the Result.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM;
using DevExpress.XtraReports.UI;
using tornevo.Core.API.Reports;
using alneria.Connectivity;

namespace tornevo.Core.API
{
    public class CustomersExport : APIClass
    {
        /// <summary>
        /// Base name used when no filename is given; ExportPath appends the extension, so the
        /// default files are "view.pdf" and "view.txt".
        /// </summary>
        static internal string exportfilenameprefix = "view";
        [MethodAttributes(ApiProvider = APIProviderEnum.OnlyServer)]
        static internal Result Get(Provider<Individual> provider)
        {
            return Get<Individual>(provider);
        }

        static internal Result Export(ORMObject ormobject, string language = null, bool exportpdf = true, bool exporttxt = false, string filename = null)
        {
            // The as cast yields null when ormobject is not an Individual, and the Provider is
            // built from that value.
            return Export(new Provider<Individual>(ormobject as Individual), language, exportpdf, exporttxt, filename);
        }

        [MethodAttributes(ApiProvider = APIProviderEnum.OnlyServer)]
        static internal Result Export(Provider<Individual> provider, string language = null, bool exportpdf = true, bool exporttxt = false, string filename = null)
        {
            
            Result<CustomerReport> r=new Result<CustomerReport>();

            if (!r.Check(provider.CheckObjectExists())) return r;

            // Both paths are always resolved, but a null path is an error only for a format that
            // was requested. For example, a filename of "..\x" with only exporttxt set fails only
            // if "..\x.txt" escapes the folder.
            string pdfpath = ExportPath(filename ?? exportfilenameprefix, ".pdf");
            string txtpath = ExportPath(filename ?? exportfilenameprefix, ".txt");
            if ((exportpdf && pdfpath == null) || (exporttxt && txtpath == null))
            {
                r.AddError("Export file name must stay inside the temporary folder.");
                return r;
            }

            // Children are loaded before the report is bound, so the data source already carries
            // them when the report renders.
            provider.Object.LoadChildren(true);

            CustomerReport rep = new CustomerReport { DataSource = new List<Individual> { provider.Object } };
            rep.Init(null, null, null);

            if (exportpdf) rep.ExportToPdf(pdfpath);
            if (exporttxt) rep.ExportToText(txtpath, new DevExpress.XtraPrinting.TextExportOptions("\t", System.Text.Encoding.UTF8));

            r.Object = rep;

            return r;
        }

        /// <summary>
        /// Resolves name plus extension against the temporary folder, or against the current
        /// directory when the setting is empty, and returns null when the result lies outside that
        /// folder.
        /// </summary>
        private static string ExportPath(string name, string extension)
        {
            string dir = Configuration.app_temp_dir;
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "." : dir);
            string full = Path.GetFullPath(Path.Combine(baseDir, name + extension));
            // The trailing separator stops a sibling such as "C:\tmp2\a.pdf" from matching base
            // "C:\tmp"; the comparison ignores case.
            string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            return full.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? full : null;
        }
    }
    }
