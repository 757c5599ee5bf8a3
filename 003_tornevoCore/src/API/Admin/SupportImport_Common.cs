/*
 * Converts a spreadsheet import file into a tab-separated text file, and checks a worksheet's
 * header row against the expected field names. LoadXLSFile loads the workbook with the import
 * culture and replaces line breaks inside cells with spaces. It then saves the workbook as text
 * next to the source with a .tsv extension. The new path comes back in the result's Object; a load
 * failure is reported as error 01 and a save failure as error 02.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Import;
using DevExpress.Spreadsheet;
using System;
using System.Linq;
using System.IO;

namespace tornevo.Core.API.Admin
{
    public class SupportImport_Common
    {

		public static Result<string> LoadXLSFile(string filename, ImportFormatInfo info)
		{
			Result<string> res = new Result<string>();

			string tsv_filename = "";

			FileInfo fi = new FileInfo(filename);
			string ext = fi.Extension ?? "";
			// The .tsv path is set only when the extension, without its dot, occurs in
			// info.FileExtension; for example, "book.xlsx" with format "xlsx" gives "book.tsv".
			if (info.FileExtension.ToLower().Contains(ext.ToLower().Trim('.'))) tsv_filename = Path.ChangeExtension(filename, ".tsv");

			Workbook wb = new Workbook();
			wb.Options.Culture = info.Culture;
			wb.Options.Export.Txt.Culture = info.Culture;
			if (wb.LoadDocument(filename))
			{
				Worksheet ws = wb.Worksheets.FirstOrDefault();
				var searchOpts = new SearchOptions
				{
					// SearchOptions properties
					SearchBy = SearchBy.Rows,
					SearchIn = SearchIn.Formulas,
					MatchEntireCellContents = false,
				};

				// Both the application's newline text and a bare "\n" are replaced, so that a
				// multi-line cell cannot split one record across several text rows.
				string[] searches = { CommonAPI.NEWLINE, "\n" };
				foreach (string search in searches)
				{
					var foundCells = ws.Search(search, searchOpts);
					foreach (Cell cell in foundCells)
					{
						var value = cell.Value.TextValue;
						cell.Value = value.Replace(search, " ");
					}
				}

				try
				{
					using (FileStream fileStream = new FileStream(tsv_filename, FileMode.Create, FileAccess.ReadWrite))
					{
						// save tsv
						wb.SaveDocument(fileStream, DocumentFormat.Text);
					}

					res.Object = tsv_filename;
				}
				catch (Exception)
				{
					res.AddError("Cannot load excel file: " + filename + ". (Error: 02)");
					return res;
				}
			}
			else
			{
				res.AddError("Cannot load excel file: " + filename + ". (Error: 01)");
			}

			return res;
		}

		public static Result CheckExpectedHeader(ImportFormatInfo info, Worksheet sheet)
		{
			Result res = new Result();

			int headerRowIdx = info.Idx_FieldNamesRow;
			Cell[] cells = sheet.Rows[headerRowIdx].ExistingCells.ToArray();

			var fieldnames = cells.Select(x => x.DisplayText).ToArray();

			// Every expected name must appear somewhere in the field-name row; column order and
			// extra columns are ignored.
			bool ok = info.Fieldnames.All(x => fieldnames.Contains(x));

			if (!ok) res.AddError(Resource1.Import_WrongFileFormat);


			return res;
		}

	}


}
