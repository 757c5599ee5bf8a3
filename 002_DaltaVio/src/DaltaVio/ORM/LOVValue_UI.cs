using DaltaVio.DX.Controls;
using DaltaVio.Output;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using alneria.Connectivity;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

namespace DaltaVio.ORM
{
    public class LOVValue_UI : LOVValue_UI<LOVValue>
    {
    }

    /// <summary>
    /// LOV is a single value that is coming out of the database. If this has to be presented in an UI,
    /// the code need to be hooked and this class allows exactly for that.
    /// </summary>
    public class LOVValue_UI<T> : ORMObject_UI<T> where T : LOVValue, new()
    {
        /// <summary>
        /// If the DisplayMember needs translation call BindLOVCaption instead, but the BindLOV below
        /// always performs translation according to current culture.
        /// Internally it uses the other binding methods, because it has to create lists with translated
        /// Captions in order for the internal display order to be correct.
        /// </summary>
        public static void BindLOV(RepositoryItemLookUpEditBase lookupedit, System.Collections.IEnumerable list, string valuemember, string displaymember, bool isnullable, string nulltext)
        {
            lookupedit.DataSource = list;
            lookupedit.DisplayMember = displaymember ?? nameof(LOVValue.Name);
            lookupedit.ValueMember = valuemember ?? nameof(LOVValue.Code);
            DaltaVio.DX.Controls.DXLookup.PostImmediately_PopupEditor(lookupedit);
            if (isnullable)
            {
                DaltaVio.DX.Controls.DXLookup.MakeNullableWithButton(lookupedit, nulltext);
            }
        }

