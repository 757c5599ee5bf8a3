/*
 * Fills the lcg_customfields group of the designer-built CustomFields_UI layout with editors for
 * one ORM object's custom fields, and lets the user create or edit field definitions from header
 * buttons. Init stores the entity, metadata and object, builds layout items through ORMObject_UI,
 * and binds them between metadata.Do and metadata.PostDo. SetButtonActions wires the New and Edit
 * buttons to EditCustomField. When its dialog reports a change, EditCustomField reloads the cached
 * definitions, clears slots whose definition has errors, and re-runs Init. BindCustomFieldViews
 * copies grid data sources back onto the object, and three subclasses fix T to Item, Individual
 * and Invoice.
 */
using System;
using System.Linq;
using DaltaVio.DX.Modules;
using DaltaVio.ORM;
using DevExpress.XtraLayout;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;

namespace DaltaVio.DX.Controls
{
    public class CustomFields_UI_Item : CustomFields_UI_Gen<Item>
    {
    }

    public class CustomFields_UI_Customer : CustomFields_UI_Gen<Individual>
    {
    }

    public class CustomFields_UI_Invoice : CustomFields_UI_Gen<Invoice>
    {
    }

    public class CustomFields_UI_Gen<T> : CustomFields_UI where T : ORMObject, new()
    {
        private static    Func<object, bool> alwaystrue  = o => true;
        private static    Func<object, bool> alwaysfalse = o => false;
        /// <summary>
        /// Both predicates start as alwaysfalse, which returns false for any object.
        /// SetButtonActions copies the current delegate into each ButtonOptions, so calling a
        /// setter after SetButtonActions does not change buttons already built.
        /// </summary>
        private           Func<object, bool> enableeditaction = alwaysfalse;
        private           Func<object, bool> enablenewaction  = alwaysfalse;

        public CustomFields_UI_Gen()
        {
            Load += CustomFields_UI_Load;
        }

        private void CustomFields_UI_Load(object sender, EventArgs e)
        {
        }

        string Entity { get; set; }
        T OrmObject { get; set; }

        /// <summary>
        /// Starts at 0. Init keeps the previous value when numcolumns is null, so a count passed
        /// once carries over to later Init calls.
        /// </summary>
        int NumColumns { get; set; }

        /// <summary>
        /// sets function that will determine whether top level edit button will be enabled, by default disabled.
        /// </summary>
        /// <param name="func"></param>
        public void SetEnableEditAction(Func<object, bool> func)
        {
            enableeditaction = func;
        }

        /// <summary>
        /// sets function that will determine whether top level new button will be enabled, by default disabled.
        /// </summary>
        /// <param name="func"></param>
        public void SetEnableNewAction(Func<object, bool> func)
        {
            enablenewaction = func;
        }

        private void lc_inner_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
        }

        internal void SetButtonActions(LayoutControlGroup lcgheader)
        {
            // New gets an Office2013 add icon and Edit an SVG spread icon. Each PushAction ignores
            // its argument and calls the matching handler.
            DXEditorButton.SetupCustomHeaderOptions(lcgheader, new[]
                                                                   {
                                                                       new ButtonOptions(
                                                                           tornevo.Core.DataTypes.Utilities.IconType.add,
                                                                           DevExpress.Utils.Design.ImageType.Office2013,
                                                                           null)
                                                                           {
                                                                               Caption = Resource1.CustomFields_New,
                                                                               Enabled = enablenewaction,
                                                                               PushAction = o => { bNew_Click(); }
                                                                           },
                                                                       new ButtonOptions(
                                                                           tornevo.Core.DataTypes.Utilities.IconType.Spread,
                                                                           DevExpress.Utils.Design.ImageType.Svg,
                                                                           null)
                                                                           {
                                                                               Caption =
                                                                                   Resource1.CustomFields_Edit,
                                                                               Enabled = enableeditaction,
                                                                               PushAction = o => { bEdit_Click(); }
                                                                           }
                                                                   });
        }

        public Dict[] GetCustomFieldValues(string entity, int code)
        {
            // A code of zero or less skips the query and returns null. A positive code is passed
            // as a one-element array.
            Dict[] rval = null;
            if (code > 0)
                rval = ORMObject.GetCustomFieldValuesDict(entity, null, new[] {code});
            return rval;
        }

