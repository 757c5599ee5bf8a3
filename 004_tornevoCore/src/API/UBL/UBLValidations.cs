/*
 * Validates a generated UBL invoice. SaveUBLInvoiceFile serializes the context's invoice into the
 * working folder. ValidateRules hands that file to ValidateAgainstSchematronRules, which runs an
 * external Schematron validator and reads back its JSON results file. The outcome is then written
 * onto the context. Instance members reach the builder's elements and metadata through the
 * UBLBuilder given to the constructor, and ValidateAgainstMydata saves and parses a signing
 * request's myDATA text.
 */
using tornevo.Core.API.mydata;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.myDATA.UBL;
using ucd = tornevo.Core.API.Utils.TextUtils;

namespace tornevo.Core.API.UBL;

public class UBLValidations
{
    public UBLValidations(UBLBuilder ublbuilder)
    {
        UBLBuilder = ublbuilder;
    }

    private UBLElement[] UBLElements => UBLBuilder.UBLElements;
    private UBLBuilder UBLBuilder { get; set; }
    private UBLMetadata UBLMetadata => UBLBuilder.UBLMetadata;

    private string LogStatus(LogTaskStatus status, string subject, string other_message = null, string prefix = null) =>
        Configuration.ConsoleOut?.LogStatus(status, subject, other_message, null, prefix);

    public static Result<SchematronResult[]> ValidateAgainstSchematronRules(FileInfo xmlfile,
        SchemaRules[] rules, UBLMetadata metadata)
    {
        var result = new Result<SchematronResult[]>();
        try
        {
            // Only .sch files whose name matches, ignoring case, the filename of a requested rule
            // are used; if none match, the validator receives only the XML path.
            var schfiles = Utils.FileSystem.GetAllFiles(metadata.Schematronfolder, ".sch")
                .Object.Select(x => new FileInfo(x)).Where(x => rules
                    .Any(r => x.Name.EqNoCase(UBLMetadata.GetFilename(r)))).ToList();

            // The arguments are "validate", the XML path, then each rule file path; Union drops
            // any duplicate entry.
            var paramlist = new[] { "validate", xmlfile.FullName}.Union(schfiles.Select(x => x.FullName));

            var schematron = metadata.SchematronValidator;
            var resFile = Path.Combine(xmlfile.DirectoryName, metadata.SchematronResultsFile);
            // Removing an old results file first keeps output from an earlier run from being read
            // as this run's result.
            if (File.Exists(resFile)) File.Delete(resFile);
            var proc = metadata.ExecuteCommandProcess(schematron, paramlist, true, true);
            // Waits at most 10 seconds; if no results file exists after that, the else branch
            // reports a failure.
            proc.WaitForExit(10000);
            if (File.Exists(resFile) && File.ReadAllText(resFile) is { } output)
            {
                var deserialized = Newtonsoft.Json.JsonConvert.DeserializeObject<List<SchematronResult>>(output);
                // Each entry is tagged with the path of the validated file.
                foreach (var deserialized_entry in deserialized) 
                    deserialized_entry.InputFile = xmlfile.FullName;
                result.Object = deserialized.ToArray();

                // When any entry is invalid, the results file is rewritten with the logged error
                // text followed by the canonical JSON, and every error line is added to the
                // result. Console output is switched to plain text for that log and set back
                // afterwards.
                if (deserialized.Any(x => !x.IsValid))
                {
                    var txt_output = Newtonsoft.Json.JsonConvert.SerializeObject(deserialized).CanonicalizeJsonText()
                        .Object;

                    Configuration.ConsoleOut.Set(OutWriterEnum.PlainText);

                    var list = TransformationContext.GetFromValidationResults(deserialized);

                    var errlist = Configuration.ConsoleOut.LogStatus(LogTaskStatus.AbortedWithErrors, list.ToTextLines(),
                        "Validation errors found");
                    File.WriteAllText(resFile, new[] { errlist, txt_output }.ToTextLines());

                    foreach (var s in list) result.AddError(s);
                    Configuration.ConsoleOut.SetAny(OutWriterEnum.PlainText, false);
                }
            }
            else
            {
                // A missing results file is reported as a plain error rather than an exception.
                result.AddError("Schematron rules validation failed.");
            }
        }
        catch (Exception ex)
        {
            result.AddException(ex);
        }

        return result;
    }

    public Result<FileInfo> SaveUBLInvoiceFile(TransformationContext context)
    {
        Result<FileInfo> result = new();
        try
        {
            var xmltxt = XML.SerializeObject(context.UBLInvoice, UBLMetadata.Namespaces);
            // An empty serialization writes no file and is reported as an error.
            if (!string.IsNullOrEmpty(xmltxt))
            {
                // The file is named invoice.xml and placed under the context's name in the working
                // folder.
                var file = UBLMetadata.GetFileInWorkingFolder(context.Name, "invoice.xml");
                File.WriteAllText(file.FullName, xmltxt);
                result.Object = file;
            }
            else
            {
                result.AddError("UBL Invoice XML is empty");
            }
        }
        catch (Exception ex)
        {
            result.AddException(ex);
        }

        return result;
    }

    public Result<bool> ValidateRules(TransformationContext context, FileInfo? xmlfile = null,
        params SchemaRules[] rules)
    {
        // An empty rules array is replaced by every SchemaRules value, while null is left as it
        // is, because null?.Any() is not equal to false.
        if (rules?.Any() == false) rules = EnumUtils.GetAllValues<SchemaRules>();
        Result<bool> r = new();
        if (xmlfile == null)
        {
            r.AddError("No UBL Invoice XML file provided");
            return r;
        }

        // The path is recorded on the context before validation, so it is set even when validation
        // fails.
        context.UBLInvoiceXMLFile = xmlfile.FullName;
        var validate = ValidateAgainstSchematronRules(xmlfile, rules, UBLMetadata);
        
        r.Merge(validate);
        
        // A null Object counts as having no invalid entries, so in that case the outcome rests on
        // Finished alone.
        r.Object = validate.Finished && validate.Object?.All(x => x.IsValid) != false;
        context.IsValid = r.Object;

        return r;
    }

    public Result ValidateAgainstMydata(InvoiceSigning invsign)
    {
        Result r = new();
        // When request text is present, it is saved as mydata.xml under the builder's default
        // context name and then parsed as an AadeBookInvoiceType.
        if (invsign.MyDataRequestText is { } txt)
        {
            var file = UBLMetadata.GetFileInWorkingFolder(UBLBuilder.DefaultContext.Name, "mydata.xml");
            File.WriteAllText(file.FullName,txt);
            var doc = XML.Deserialize<AadeBookInvoiceType>(txt);
        }
        
        return r;
    }
}