        /// <summary>
        /// Use the global LOV in memory instead of querying database anytime.
        /// </summary>
        /// <param name="lookupedit"></param>
        /// <param name="typename"></param>
        /// <param name="language">if null, it is being set by the current culture</param>
        /// <param name="valuemember"></param>
        /// <param name="defaultdisplaymember">This is the Name part of the code/name pair. If you wish to provide a default, put here a valid string. Otherwise leave null to auto load first one. If you enter wrong sets another one too.</param>
        /// <returns></returns>
        public static List<T> BindLOV(RepositoryItemLookUpEditBase lookupedit,
            string typename,
            string language = null,
            string valuemember = nameof(LOVValue.Code),
            string defaultdisplaymember = null,
            bool isnullable = false,
            bool editdatasource = false,
            string newform_title = null,
            Func<T, CultureNamesEnum, string> displayExpression = null,
            Func<T, bool> filterDatasource = null,
            Func<T, ResultItem> validate_delete = null,
            Func<T, ResultItem> edit_lov = null,
            Func<T, string, Result<T>> custom_editform = null,
            string nulltext = null
        )
        {
            // Records come from the in-memory list cache unless reloaded, already filtered and
            // ordered by MyDataCodeInt with unnumbered ones last.
            List<T> r = GetDBRecords(typename, filterDatasource);
            var d = BindLOV(lookupedit, r, language: language, valuemember, isnullable, nulltext: nulltext, displayExpression: displayExpression);

            // default gets a bit more complicated
            int dv = 0;
            if (defaultdisplaymember != null)
            {
                // Matching is against the translated Name of the bound copy, so
                // defaultdisplaymember must be given in the current language; no match leaves dv
                // at 0.
                var z = d.FirstOrDefault(p => p.Name == defaultdisplaymember);
                if (z != null) dv = z.Code;
            }


            // And now we provide the inline add and delete buttons if requested
            if (editdatasource)
            {
                var deletekind = ButtonPredefines.Delete;
                var addkind = ButtonPredefines.Plus;
                var btns = new[] {
                        (addkind, "Νέα εγγραφή"),
                        (deletekind, "Διαγραφή εγγραφής")
                    }
                    .Select(x => new ButtonOptions()
                    {
                        ButtonPredefines = x.Item1,
                        Tooltip = x.Item2
                    }).ToArray();
                var all_buttons = DaltaVio.DX.Controls.DXEditorButton.AddEditorButtons(lookupedit, btns, append: true); // after the drop-down button
                var deleteBtn = all_buttons.First(x => x.Kind == deletekind);
                // Both lookups search for the delete kind, so addBtn refers to the same button as
                // deleteBtn.
                var addBtn = all_buttons.First(x => x.Kind == deletekind);

                lookupedit.EditValueChanged += (sender, e) =>
                {
                    int currentcode = -1;
                    // Only integer edit values update visibility; null or non-int values leave the
                    // buttons as they were.
                    if ((sender as LookUpEdit).EditValue is object value && value is int code)
                    {
                        currentcode = code;
                        UpdateEditButtonsVisibility(currentcode, deleteBtn, addBtn);
                    }
                };
                lookupedit.ButtonClick += async (sender, e) =>
                {
                    bool needtoreload = false;
                    int? currentcode = null;
                    if (e.Button.Kind == deletekind)
                    {
                        // Codes below the internal maximum are built-in values and are never
                        // deleted; only user-defined codes pass this check.
                        if ((sender as LookUpEdit).EditValue is object value && value is int code && code >= ConnBase.GetMaxInternalCode("ListOfValues"))
                        {
                            var codetodelete = code;
                            var itemtodelete = d.FirstOrDefault(p => p.Code == code);
                            if (itemtodelete == null) return;
                            // Validation can occur here to avoid delete if this record is not allowed to be deleted.
                            if (validate_delete != null)
                            {
                                var allowed = validate_delete(itemtodelete);
                                // Any non-null result from validate_delete blocks deletion,
                                // whatever its content.
                                if (allowed != null)
                                {
                                    Configuration.Out.ShowError(tornevo.Core.API.Resource1.Common_This_record_cannot_be_deleted_because_is_already_in_use, OutChoices.OK, null, false);
                                    return;
                                }
                            }
                            if (Configuration.Out.ShowQuestion("Είστε σίγουροι ότι θέλετε να διαγράψετε την εγγραφή '" + itemtodelete.Caption + "';", OutChoices.YesNo) !=
                                OutResult.Yes)
                            {
                                return;
                            }
                            var res_delete = Configuration.conn.DeleteLocalRecord("ListOfValues", "lval_code", codetodelete);
                            // The editor is moved to the default value before the outcome is
                            // checked, so it changes even if the delete fails.
                            if (dv > 0)
                                (sender as LookUpEdit).EditValue = dv;
                            if (res_delete.Finished)
                            {
                                Configuration.Out.ShowInfo("Η εγγραφή '" + itemtodelete.Caption + "' διαγράφηκε επιτυχώς");
                                currentcode = null;
                                d.Remove(itemtodelete);
                                needtoreload = true;
                            }
                        }
                    }
                    else if (e.Button.Kind == ButtonPredefines.Plus)
                    {
                        // Access-key ampersands and anything from the first '<' on are stripped,
                        // so a caption with markup becomes a plain title; the captured variable
                        // stays changed for later clicks.
                        newform_title = newform_title?.Replace("&", string.Empty).Split('<')[0].Trim();
                        string newname = null;
                        T editedlov = new T()
                        {
                            Code = -1,
                            Type = typename,
                            Visible = true
                        };
                        if (custom_editform != null)
                        {
                            var result = custom_editform(editedlov, typename);
                            if (!result.Finished || result.UserCancelled) return;
                            editedlov = result.Object;
                            newname = editedlov.Name;
                        }
                        else
                        {
                            var newvalue_inputbox = await Configuration.Out.ShowInputBox(Resource1.Enter_New_Value,
                                      newform_title ?? "", (sender as LookUpEdit).Text);
                            newname = newvalue_inputbox;
                            // Names are limited to 50 characters; a cancelled input box returning
                            // null would throw here.
                            editedlov.Name = tornevo.Core.API.Utils.TextUtils.Truncate(newname, 50);
                        }
                        if (!string.IsNullOrWhiteSpace(newname))
                        {
                            newname = tornevo.Core.API.Utils.TextUtils.Truncate(newname, 50);
                            // A visible user record with the same trimmed name is reused by taking
                            // its code, so saving updates it instead of adding a duplicate.
                            var existing = d.FirstOrDefault(p => p.IsUserRecord() && p.Visible && p.Name.Trim() == newname.Trim());
                            if (existing != null)
                            {
                                editedlov.Code = existing.Code;
                            }
                        }
                        if (editedlov != null)
                        {
                            if (edit_lov != null)
                            {
                                var result = edit_lov(editedlov);
                                if (result != null)
                                {
                                    Configuration.Out.ShowError(result.Message, OutChoices.OK, null, true);
                                    return;
                                }
                            }
                            // The saved object is appended to the bound list even when an existing
                            // code was reused, so the list can hold two entries for one code until
                            // reload.
                            var res_edit = editedlov.Save(false, false);
                            if (res_edit.Finished)
                            {
                                d.Add(editedlov);
                                Configuration.Out.ShowInfo("Η εγγραφή '" + editedlov.Caption + "' αποθηκεύτηκε επιτυχώς");
                                currentcode = editedlov.Code;
                                needtoreload = true;
                            }
                        }
                    }
                    else return;
                    if (needtoreload)
                    {
                        // After a delete the selection falls back to the first remaining item; an
                        // empty list makes FirstOrDefault return null and this throws.
                        if (currentcode==null)
                            currentcode = d.FirstOrDefault().Code;
                        (sender as LookUpEdit).EditValue = currentcode;
                        // Reloading the cache with reload true refreshes the stored records, and
                        // the global LOV lists must be reset only after that so they rebuild from
                        // fresh data.
                        GetDBRecords(typename, filterDatasource, true);
                        // This is important to call after the above GetDBRecords
                        ObjectLists.ResetListOfValues();
                        ObjectLists_MyData.ResetLOVs_MyData();
                    }
                };
            }
            // by default it will return a list with the first LOVValue of the type
            return d;
        }

