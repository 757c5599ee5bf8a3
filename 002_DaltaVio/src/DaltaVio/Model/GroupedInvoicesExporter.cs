/*
 * Builds one XML submission for a single AFM, month and year from a set of GroupedInvoices.
 * Records are grouped by ginv_type, and each of four known types becomes a package element with
 * its own child layout; any other type is skipped. The document can optionally be checked against
 * the XSD in the startup Data folder. If it passes, it is written to a file, or returned as text
 * when no file name is given. ExporterResult reports which of these happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;

namespace DaltaVio.Model
{
	/// <summary>
	/// Only one of xmlcontent and IsSaved is set after a successful run, depending on whether a
	/// file name was passed.
	/// </summary>
	public class ExporterResult
	{
		protected String _xmlcontent;
		protected bool _issaved;
		protected System.Xml.Schema.ValidationEventArgs _ValidationArgs; //null means valid

		public String xmlcontent
		{
			get { return _xmlcontent; }
			set { _xmlcontent = value; }
		}

		public System.Xml.Schema.ValidationEventArgs ValidationArgs
		{
			get { return _ValidationArgs; }
			set { _ValidationArgs = value; }
		}

		public bool IsSaved
		{
			get { return _issaved; }
			set { _issaved = value; }
		}

	}

	class GroupedInvoicesExporter
	{
		/// <summary>
		/// The schema path is fixed to the Data folder under Program.startup_dir.
		/// </summary>
		private readonly string xsdfilename = Program.startup_dir + "\\Data\\gsis_packages_schema.xsd";

		protected IEnumerable<GroupedInvoices> list = null;
		protected String afm = null;
		protected int month = 0;
		protected int year = 0;

		/// <summary>
		/// The document is created once per exporter; CreateXML adds the root element to it, and
		/// Save writes the declaration set here.
		/// </summary>
		protected XDocument xDoc =
				new XDocument(
					new XDeclaration("1.0", "UTF-8", "yes"), //<?xml version="1.0" encoding="UTF-8" standalone="yes"?>
					new object[0]
				);

		protected System.Globalization.CultureInfo culture_gr = System.Globalization.CultureInfo.GetCultureInfo(Program.culture_name);


		public GroupedInvoicesExporter(IEnumerable<GroupedInvoices> list, String afm, int month, int year)
		{
			this.list = list;
			this.afm = afm;
			this.month = month;
			this.year = year;
		}

		/// <summary>
		/// Amounts are formatted with exactly two decimals in the configured culture and no group
		/// separators: 1234.5 becomes "1234.50", using that culture's decimal separator.
		/// </summary>
		private string D(decimal value) { return value.ToString("0.00", culture_gr); }

		public ExporterResult CreateXML(string filename, bool validate = true)
		{

			ExporterResult result = new ExporterResult();
			XElement packages = new XElement("package",
									new XAttribute("actor_afm", afm),
									new XAttribute("month", month),
									new XAttribute("year", year)
								);

			// GroupBy keeps each type in the order of its first appearance in the list.
			foreach (var group in list.GroupBy(by => by.ginv_type))
			{
				string tag_name = null, tag_pk = null;
				switch (group.Key)
				{
					case (int)ginvTypeEnum.GinvSales:
						tag_pk = "groupedRevenues";
						tag_name = "revenue";
						break;
					case (int)ginvTypeEnum.GinvCashRegister:
						tag_pk = "groupedCashRegisters";
						tag_name = "cashregister";
						break;
					case (int)ginvTypeEnum.GinvBuyingDapani:
						tag_pk = "groupedExpenses";
						tag_name = "expense";
						break;
					case (int)ginvTypeEnum.GinvBuyingLeitourg:
						// This type uses "otherExpenses" both as the package tag and as the
						// element name.
						tag_pk = tag_name = "otherExpenses";
						break;
					default:
						// An unknown type skips the rest of the loop, so no package element is
						// added for it.
						continue;
				} //END switch(group...

				XElement xml_package = new XElement(tag_pk,
											new XAttribute("action", "replace")
										);
				foreach (GroupedInvoices ginvoice in group)
				{
					if (group.Key == (int)ginvTypeEnum.GinvSales)
					{
						XElement xml = new XElement(tag_name);
						xml.Add(new XElement("afm", ginvoice.ginv_customer));
						xml.Add(new XElement("amount", D(ginvoice.ginv_amount)));
						xml.Add(new XElement("tax", D(ginvoice.ginv_tax)));
						xml.Add(new XElement("invoices", ginvoice.ginv_invoices));
						xml.Add(new XElement("note", ginvoice.ginv_invoicetype_str.ToLower()));
						xml.Add(new XElement("date", ginvoice.ginv_periodend.ToString("yyyy-MM-dd")));
						xml_package.Add(xml);
					}
					else if (group.Key == (int)ginvTypeEnum.GinvCashRegister)
					{
						XElement xml = new XElement(tag_name);
						xml.Add(new XElement("cashreg_id", ginvoice.ginv_machine ?? ""));
						xml.Add(new XElement("amount", D(ginvoice.ginv_amount)));
						xml.Add(new XElement("tax", D(ginvoice.ginv_tax)));
						xml.Add(new XElement("date", ginvoice.ginv_periodend.ToString("yyyy-MM-dd")));
						xml_package.Add(xml);
					}
					else if (group.Key == (int)ginvTypeEnum.GinvBuyingDapani)
					{
                        XElement xml = new XElement(tag_name);
                        xml.Add(new XElement("afm", ginvoice.ginv_customer));
                        xml.Add(new XElement("amount", D(ginvoice.ginv_amount)));
                        xml.Add(new XElement("tax", D(ginvoice.ginv_tax)));
                        xml.Add(new XElement("invoices", ginvoice.ginv_invoices));
                        xml.Add(new XElement("note", ginvoice.ginv_invoicetype_str.ToLower()));
                        xml.Add(new XElement("nonObl", (ginvoice.ginv_nonobligation ? 1 : 0)));
						xml.Add(new XElement("date", ginvoice.ginv_periodend.ToString("yyyy-MM-dd")));
                        xml_package.Add(xml);
					}
					else if (group.Key == (int)ginvTypeEnum.GinvBuyingLeitourg)
					{
						// This group puts amount, tax and date directly under its element, with no
						// child element per record. Each record replaces xml_package, so the
						// element added after the loop holds the last record's values and has no
						// action attribute.
						xml_package = new XElement(tag_name);
						xml_package.Add(new XElement("amount", D(ginvoice.ginv_amount)));
						xml_package.Add(new XElement("tax", D(ginvoice.ginv_tax)));
						//nonObl is not a valid child of <otherExpenses>

						xml_package.Add(new XElement("date", ginvoice.ginv_periodend.ToString("yyyy-MM-dd")));
					}
				} //END foreach(GroupedInvoices ...
				packages.Add(xml_package);
			} //END foreach(var group in list.GroupBy(by => by.ginv_type))

			// All the package elements are wrapped in a single "packages" root.
			xDoc.Add(new XElement("packages", packages));

			if (validate)
			{
				XmlSchemaSet schemas = new XmlSchemaSet();
				schemas.Add("", System.Xml.XmlReader.Create(xsdfilename));
				// Because a handler is passed, validation problems go to it and are not thrown.
				// Each event overwrites ValidationArgs, so the result keeps the last one.
				xDoc.Validate(schemas, (o, e) => { result.ValidationArgs = e; }, false);
			}


			// The output is produced when there was no event or the last event was only a warning.
			if (result.ValidationArgs == null || result.ValidationArgs.Severity != System.Xml.Schema.XmlSeverityType.Error)
			{
				if (filename != null)
				{
					xDoc.Save(filename);
					result.IsSaved = true;
				}
				else
				{
					// XDocument.ToString leaves out the declaration, so it is added in front here.
					result.xmlcontent = xDoc.Declaration.ToString() + "\n" + xDoc.ToString();
				}
			}
			// When validation ends in an error, the result has ValidationArgs set, IsSaved false
			// and xmlcontent null.
			return result;
		}

	}
}
