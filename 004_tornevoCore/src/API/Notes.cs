/*
 * Manages Note records: finding or creating a note by text and type, validating and saving
 * template notes, deleting by code, and finding the note used by the newest invoice of a voucher
 * type. Edit first normalises the object, then calls ValidateEdit, which writes its errors into
 * the provider's own Result. The object is saved only if that Result is still Finished. The save
 * runs inside a ConnContext transaction; on any exception the static connection context is reset
 * and the database error is merged into the same Result.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;


using alneria.Connectivity;
using alneria.ORM.Model;

using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.Sql;
using tornevo.Core.API.Utils;
using tornevo.Core.PersistentData;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.API.Authentication;

using static tornevo.Core.Log;
using static tornevo.Core.Configuration;
using static tornevo.Core.ORM.Model.Str;
using static tornevo.Core.Sql.ConnContext;

using static System.Convert;

namespace tornevo.Core.API
{
	public class Notes : APIClass
	{
		/// <summary>
		/// Find existing unique Note object per note category or create a new one
		/// </summary>
		/// <param name="text">Note text</param>
		/// <param name="type">Note key category</param>
		/// <returns></returns>
		public static Note UpdateNotes(string text, NotesTypeEnum type)
		{
			// A null text is searched as an empty string. The note is returned whether it was
			// found or newly created and saved here.
			Note n = conn.ORMObject<Note>("invn_notes = @invn_notes and invn_type = @invn_type", new Dict { { "invn_notes", text ?? string.Empty }, { "invn_type", type } });
			if (n == null)
			{
				n = new Note
				{
					invn_created = Now,
					Type = type,
					Text = text
				};
				n.Save();
			}
			return n;
		}

		internal static Result ValidateEdit(Provider<Note> provider)
		{
			Result r = provider.Result;
			Note o = provider.Object;
			// Only template notes may be edited through this path, and a template must have a
			// non-blank name; any other type is rejected before the name is checked.
			if(o.Type != NotesTypeEnum.Template)
			{
				r.AddError(Resource1.Note_TemplateNoteTypeOnly);
				return r;
			}
			else
			if (o.Type == NotesTypeEnum.Template && String.IsNullOrWhiteSpace(o.TemplateName))
			{
				r.AddError(Resource1.Note_EmptyTemplateName);
				return r;
			}
			return r;
		}

		public static Result Edit(Provider<Note> provider)
		{
			// data checks
			Note o = provider.Object;
			o.Text ??= string.Empty;
			// A name of 150 characters is shortened to its first 99; names of 100 characters or
			// fewer are kept as they are.
			if (o.TemplateName != null && o.TemplateName.Length > 100)
			{
				// cut-off template name because it's surely bigger than the max string length
				// in db and the client will never know about it.
				o.TemplateName = o.TemplateName[..99];
			}

			// validate object & return error if exists
			Result r = ValidateEdit(provider);
			if (!r.Finished)
				return r;

			// update in a exception-caught block
			bool IsSaved = false;
			try
			{
				// get current version for logic checks
				long checkversion = ConnBase.CurrentVersion > 0 ? ConnBase.CurrentVersion : conn.AskForCurrentVersion();
				using (ConnContext ctx = new ConnContext(checkversion))
				{
					ctx.BeginTransaction();
					// save object modifications
					int code = provider.Object.Code;
					DataChange change = provider.Object.SaveChanges();
					{
						if (!(code > 0))
						{
							code = change.AffectedCode;
						}
					}

					// commit transaction
					ctx.Commit();
					IsSaved = true;
				}
			}
			catch (Exception ex)
			{
				// Resetting the static context after a failure keeps a broken transaction from
				// affecting later calls on the shared connection.
				ConnContext.ResetStatic();
				r.MergeItems(HandleDBExceptions(ex));
			}

			if (IsSaved)
			{
				r.Success = "OK";
			}

			return r;
		}

		public static Result Delete(int code, long? version = null, bool checkchildren = false)
		{
			Result r = new Result();
			Note o = conn.ORMObject<Note>(code);
			if (o == null)
			{
				r.Items.Add(new ResultItem { Message = Resource1.Common_RecordDoesntExist, Tag = "Code" });
				return r;
			}
			else
			if (!r.Finished)
				return r;
			// The table name comes from the loaded note's metadata, so the generic delete handles
			// the version and child-record checks.
			r.MergeItems(APIClass.Delete(o.DBMetaData.Table, code, version, checkchildren));
			return r;
		}

		/// <summary>
		/// Refuses internal records and requires at least one other visible note with a different
		/// code to remain after the delete.
		/// </summary>
		private static Result ValidateDelete<T>(Provider<T> provider) where T : Customer, new()
		{
			Result r = provider.Result;
			T obj = provider.Object;
			if (obj.Internal)
			{
				r.Check(new ResultItem { Tag = "Internal", Message = Resource1.Common_CannotDeleteAnInternalRecord });
				return r;
			}
			Note p = conn.ORMObject<Note>($"invn_visible = 1 and invn_code <> {obj.Code}", null, null);
			if (p == null)
			{
				r.AddError("Resource1.Common_OneRecordRequired");
				return r;
			}
			return r;
		}

		public static Note GetLatestForVoucherType(int vouchertype)
		{
			VoucherType vt = ObjectLists.GetVoucherType(vouchertype);
			return GetLatestForVoucherType(vt);
		}

		public static Note GetLatestForVoucherType(VoucherType vt)
		{
			Note n = null;
			if (vt != null)
			{
				// Picks the invoice of this voucher type with the highest code that has a note
				// code above zero, and loads its note only when it is not already attached.
				Invoice inv = conn.ORMObject<Invoice>($"\n      invi_type = {vt.Code}\nAND   invn_code > 0", null, new[] { "invi_code desc" });
				if (inv != null)
				{
					if (inv.NotesCode > 0)
					{
						if (inv.NotesFK == null)
							inv.LoadNotes();
						n = inv.NotesFK;
					}
				}
			}
			// Callers receive ObjectLists.EmptyNote instead of null when the type is unknown or no
			// invoice has a note.
			if (n == null)
				return ObjectLists.EmptyNote;
			return n;
		}

		public static List<VoucherType> GetVoucherTypesForTemplateNote(int invn_code)
		{
			// Returns each voucher type whose extra settings point at this note code, skipping
			// entries with a voucher type code of zero or less.
			return
				ObjectLists.VoucherTypeExtras
						   .Where(x => x.NoteCode == invn_code && x.VoucherTypeCode > 0)
						   .Select(x => ObjectLists.GetVoucherType(x.VoucherTypeCode))
						   .ToList();
		}
	}
}