        /* We set properties of this control depending on whether user is authorized or not to edit/delete lovs.
         * The rule for determining this is:
         * if value less than "abstractortotal" system defaults, then it is built-in lov and cannot be edited/deleted
         * if greater, then it is a user-defined Lov and can be edited/deleted.
         */

        private static void UpdateEditButtonsVisibility(int currentcode, EditorButton deleteBtn, EditorButton addBtn)
        {
            // Delete is shown only for positive codes at or above the internal maximum, i.e.
            // user-defined values; the add button is left untouched.
            deleteBtn.Visible = currentcode > 0 && !(currentcode < ConnBase.GetMaxInternalCode("ListOfValues"));
        }

        private static List<T> GetDBRecords(
            string typename,
            Func<T, bool> filterDatasource = null, bool reload = false)
        {
            // Single quotes are doubled so the type name cannot break out of the SQL string
            // literal.
            var data = Configuration.conn.ORMListObject<T>("lval_typename = '" + typename?.Replace("'", "''") + "' ", nocache: reload); // if changed, turn true here
            if (filterDatasource != null) data = data.Where(filterDatasource);
            // Records without a MyDataCodeInt sort as 999, placing them after numbered ones.
            return data.OrderBy(p => p.MyDataCodeInt ?? 999).ToList();
        }



        internal static List<CodeCaptionPair> CreateListFromLOVs<TLOVValueOther, TEnum>(
            MyDataListTypesEnum listtype,
       TEnum[] excludeEnums, CultureNamesEnum language)
       where TLOVValueOther : LOVValue_MyData
       where TEnum : struct, Enum
        {
            var d = new List<CodeCaptionPair>();
            // Enum members are compared by their integer value against ORMCode; a null array
            // excludes nothing.
            var excludeEnumsInt = excludeEnums?.Select(x => Convert.ToInt32(x)).ToArray();
            var dm = ObjectLists_MyData.GetLOVs(listtype)
                .Where(x =>
                  excludeEnumsInt == null
                 || !excludeEnumsInt.Contains(x.ORMCode))
                .OrderBy(x => x.ORMCode)
                .ToList();
            // User-defined records are left out, so only built-in values with their captions
            // appear.
            var da = dm.Where(p => !p.IsUserRecord());
            foreach (var item in da)
            {
                d.Add(new CodeCaptionPair()
                {
                    Code = item.ORMCode,
                    Caption = item.Caption
                    /* MAYBE: This translation needs optimization using a resource file in the application 
                      so that we do not check for user translations each time. grid has a parameter to turn this on/off*/
                });
            }
            return d;
        }


