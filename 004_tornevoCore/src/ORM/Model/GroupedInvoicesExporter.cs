/*
 * Turns a collection of GroupedInvoices rows into one packages XML document for a single afm,
 * month and year. It can check the document against the XSD file under the startup directory, then
 * either saves it to a file or returns the text. The constructor only stores its inputs. CreateXML
 * does the work: it groups rows by ginv_type, emits one section element per supported type, then
 * validates and writes. The outcome (validation event, save flag or XML text) comes back in an
 * ExporterResult.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using tornevo.Core;
using tornevo.Core.API;

namespace tornevo.Core.ORM.Model
{
    public class GroupedInvoicesExporter
    {

        /// <summary>
        /// Built from Configuration.startup_dir when the object is created, but the file is only
        /// opened when CreateXML is asked to validate.
        /// </summary>
        private readonly string xsdfilename = System.IO.Path.Combine(Configuration.startup_dir, "xsd", "gsis_packages_schema.xsd");
        private IEnumerable<GroupedInvoices> list = null;
        private string afm = null;
        private int month = 0, year = 0;

        /// <summary>
        /// The document is built into this field, and its UTF-8 declaration is written along with
        /// the text when no file name is given.
        /// </summary>
        private XDocument xDoc = new XDocument(new XDeclaration("1.0", "UTF-8", "yes"));
        /// <summary>
        /// Culture named by Configuration.culture_name, used only by D to format amounts.
        /// </summary>
        private CultureInfo culture_gr = CultureInfo.GetCultureInfo(Configuration.culture_name);

        public GroupedInvoicesExporter(IEnumerable<GroupedInvoices> list, string afm, int month, int year)
        {
            this.list = list;
            this.afm = afm;
            this.month = month;
            this.year = year;
        }

        /// <summary>
        /// Formats an amount with exactly two decimals in the configured culture, so 12.5m becomes
        /// 12.50 or 12,50 depending on that culture's decimal separator.
        /// </summary>
        private string D(decimal value)
        {
            return value.ToString("0.00", culture_gr);
        }

        /// <summary>
        /// Builds the package element, wraps it in packages and validates it when validate is true.
        /// It then saves to filename or, when filename is null, stores the declaration plus the XML
        /// text in xmlcontent.
        /// </summary>
        public ExporterResult CreateXML(string filename, bool validate = true)
        {
            ExporterResult result = new ExporterResult();

            // assemble all tags of the <packages> tag and add them to root<package>
            XElement xmlroot = new XElement("package", new XAttribute("actor_afm", afm), new XAttribute("month", month), new XAttribute("year", year));

            string roottag, roottaginvoice;
            // group data by ginv_type so we can get different groups for different type (types cannot overlap in a file)
            foreach (var bytype in list.GroupBy(by => by.ginv_type))
            {
                roottag = null;
                roottaginvoice = null;
                // in each loop, change the tag of the type in $roottag
                switch (bytype.Key)
                {
                    case 1:
                        roottaginvoice = "groupedRevenues";
                        roottag = "revenue";
                        break;

                    case 2:
                        roottaginvoice = "groupedCashRegisters";
                        roottag = "cashregister";
                        break;

                    case 6:
                        roottaginvoice = "groupedExpenses";
                        roottag = "expense";
                        break;

                    case 5:
                        roottaginvoice = roottag = "otherExpenses";
                        break;

                    // Any ginv_type other than 1, 2, 5 or 6 is dropped: continue moves to the next
                    // group, so no section is created for it.
                    default:
                        continue;
                }

                // Every section starts with action="replace". For type 5 this element is swapped
                // out inside the row loop below.
                XElement roottagnode = new XElement(roottaginvoice, new XAttribute("action", "replace"));
                // for each row, create a RevenueDetails record that is actually to be added to tag of the current roottag's type 
                foreach( GroupedInvoices row in bytype)
                {

                    if (bytype.Key == 1)
                    {
                        // A type 1 row gets afm, two-decimal amount and tax, the invoice count, a
                        // lowercased note and the period end as yyyy-MM-dd.
                        XElement rdetails = new XElement(roottag);
                        rdetails.Add(new XElement("afm", row.ginv_customer));
                        rdetails.Add(new XElement("amount", D(row.ginv_amount)));
                        rdetails.Add(new XElement("tax", D(row.ginv_tax)));
                        rdetails.Add(new XElement("invoices", row.ginv_invoices));
                        rdetails.Add(new XElement("note", row.ginv_invoicetype_str.ToLower()));
                        rdetails.Add(new XElement("date", row.ginv_periodend.ToString("yyyy-MM-dd")));
                        roottagnode.Add(rdetails);
                    }
                    else if (bytype.Key == 2)
                    {
                        XElement cashregisters = new XElement(roottag);
                        // A null ginv_machine is written as an empty cashreg_id element rather
                        // than being left out.
                        cashregisters.Add(new XElement("cashreg_id", row.ginv_machine ?? ""));
                        cashregisters.Add(new XElement("amount", D(row.ginv_amount)));
                        cashregisters.Add(new XElement("tax", D(row.ginv_tax)));
                        cashregisters.Add(new XElement("date", row.ginv_periodend.ToString("yyyy-MM-dd")));
                        roottagnode.Add(cashregisters);
                    }
                    else if (bytype.Key == 6)
                    {
                        XElement expenses = new XElement(roottag);
                        expenses.Add(new XElement("afm", row.ginv_customer));
                        expenses.Add(new XElement("amount", D(row.ginv_amount)));
                        expenses.Add(new XElement("tax", D(row.ginv_tax)));
                        expenses.Add(new XElement("invoices", row.ginv_invoices));
                        expenses.Add(new XElement("note", row.ginv_invoicetype_str.ToLower()));
                        // The boolean is written as 1 or 0.
                        expenses.Add(new XElement("nonObl", row.ginv_nonobligation ? 1 : 0));
                        expenses.Add(new XElement("date", row.ginv_periodend.ToString("yyyy-MM-dd")));
                        roottagnode.Add(expenses);
                    }
                    else if (bytype.Key == 5)
                    {
                        // For type 5, amount, tax and date go straight into the otherExpenses
                        // element, which is created here without the action attribute.
                        roottagnode = new XElement(roottag);
                        roottagnode.Add(new XElement("amount", D(row.ginv_amount)));
                        roottagnode.Add(new XElement("tax", D(row.ginv_tax)));
                        roottagnode.Add(new XElement("date", row.ginv_periodend.ToString("yyyy-MM-dd")));
                    }

                }

                xmlroot.Add(roottagnode);

            }

            xDoc.Add( new XElement("packages",xmlroot));

            if (validate)
            {
                // The schema is added with an empty target namespace, matching the unqualified
                // element names built above.
                XmlSchemaSet st = new XmlSchemaSet();
                st.Add("", XmlReader.Create(xsdfilename));
                // Each validation event overwrites result.ValidationArgs, so only the last
                // reported warning or error is kept.
                xDoc.Validate(st, delegate (object o, ValidationEventArgs e)
                {
                    result.ValidationArgs = e;
                });
            }


            // Only an error-level last event blocks output. With no event, or with a warning, the
            // document is still saved or returned.
            if (result.ValidationArgs != null && result.ValidationArgs.Severity == XmlSeverityType.Error)
                return result;

 
                if (filename != null)
                {

                    xDoc.Save(filename);
                    result.IsSaved = true;

                }
                else
                {
                    // XDocument.ToString leaves out the declaration, so it is prepended here with
                    // a newline.
                    result.xmlcontent = xDoc.Declaration.ToString() + "\n" + xDoc.ToString();
                }


                return result;

            }


    }

  
}
