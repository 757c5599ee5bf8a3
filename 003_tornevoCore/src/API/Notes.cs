/*
 * Stores and finds Note records used on invoices and as templates. UpdateNotes reuses a note with
 * the same text and type, or creates and saves one, so identical texts share a row. Edit
 * normalises a note and runs it through ValidateEdit, which accepts only named template notes. It
 * then saves inside a transaction tied to the current version. GetLatestForVoucherType returns the
 * notes of the newest invoice of a voucher type, falling back to EmptyNote, and
 * GetVoucherTypesForTemplateNote lists the voucher types linked to a template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using bclass = tornevo.Core.API.APIClass;
using alneria.Connectivity;
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
namespace tornevo.Core.API
{
	internal class Notes : bclass
	{
		internal static Note UpdateNotes(string text, NotesTypeEnum type)
		{
			// A null text is looked up as an empty string, but a newly created note stores text
			// exactly as passed.
			Note note = Configuration.conn.ORMObject<Note>("invn_notes = @invn_notes and invn_type = @invn_type", new Dict
				{
					   {
						   "invn_notes",
						   text ?? string.Empty
					   },
					   {
						   "invn_type",
						   type
					   }
				   }, null, null, false, true, true, -1);
			bool flag = note == null;
            if (flag)
            {
                note = new Note
                {
                    invn_created = new DateTime?(Configuration.Now),
                    Type = type,
                    Text=text
                };
                // The new note is saved at once, so the returned object already has a stored
                // record.
                note.Save(false, false, false, null);
            }
            
            return note;
        }

		/// <summary>
		/// Errors are added to provider.Result, so they land on the provider's own result object,
		/// which is also returned. A non-template type fails before the name is checked.
		/// </summary>
		internal static Result ValidateEdit(Provider<Note> provider)
		{
			Result result = provider.Result;
			Note obj = provider.Object;
			bool flag = obj.Type != NotesTypeEnum.Template;
			Result result2;
			if (flag)
			{
				result.AddError(Resource1.Note_TemplateNoteTypeOnly, null, null, null, null, null);
				result2 = result;
			}
			else
			{
				bool flag2 = obj.Type == NotesTypeEnum.Template && string.IsNullOrWhiteSpace(obj.TemplateName);
				if (flag2)
				{
					result.AddError(Resource1.Note_EmptyTemplateName, null, null, null, null, null);
					result2 = result;
				}
				else
				{
					result2 = result;
				}
			}
			return result2;
		}

		internal static Result Edit(Provider<Note> provider)
		{
			Note obj = provider.Object;
			bool flag = obj.Text == null;
			if (flag)
			{
				obj.Text = string.Empty;
			}
			// Template names longer than 100 characters are cut to their first 99; for example, a
			// 150-character name becomes 99 characters.
			bool flag2 = obj.TemplateName != null && obj.TemplateName.Length > 100;
            if (flag2)
            {
                obj.TemplateName = obj.TemplateName.Substring(0, 99);
            }
            Result result = Notes.ValidateEdit(provider);
			bool flag3 = !result.Finished;
			Result result2;
			if (flag3)
			{
				result2 = result;
			}
			else
			{
				bool flag4 = false;
                try
                {
                    // The process-wide ConnBase.CurrentVersion is used when positive; otherwise
                    // the connection is asked for it.
                    long num = (ConnBase.CurrentVersion > 0L) ? ConnBase.CurrentVersion : Configuration.conn.AskForCurrentVersion();
                    using (ConnContext connContext = new ConnContext(num, null))
                    {
                        connContext.BeginTransaction();
                        provider.Object.SaveChanges(false, false, null);
                        connContext.Commit();
                        // flag4 is set only after Commit, so Success is reported only for a
                        // committed save.
                        flag4 = true;
                    }
                }
                catch (Exception ex)
                {
                    // The static connection context is reset and the exception is turned into
                    // result items; Success stays unset.
                    ConnContext.ResetStatic();
                    result.MergeItems(bclass.HandleDBExceptions(ex, true));
                }
                bool flag6 = flag4;
				if (flag6)
				{
					result.Success = "OK";
				}
				result2 = result;
			}
			return result2;
		}

        /// <summary>
        /// A missing record gives an error tagged "Code". Otherwise the base Delete runs with the
        /// note's table, version and checkchildren, and its items are merged.
        /// </summary>
        public static Result Delete(int code, long? version = null, bool checkchildren = false)
        {
            Result result = new Result();
            Note note = Configuration.conn.ORMObject<Note>(code, null);
            bool flag = note == null;
            if (flag)
            {
                result.Items.Add(new ResultItem(null, null, null, null)
                {
                    Message = Resource1.Common_RecordDoesntExist,
                    Tag = "Code"
                });
            }
            else if (result.Finished)
            {
                result.MergeItems(bclass.Delete(note.DBMetaData.Table, code, version, checkchildren));
            }
            return result;
        }

        /// <summary>
        /// Internal records are rejected; otherwise another visible note with a different code must
        /// exist, or an error is added.
        /// </summary>
        private static Result ValidateDelete<T>(Provider<T> provider) where T : Customer, new()
		{
			Result result = provider.Result;
			T obj = provider.Object;
			bool @internal = obj.Internal;
			Result result2;
			if (@internal)
			{
				result.Check(new ResultItem(null, null, null, null)
				{
					Tag = "Internal",
					Message = Resource1.Common_CannotDeleteAnInternalRecord
				});
				result2 = result;
			}
			else
			{
				Note note = Configuration.conn.ORMObject<Note>("invn_visible = 1 and invn_code <> " + obj.Code, null, null, null, false, true, true, -1);
				bool flag = note == null;
				if (flag)
				{
					result.AddError("Resource1.Common_OneRecordRequired", null, null, null, null, null);
					result2 = result;
				}
				else
				{
					result2 = result;
				}
			}
			return result2;
		}

		/// <summary>
		/// Resolves the voucher type by number and uses the VoucherType overload.
		/// </summary>
		public static Note GetLatestForVoucherType(int vouchertype)
		{
			return Notes.GetLatestForVoucherType(PersistentData.ObjectLists.GetVoucherType(vouchertype));
		}

		public static Note GetLatestForVoucherType(VoucherType vt)
		{
			Note note = null;
			bool flag = vt != null;
			if (flag)
			{
				// Picks the newest invoice of this voucher type (highest invi_code) that has a
				// positive notes code; its notes are loaded only if not already loaded.
				Invoice invoice = Configuration.conn.ORMObject<Invoice>(string.Format("\r\n      invi_type = {0}\r\nAND   invn_code > 0", vt.Code), null, new string[]
				{
					"invi_code desc"
				}, null, false, true, true, -1);
				bool flag2 = invoice != null;
				if (flag2)
				{
					bool flag3 = invoice.NotesCode > 0;
					if (flag3)
					{
						bool flag4 = invoice.NotesFK == null;
						if (flag4)
						{
							invoice.LoadNotes();
						}
						note = invoice.NotesFK;
					}
				}
			}
			Note result;
			// When the voucher type, invoice or note is missing,
			// PersistentData.ObjectLists.EmptyNote is returned instead.
			if (note == null)
			{
				result = PersistentData.ObjectLists.EmptyNote;
			}
			else
			{
				result = note;
			}
			return result;
		}

		/// <summary>
		/// Keeps the voucher type extras whose NoteCode matches and whose voucher type code is
		/// positive, then resolves each one through GetVoucherType.
		/// </summary>
		internal static List<VoucherType> GetVoucherTypesForTemplateNote(int invn_code)
		{
			return PersistentData.ObjectLists.VoucherTypeExtras.Where((VoucherTypeExtra x) => x.NoteCode == invn_code && x.VoucherTypeCode > 0).Select((VoucherTypeExtra x) => PersistentData.ObjectLists.GetVoucherType(x.VoucherTypeCode)).ToList<VoucherType>();
		}
	}
}