        private static void TranslateLOV(List<T> lovs,
            Func<T, CultureNamesEnum, string> displayExpression, CultureNamesEnum cultureName,
            bool dontTranslateUserRecords = false)
        {
            foreach (var item in lovs)
            {
                // The untranslated name is kept in OriginalName before Name may be overwritten by
                // a translation.
                item.OriginalName = item.Name;
                item.Caption = displayExpression(item, cultureName);
                // With dontTranslateUserRecords set, user records keep their typed name; otherwise
                // a missing translation keeps the current Name.
                if (!dontTranslateUserRecords || !item.IsUserRecord()) item.Name = item.GetCaption(cultureName) ?? item.Name;
            }
        }
        public static List<T> BindLOV(RepositoryItemLookUpEditBase lookupedit,
            List<T> lovs,
            string language = null, string valuemember = nameof(LOVValue.Code),
            bool isnullable = false, string nulltext = null,
            Func<T, CultureNamesEnum, string> displayExpression = null)
        {
            // An unrecognised or null language falls back to the default enum value of the
            // culture.
            var cultureName = ORMObject.GetCultureName(language).GetValueOrDefault();
            if (displayExpression == null) displayExpression = (item, cultureName) => item.GetCaption(cultureName);
            // Translation writes into Name and Caption, so a copy is bound to keep the cached
            // records untranslated.
            var l = lovs.Copy(true);
            TranslateLOV(l, displayExpression, cultureName);
            // Bound through the list overload (as an IEnumerable; the List<T> overload would call itself).
            BindLOV(lookupedit, (System.Collections.IEnumerable)l, valuemember, nameof(LOVValue.Caption), isnullable, nulltext);
            return l;
        }


        #region TEST_AREA

        /// <summary>
        /// Gets datasource that is nicely formatted with Captions of a certain lov type.
        /// The datasource can passed directly to the RepositoryItemLookupEdit
        /// </summary>
        public static void BindLOVCaption(RepositoryItemLookUpEditBase lookupedit, IEnumerable<T> list,
            CultureNamesEnum language = CultureNamesEnum._default,
            bool isnullable = false, string nulltext = null)
        {
            var d = new List<CodeCaptionPair>();
            // User records are dropped, and captions always use the default culture regardless of
            // the language argument.
            var da = list.Where(p => !p.IsUserRecord());
            foreach (var item in da)
            {
                d.Add(new CodeCaptionPair()
                {
                    Code = item.Code,
                    Caption = item.GetCaption(CultureNamesEnum._default)
                    /* MAYBE: This translation needs optimization using a resource file in the application 
                      so that we do not check for user translations each time. grid has a parameter to turn this on/off*/
                });
            }
            BindLOV(lookupedit, d, valuemember: nameof(LOVValue.Code),
                nameof(LOVValue.Caption), isnullable, nulltext);
        }
        #endregion
    }


    public class UIControl_ChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Overload of this class is needed. The ORMObject.PropertyChanged already handles this situation
        /// through the PropertyChanged event, so this overload serves for the situation that performance
        /// is critical and needs no Reflection to find the property's name. It is possible that we call every
        /// time the DataChange.PropertyValueChange.GetPropertyNameFromExpression.... from inside object initializator.
        /// </summary>
        /// <param name="boundproperty"></param>
        public string BoundProperty { get; set; }
        public BaseEdit Edit { get; set; }
        public UIControl_ChangedEventArgs() { }
    }
}