        internal bool BindCustomFieldViews()
        {
            bool rval = false;
            // Only layout items whose control implements ICollectionView are examined.
            var userioview =
                from x in this.lcg_customfields.Items.OfType<LayoutControlItem>().Where(x => x.Control is ICollectionView)
                    .Select(x => x.Control)
                select x;
            foreach (var ui in userioview)
            {
                var tag = ui.Tag as string;
                // The regex \[(.*?)\] matches each bracketed part lazily, and propname keeps the
                // last one. For example, the tag "grid [_custom03]" yields "_custom03".
                if (tag != null && tag.Contains("[_custom"))
                {
                    string pattern = @"\[(.*?)\]";
                    var matches = System.Text.RegularExpressions.Regex.Matches(tag, pattern);
                    string propname = null;
                    foreach (System.Text.RegularExpressions.Match item in matches)
                    {
                        if (item.Groups.Count > 1) { propname = item.Groups[1].Value;}
                    }

                    if (propname != null)
                    {
                        {
                            // Reflection looks up a public property with the bracketed name. If
                            // there is none, the view is skipped with no error.
                            var prop = OrmObject.GetType().GetProperty(propname);
                            if (prop != null)
                            {
                                {
                                    var get = ui as ICollectionView;
                                    // The grid's current DataSource object is assigned as is. rval
                                    // is true once any view has been written.
                                    prop.SetValue(OrmObject, get.GridView.DataSource);
                                    rval = true;
                                }
                            }
                        }
                    }
                }
            }
            return rval;
        }

        public void Init(string entity, MetaData metadata, T ormobject, int? numcolumns = null)
        {
            this.Entity = entity;
            this.Metadata = metadata;
            this.OrmObject = ormobject;

            NumColumns = numcolumns ?? NumColumns;
            // CustomFieldsOnly limits the generated items to the custom fields of ormobject,
            // placed in lcg_customfields.
            var ui = new ORMObject_UI<T>(this.lcg_customfields, ormobject, tornevo.Core.ORM.FieldTypesEnum.CustomFieldsOnly);

            ui.CreateLayoutItems(entity, null, true, null, true, NumColumns, true);

            // Do runs after the items are created and before binding, and PostDo runs after
            // binding. Each re-Init repeats this order.
            metadata.Do(lc_inner);

            ui.BindControls(false);
            metadata.PostDo(lc_inner);
        }

        public void Save()
        {
        }

        private void bNew_Click()
        {
            // -1 marks a new definition, so EditCustomField first checks the entity's maximum
            // count.
            EditCustomField(-1);
        }

        public void EditCustomField(int cufi_code)
        {
            // Only new definitions (code zero or less) are checked against the maximum. A non-null
            // result is shown in a dialog and the edit is abandoned.
            if (cufi_code <= 0)
            {
                var result = tornevo.Core.API.CustomFields.CheckMaxCount(Entity);
                if (result != null)
                {
                    tornevo.Core.Configuration.Out.ShowDialog(result);
                    return;
                }
            }
            var cfd = CustomFieldsDialog.EditCustomField<T, MyXtraForm>(cufi_code, Entity, OrmObject, this.Metadata.ModalForm);
            // The pattern test treats a null or non-bool Changed as no change.
            if (cfd.Changed is bool && ((bool) cfd.Changed))
            {
                // Reset then Load refreshes the shared definition cache before the object's slots
                // are checked against it.
                CommonLists.ResetCustomFields();
                CommonLists.LoadCustomFields();
                // The slots _custom00.. follow the entity's definitions by index: a slot whose
                // definition is gone (deleted) loses its value.
                OrmObject.SetupAllowedCustomFieldsIfEmpty();
                // Names are collected into an array before any value is cleared, so the property
                // scan finishes before the object changes.
                string[] arrayToDelete = typeof(T).GetProperties()
                        .Where(p => p.Name.StartsWith("_custom") && OrmObject.GetCustomFieldByFieldName(p.Name).HasErrors)
                        .Select(p => p.Name).ToArray();
                foreach (var prop in arrayToDelete)
                    OrmObject.SetCustomFieldValue(prop, null);
                // numcolumns is omitted here, so the previous NumColumns is reused while the items
                // are rebuilt for the new definitions.
                this.Init(Entity, Metadata, OrmObject);
            }
        }

        private void bEdit_Click()
        {
            // The edited field is the first control whose string tag contains " focused " with a
            // space on each side. If none matches, nothing happens.
            var item = lcg_customfields
                .Items
                .OfType<LayoutControlItem>()            
                .Where(p => p.Control != null && p.Control.Tag is string && p.Control.Tag.ToString().Contains(" focused "))
                .FirstOrDefault();

            if (item != null)
            {
                // The tag is split on spaces. A token such as "cufi_code:12" gives id 12.
                string[] tokens = item.Control.Tag.ToString().Split(' ');
                string t1 = tokens.Where(t => t.StartsWith("cufi_code")).FirstOrDefault();
                if (t1 != null)
                {

                    // int.Parse throws if the text after the colon is not an integer. Index [1]
                    // throws if the token has no colon.
                    var id = int.Parse(t1.Split(':')[1]);
                    EditCustomField(id);
                }
            }
        }
    }
}
