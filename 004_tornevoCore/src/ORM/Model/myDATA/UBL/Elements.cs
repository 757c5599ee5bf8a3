/*
 * Describes UBL invoice elements and the settings used to locate and process UBL validation
 * assets. A UBLElement builds its full path from its Parent's path (or a path set directly), its
 * own SinglePath segments and its UBLTag, and turns that into slash or dot separated text for
 * display and export rows. UBLMetadata builds every asset path under RootFolder in its
 * constructor, holds the decimal formatting used for amounts and starts external processes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using tornevo.Core.API.Utils;
using static tornevo.Core.API.Utils.EnumUtils;
using static tornevo.Core.API.Utils.ProcessUtils;

namespace tornevo.Core.ORM.Model.myDATA.UBL
{


    public class UBLElement
    {
        /// <summary>
        /// UBLTag, Parent and the descriptive fields are left for the caller to set after
        /// construction.
        /// </summary>
        public UBLElement(Model.UBL.BusTerm busTerm, string[] singlePath, string example = null)
        {
            BusTerm = busTerm;
            SinglePath = singlePath;
            Example = example;
        }
        public UBLElement() { }

        public Parent Parent { get; set; }
        /// <summary>
        /// A Parent with a non-null FullPath takes precedence; ParentFullPathSet is read only when
        /// Parent or its FullPath is null.
        /// </summary>
        public string[] ParentFullPath { get => Parent?.FullPath ?? ParentFullPathSet; }
        /// <summary>
        /// Parent of this element if this item is a Rule
        /// </summary>
        public string[] ParentFullPathSet { get; set; }
        /// <summary>
        /// Requires Parent to be set; with no Parent this throws NullReferenceException, and so
        /// does ParentBusTerm.
        /// </summary>
        public string ParentTag { get => Parent.Tag; }
        public Model.UBL.BusTerm ParentBusTerm { get => Parent.BusTerm; }

        public Model.UBL.BusTerm BusTerm { get; set; }
        public string UBLTag { get; set; }
        public string[] SinglePath { get; set; }
        /// <summary>
        /// Union drops repeated segments and keeps the first occurrence, so parent [Invoice,
        /// cac:Party] with SinglePath [cac:Party, cbc:ID] gives Invoice, cac:Party, cbc:ID, then
        /// UBLTag. A missing parent path counts as empty, but SinglePath must not be null.
        /// </summary>
        public IEnumerable<string> FullPathList =>
                (ParentFullPath ?? []).Union(SinglePath).Union([UBLTag]);
        /// <summary>
        /// Each segment keeps only the text after its last prefix marker, so cbc:ID becomes ID and
        /// a segment without a colon is kept whole; the segments then go to ToText with the
        /// separator.
        /// </summary>
        public string FullPathToText(string removeprefix = ":", string separator = "/") => FullPathList.Select(x => x.Split(removeprefix).Last()).ToText(separator);
        /// <summary>
        /// With the dot separator the example path reads Invoice.Party.ID.
        /// </summary>
        public string FullPropertyPath => FullPathToText(removeprefix: ":", separator: ".");
        public string SampleXML { get; set; }
        public string Cardinality { get; set; }
        public string Name { get; set; }
        public string DataType { get; set; }
        public string Example { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// ToString joins these three values with tabs to form one row.
        /// </summary>
        public string[] ToArray() => [BusTerm?.Fullname, FullPropertyPath, Name];
        public override string ToString() => ToArray().ToText("\t");

        /// <summary>
        /// For use in BGs and BTs
        /// </summary>
        public string[] ToArray2() => [BusTerm?.Fullname, SinglePath.ToText(separator: "", true), Example];

        /// <summary>
        /// For use in BGs and BTs
        /// </summary>
        internal string[] ToArray3()
        {
            // BG rows keep the first two entries of ToArray2 and drop Example; BT rows keep all
            // three. A null Fullname or any other prefix returns null.
            switch (BusTerm?.Fullname)
            {
                case { } s when s.StartsWith("BG"): return ToArray2().Take(2).ToArray();
                case { } s when s.StartsWith("BT"): return ToArray2();
                default: return null;
            }
        }
    }

    public class Parent
    {
        public string[] FullPath { get; set; }
        /// <summary>
        /// Last() throws on an empty FullPath, so it needs at least one segment.
        /// </summary>
        public string Tag { get => FullPath.Last(); }

        public Model.UBL.BusTerm BusTerm { get; set; }
    }


    public class UBLMetadata
    {
        /// <summary>
        /// Root folder where the assets were packed
        /// </summary>
        public string RootFolder { get; set; }
        /// <summary>
        /// Get-only, so only the parameterised constructor can set it.
        /// </summary>
        public bool IsTest { get; }

        public string XSDEntryFile { get; set; }

        /// <summary>
        /// Required Business Terms file (txt)
        /// </summary>
        public string RequiredBTFile { get; private set; }

        /// <summary>
        /// Complete (entry point) xsd for validation
        /// </summary>
        public string CompleteXSDFile { get; internal set; }

        /// <summary>
        /// Contains all codes used in UBL invoices
        /// </summary>
        public string CodeListsFolder { get; internal set; }
        public string SyntaxInvoiceRelativeFile { get; internal set; }
        public string PEPPOL_BISPDF { get; private set; }
        public string SyntaxFolder { get; internal set; }
        public IFormatProvider AmountFormatProvider { get; internal set; }
        /// <summary>
        /// The constructor sets 2, giving the format 0.00, so 3.5m under the English culture
        /// becomes 3.50.
        /// </summary>
        public int AmountDecimalDigits { get; internal set; }

        /// <summary>
        /// Used in the constructor so relative asset paths use the platform's directory separator.
        /// </summary>
        private static readonly char sep = Path.DirectorySeparatorChar;
        public string GetAssetsFolderFullPath(string filename) => Path.Combine(RootFolder, filename);
        public FileInfo GetFileInWorkingFolder(params string[] parts)
        {
            // WorkingFolder comes first and Union removes any repeated part; a rooted part makes
            // Path.Combine discard everything before it.
            var fullPath = Path.Combine(new[] { WorkingFolder }.Union(parts).ToArray());
            // Returns null when EnsureCreateDirPath reports false, so callers must check for null
            // before using the file.
            return fullPath != null && FileSystem.EnsureCreateDirPath(fullPath) ? new FileInfo(fullPath) : null;
        }

        /// <summary>
        /// The file name is the rule's Description attribute text with .sch appended.
        /// </summary>
        public static string GetFilename(SchemaRules rule) => ((DescriptionAttribute)rule.GetEnumAttrCommon()).Description + ".sch";


        /// <summary>
        ///  Format that can be used convert decimal and other amounts to string
        ///  Use AmountToString() function to convert
        /// </summary>
        public string AmountDecimalFormat { get => "0." + TextUtils.RepeatString("0", AmountDecimalDigits); }
        public XmlSerializerNamespaces Namespaces { get; internal set; }

        /// <summary>
        /// Convert Decimal amounts to string using format:
        ///   AmountDecimalFormat = "0." + new string('0', AmountDecimalDigits); 
        ///       example when AmountDecimalDigits =5   : 0.00000 , !!! IL-CT it is important to format number prior to cleaning up XML
        /// </summary>
        /// <param name="valueDecimal"></param>
        /// <returns>Amount as string Formatted using AmountDecimalFormat</returns>
        internal string AmountToString(decimal valueDecimal) => valueDecimal.ToString(AmountDecimalFormat, AmountFormatProvider);
        internal string WorkingFolder { get; set; }
        public string Schematronfolder { get; }
        public string SchematronValidator { get; internal set; }
        public string SchematronResultsFile { get; internal set; }
        public string PeppolStylesheetFile { get; }

        public UBLMetadata(
            string rootFolder,
            bool isTest,
            string xsdentryfile = null,
            string completexsdfile = "output.xsd",
            string codelistsfolder = null,
            string syntaxfolder = null,
            string syntaxinvoicefile = "ubl-invoice.xml",
            string requiredbtfile = "provider-required-bt.txt",
            string schematronfolder = null,
            string peppolpdf = null)
        {
            WorkingFolder = Configuration.app_temp_dir;
            AmountDecimalDigits = 2;
            AmountFormatProvider = Configuration.english_culture;
            // RootFolder is assigned before any GetAssetsFolderFullPath call, since each of those
            // combines with it.
            RootFolder = rootFolder;
            IsTest = isTest;
            XSDEntryFile = GetAssetsFolderFullPath($"maindoc{sep}UBL-Invoice-2.1.xsd");
            RequiredBTFile = GetAssetsFolderFullPath(requiredbtfile);
            // Both the entry and the complete schema point at the same main document schema.
            CompleteXSDFile = GetAssetsFolderFullPath($"maindoc{sep}UBL-Invoice-2.1.xsd");
            CodeListsFolder = GetAssetsFolderFullPath($"structure{sep}codelist");
            SyntaxFolder = GetAssetsFolderFullPath($"structure{sep}syntax{sep}");
            // Kept as given, not combined with RootFolder, unlike the neighbouring paths.
            SyntaxInvoiceRelativeFile = syntaxinvoicefile;
            Schematronfolder = GetAssetsFolderFullPath($"rules{sep}");
            PEPPOL_BISPDF = GetAssetsFolderFullPath($"doc{sep}PEPPOL_BIS_v_6_0.pdf");
            Namespaces = StandardBusinessDocument.GetNamespaces();
            SchematronValidator = @"D:\Users\jdoe\Documents\Source\ValidateSchematron\bin\Debug\net6.0\ValidateSchematron.exe";
            // A bare file name, so it resolves against the current directory of whoever reads it.
            SchematronResultsFile = "results.json";
            PeppolStylesheetFile = Path.Combine("Peppol", "Stylesheet_BIS-BILLING-3_Invoice_CreditNote.xsl");
        }

        /// <summary>
        /// Leaves every property at its default; IsTest, Schematronfolder and PeppolStylesheetFile
        /// have no setter, so they stay false or null, and AmountDecimalDigits of 0 gives the
        /// format "0.".
        /// </summary>
        public UBLMetadata() { }

        public Process ExecuteCommandProcess(string executable, IEnumerable<string> cmd_ar, bool redirect_out = true, bool redirect_error = true)
        {
            // A caller must drain redirected streams to keep the child from blocking on full pipes.
            // Only the Process item of the returned tuple is kept.
            var p = StartProcess(executable
               , args: cmd_ar.ToArray()
               , windowBehavior: WindowBehavior.NewWindowHidden
               , redirect_out: redirect_out
               , redirect_error: redirect_error
               ).Item2;
            return p;
        }
    }
}
