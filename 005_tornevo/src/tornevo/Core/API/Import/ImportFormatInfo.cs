/*
 * Describes the layout and naming of an import workbook: which header rows hold captions and field
 * names, where data starts, a flag for stopping at the first empty row, the culture, a password
 * and the file extension. Filenames are built by joining a base prefix and either a timestamp or
 * the word default with hyphens. GetFriendlyName maps a field name to its caption by matching
 * positions in Fieldnames and Friendlynames, which the caller must fill in.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using tornevo.Core.API.Utils;
using System.ComponentModel.Design;
using System.Data.SqlTypes;

using static tornevo.Core.API.Utils.TextUtils;
using System.Globalization;
using System.IO.Compression;


namespace tornevo.Core.API.Import
{
	/// <summary>
	/// Describes the input model (.xlsx) of all import functions
	/// </summary>
	public class ImportFormatInfo
	{
		public ImportFormatInfo(int idx_captionsrow, int idx_fieldnamesrow, int idx_lastheaderrow,
			string file_basename, string file_extension = "xlsx",
			bool stopatfirstempty = true, bool logchanges_high = false, CultureInfo? culture = null,
			string? password = "123456")
		{
			// A null culture falls back to Configuration.culture, a null password becomes an empty
			// string and a null extension becomes xlsx.
			this.Culture = culture ?? Configuration.culture;
			this.Idx_FieldNamesRow = idx_fieldnamesrow;
			this.Idx_LastHeaderRow = idx_lastheaderrow;
			this.Idx_CaptionsRow = idx_captionsrow;
			// Data always starts on the row after the last header row: with idx_lastheaderrow 3,
			// Idx_FirstDataRow is 4 and Range_HeaderRows is A1:XFD4, spanning every column up to
			// XFD.
			this.Idx_FirstDataRow = this.Idx_LastHeaderRow + 1;
			this.Range_HeaderRows = $"A1:XFD{this.Idx_LastHeaderRow + 1}";
			this.StopAtFirstEmptyRow = stopatfirstempty;
			this.LogChanges_High = logchanges_high;
			this.Password = password ?? "";
			this.BaseFilenamePrefix = file_basename;
			this.FileExtension = file_extension ?? "xlsx";
		}



		public bool LogChanges_High			{ get; set; }
		public bool StopAtFirstEmptyRow 	{ get; set; }
		public CultureInfo Culture			{ get; set; }
		public int Idx_CaptionsRow 			{ get; set; }
		public int Idx_FieldNamesRow 		{ get; set; }
		public int Idx_LastHeaderRow 		{ get; set; }
		public int Idx_FirstDataRow 		{ get; set; }
		public string Range_HeaderRows 		{ get; set; }
		public List<string> Fieldnames 		{ get; set; }
		public string[] Friendlynames 		{ get; set; }
		public string? FieldnameUniqueId	{ get; set; }
		public string Password 				{ get; set; }
		public string BaseFilenamePrefix  { get; private set; }

		
		private string ExtToTitleCase { get => this.FileExtension.ToTitleCase(); }
		/// <summary>
		/// Takes the time from Configuration.Now, so prefix orders and extension xlsx give
		/// orders-yyyyMMdd-HHmm.xlsx, where the timestamp holds its own hyphen.
		/// </summary>
		public string DefaultExportFilename => CompileFilename(this.FileExtension, this.BaseFilenamePrefix, FilenameTimestampPart);
		public string TemplateFilePath => Path.Combine("API", "Import", TemplateFilename);
		public string FileDialogFilter => $"{ExtToTitleCase} files(*.{ExtToTitleCase})|*.{ExtToTitleCase}";
		/// <summary>
		/// With prefix orders this gives orders-default.xlsx, which TemplateFilePath places under
		/// API/Import.
		/// </summary>
		public string TemplateFilename => CompileFilename(this.FileExtension, this.BaseFilenamePrefix, "default");
		private string CompileFilename(string ext, params string[] filenameparts) => string.Join("-", filenameparts) + "." + ext;


		/// <summary>
		/// For example, use this function to translate wf.Name into an appropriate
		/// caption name.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public string GetFriendlyName(string propertyName)
		{
			// Neither list is set by the constructor, so both must be assigned before this call. A
			// name missing from Fieldnames, or one whose index is past the end of Friendlynames,
			// comes back unchanged.
			var ind = this.Fieldnames.ToList().IndexOf(propertyName);
			if (ind >= 0 && this.Friendlynames.Length > ind)
				return this.Friendlynames[ind];
			else return propertyName;
		}




		private string FilenameTimestampPart => Configuration.Now.ToString("yyyyMMdd-HHmm");
		public string FileExtension { get; }

		public static string Range_WholeWorksheet = "$A:$XFD";
	}
}
