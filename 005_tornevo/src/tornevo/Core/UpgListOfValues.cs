/*
 * An upgrade step that makes sure a list-of-values entry exists with the requested code, parent
 * and localized captions. Check validates an explicit NewCode and ParentCode. ExecuteMethod reuses
 * a visible entry of the same type and normalized name, or creates one with the given code or the
 * next internal code, saves it and then calls UpdateMessageRecords. That helper keeps up to four
 * Message rows named after the type and value, holding full and short captions in Greek and
 * English. It updates each row if found and otherwise creates it through CreateMessage.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core
{
    public class UpgListOfValues : UpgradeStep<LOVValue>
    {
        public UpgListOfValues(string name, string description, int? newCode   = null,
                               int? parentCode = null,
                               string type     = null, string shortGreek = null, string shortEnglish = null, string nameGreek   = null,
                               string myDataCode = null)
            : base(name, description, newCode, parentCode)
        {
            this.Type         = type;
            this.ShortGreek   = shortGreek;
            this.ShortEnglish = shortEnglish;
            this.NameGreek    = nameGreek;
            MyDataCode        = myDataCode;

            // Order follows the explicit code when one is given and stays null otherwise.
            if (NewCode.HasValue)
                Order = NewCode.Value;
        }

        public string Type { get; set; }
        public string ShortGreek { get; set; }
        public string ShortEnglish { get; set; }
        public string NameGreek { get; set; }
        public string MyDataCode { get; set; }
        /// <summary>
        /// Lookups and new records use this form of Name rather than the raw Name: it is passed
        /// through RemoveWhiteSpace and lowercased with the invariant culture.
        /// </summary>
        public virtual string LOVValueName => Name.RemoveWhiteSpace("").ToLowerInvariant();
        public int? Order { get; set; }

        public override Result<LOVValue> ExecuteMethod(string cs)
        {
            var res = new Result<LOVValue>();
            try
            {
                LOVValue rec    = null;
                // Only visible entries of the same type are matched, and a null Type is compared
                // as an empty string.
                var      exists = conn.ORMObject<LOVValue>("lval_visible = 1 AND lval_typename = @lval_typename AND " + "lval_name = @lval_name",
                                                           new()
                                                           {
                                                               { "@lval_typename", Type ?? string.Empty },
                                                               { "@lval_name", LOVValueName }
                                                           }, null, cs);
                if (exists != null)
                {
                    rec         = exists;
                    rec.Visible = true;
                }
                else
                {
                    // This local hides the NewCode property only inside this branch. It holds the
                    // current value of the ListOfValues internal counter.
                    var NewCode = conn.GetNextInternalCode("ListOfValues", cs)?.Object;
                    if (!NewCode.HasValue)
                    {
                        res.AddError(LOVValueName + " - Could not get next code for ListOfValues");
                        return res;
                    }

                    // An explicit NewCode wins. Otherwise the counter value plus one is used, so a
                    // counter result of 41 gives code 42.
                    rec = new LOVValue {Code = this.NewCode ?? Convert.ToInt32(NewCode.Value + 1), Type = Type, Name = LOVValueName, Visible = true};
                }

                rec.MyDataCode = MyDataCode;

                // ParentCode is stored as its decimal text in ParentKeyCode.
                if (ParentCode != null)
                    rec.ParentKeyCode = ParentCode.Value.ToString();

                // The third Save argument is true only on the path that built a new record.
                res.Merge(rec.Save(false, false, exists == null, cs));
                // Outside the branch above, NewCode is the property again. When it is set, the
                // entry is reloaded by that code after a finished save; when it is not, the saved
                // instance itself becomes the result.
                if (res.Finished)
                    if (NewCode != null)
                        res.Object = conn.ORMObject<LOVValue>(NewCode.Value);
                    else
                        res.Object = rec;

                // Captions are written after the save attempt, whatever its outcome.
                UpdateMessageRecords(cs, res.Object, LOVValueName);
            }
            catch (Exception exc)
            {
                // Any failure, including a null Type reaching UpdateMessageRecords, is recorded on
                // the result rather than thrown.
                res.AddException("Error updating ListOfValues: ", exc, MessageVisibility.Internal);
            }

            return res;
        }

        public override Result<bool> Check(string cs, bool? stopiftrue = null)
        {
            var       dummy = false;
            Result<bool> res   = new();

            // A code that CheckIfCodeExists reports is an error only when no entry of this type
            // already holds it, so a code held by an entry of the same type is accepted.
            if (NewCode.HasValue)
            {
                var newc = CheckIfCodeExists(cs, nameof(NewCode), NewCode, dummy);
                if (newc is not null && newc.HasErrors)
                {
                    var val = conn.ORMObject<LOVValue>($"lval_code = {NewCode} AND lval_typename = @lval_typename",
                                                       new()
                                                       {
                                                           { "@lval_typename", Type ?? string.Empty }
                                                       }, null, cs);
                    if (val == null)
                    {
                        res.Check(newc);
                        return res;
                    }
                }
            }

            // A given ParentCode must pass CheckIfCodeMissing. Both branches return the same
            // result, so the outcome is carried in res.
            if (ParentCode.HasValue)
                if (res.Check(CheckIfCodeMissing(cs, nameof(ParentCode), ParentCode, dummy)).Object)
                    return res;

            return res;
        }

        private void UpdateMessageRecords(string cs, LOVValue record, string lovvalueName)
        {
            // Type must be non-null here. Message names join the lowercased Type and the value
            // name with an underscore, so Type "PayMode" and value "cash" give "paymode_cash";
            // short captions add "#short".
            var rec_name = Type.ToLower() + "_" + lovvalueName;
            // The Greek full caption matches rows with no language or with language 'el'. An
            // existing row gets NameGreek even when it is empty, while a missing row is created
            // only for non-empty text.
            var rec      = conn.ORMObject<Message>("mess_name = @mess_name AND (mess_lang is NULL OR mess_lang = 'el')",
                                                   new()
                                                   {
                                                       { "@mess_name", rec_name }
                                                   }, null, cs, false, true, false);
            if (rec != null)
            {
                rec.Text = NameGreek;
                rec.Save(false, false, false, cs);
            }
            else
            {
                CreateMessage(cs, rec_name, NameGreek, null);
            }

            if (!string.IsNullOrEmpty(ShortGreek))
            {
                var shortgr_rec_name = rec_name + "#short";
                // The Greek short caption matches only rows with no language.
                var shortgr_rec      = conn.ORMObject<Message>("mess_name = @mess_name AND mess_lang IS NULL",
                                                               new()
                                                               {
                                                                   { "@mess_name", shortgr_rec_name }
                                                               }, null, cs, false, true, false);
                if (shortgr_rec != null)
                {
                    shortgr_rec.Text = ShortGreek;
                    shortgr_rec.Save(false, false, false, cs);
                }
                else
                {
                    CreateMessage(cs, shortgr_rec_name, ShortGreek, null);
                }
            }

            // The English full caption shares its message name with the Greek one and is told
            // apart by mess_lang 'en'.
            if (!string.IsNullOrEmpty(Name))
            {
                var enrec = conn.ORMObject<Message>("mess_name = @mess_name AND mess_lang = 'en'",
                                                    new()
                                                    {
                                                        { "@mess_name", rec_name }
                                                    }, null, cs, false, true, false);
                if (enrec != null)
                {
                    enrec.Text = Name;
                    enrec.Save(false, false, false, cs);
                }
                else
                {
                    CreateMessage(cs, rec_name, Name, "en");
                }
            }

            if (!string.IsNullOrEmpty(ShortEnglish))
            {
                var short_rec_name = rec_name + "#short";
                var shortenrec     = conn.ORMObject<Message>("mess_name = @mess_name AND mess_lang = 'en'",
                                                             new()
                                                             {
                                                                 { "@mess_name", short_rec_name }
                                                             }, null, cs, false, true, false);
                if (shortenrec != null)
                {
                    shortenrec.Text = ShortEnglish;
                    shortenrec.Save(false, false, false, cs);
                }
                else
                {
                    CreateMessage(cs, short_rec_name, ShortEnglish, "en");
                }
            }
        }

        /// <summary>
        /// Creates nothing for empty text or when the Messages counter yields no value. Otherwise
        /// the new code is the counter value plus one, and the row is saved as new with an empty
        /// image name.
        /// </summary>
        private void CreateMessage(string cs, string name, string text, string? lang)
        {
            if (string.IsNullOrEmpty(text))
                return;

            var NewCode = conn.GetNextInternalCode("Messages", cs)?.Object;
            if (!NewCode.HasValue)
                return;

            var msg = new Message()
            {
                Code = Convert.ToInt32(NewCode.Value + 1), Name = name, Text = text, mess_lang = lang, mess_imagename = "", mess_unassigned = false
            };
            msg.Save(false, false, true, cs);
        }
    }
}
