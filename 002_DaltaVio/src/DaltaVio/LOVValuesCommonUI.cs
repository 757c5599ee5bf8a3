/*
 * Provides a reusable edit panel and the wiring that lets users create and edit entries of a
 * myDATA value list through a lookup editor. The static SetupLookupEdit binds a repository lookup
 * to the list named by the list type's attribute and routes its edit-form request to OpenEditForm.
 * OpenEditForm fills an edit panel from the entry, shows it in an input box and writes the title
 * and quantity back into that same entry on OK. ShippingPurposeUI and UnitMeasurementsUI are thin
 * entry points that fix the list type and apply a delivery-note filter.
 */
using DaltaVio.DX.Controls.DXLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using static tornevo.Core.Configuration;
using static DaltaVio.DX.Controls.DXLayout.DXLayoutExt;
using Locations = DevExpress.Utils.Locations;

namespace DaltaVio
{
    /// <summary>
    /// Composite editor used as the input box body: a borderless, transparent control hosting a
    /// LayoutControl with the title and quantity editors side by side.
    /// </summary>
    public  class UserLOVValueEditorBase : BaseEdit , ILOVValuesEdit
    {
        public TextEdit TitleEdit { get; private set; }
        public SpinEdit QuantityEdit { get; private set; }
        /// <summary>
        /// Hides or shows one of the hosted editors through its layout item; layoutControl is only
        /// set by InitializeComponents, so this works once the constructor has run.
        /// </summary>
        public void SetVisibility(BaseEdit baseEdit, bool makeVisible, bool preserve_space_when_hidden = false) => baseEdit.SetVisibility(layoutControl, makeVisible, preserve_space_when_hidden);
        private LayoutControl layoutControl = null;
        public UserLOVValueEditorBase()
        {
            InitializeComponents();
           
            this.BackColor = Color.Transparent;
            this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }
        void InitializeComponents()
        {
            layoutControl = new LayoutControl();
            layoutControl.Dock = DockStyle.Fill;
            this.Controls.Add(layoutControl);

            TitleEdit = new TextEdit();
            // The title is capped at 50 characters; the quantity accepts up to three digits within
            // 1 to 100, so any value read back fits a short.
            TitleEdit.Properties.MaxLength = 50;
            QuantityEdit = new SpinEdit();
            QuantityEdit.Properties.Mask.EditMask = "###";
            QuantityEdit.Properties.MinValue = 1;
            QuantityEdit.Properties.MaxValue = 100;

            LayoutControlGroup rootLayoutGroup = layoutControl.Root;
            rootLayoutGroup.GroupBordersVisible = false;


            LayoutControlGroup mainVerticalLayoutGroup = new LayoutControlGroup();
            mainVerticalLayoutGroup.GroupBordersVisible = false;
            mainVerticalLayoutGroup.LayoutMode = LayoutMode.Regular;
            rootLayoutGroup.AddGroup(mainVerticalLayoutGroup);

            LayoutControlItem a = mainVerticalLayoutGroup.AddItem("Ονομασία:", TitleEdit);
            a.TextLocation = Locations.Left;
            a.SizeConstraintsType = SizeConstraintsType.Custom;
            // A zero height in MaxSize leaves the height unconstrained while capping the title
            // item at 300 pixels wide.
            a.MaxSize = new Size(300, 0);

            // Inserted to the right of the title item, so both editors sit on one row.
            LayoutControlItem b = mainVerticalLayoutGroup.AddItem("Πλήθος τεμαχίων:", QuantityEdit, a, InsertType.Right);
            b.TextLocation = Locations.Left;
            b.SizeConstraintsType = SizeConstraintsType.Custom;
            b.MaxSize = new Size(100, 0);

            // Added to the root after the editor group, with its height capped at 10 pixels, to
            // keep a small gap below the row.
            EmptySpaceItem emptySpaceItem = new EmptySpaceItem();
            rootLayoutGroup.AddItem(emptySpaceItem);
            emptySpaceItem.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem.MaxSize = new Size(0, 10);
        }

        /// <summary>
        /// Empty body: the values are read from TitleEdit and QuantityEdit, not from this control's
        /// own EditValue.
        /// </summary>
        protected override void OnEditValueChanged()
        {
        }

    }
    public static class LOVValuesCommonUI<TUserLOVValues> where TUserLOVValues : UserLOVValuesBase, new()
    {
        /// <summary>
        /// Binds the lookup with Code as the key field. The display text comes from each entry's
        /// culture-aware caption, and deletion is checked against the entry's code. When editable
        /// is true, every saved entry gets its myDATA code recomputed and an Items value of 0
        /// raised to 1 before it is stored.
        /// </summary>
        public static void SetupLookupEdit<TEdit>(RepositoryItemLookUpEdit lookUpEdit, MyDataListTypesEnum listType, bool isNullable, Func<TUserLOVValues, bool> filterDatasource = null, string title = null, bool editable = false) where TEdit : BaseEdit, ILOVValuesEdit, new()
        {
            var info = MyDataListTypeAttribute.GetInfoAttribute(listType);
            global::DaltaVio.ORM.LOVValue_UI<TUserLOVValues>.BindLOV(
                lookUpEdit, info.ListTypeName, null, "Code", null, isnullable: isNullable, editdatasource: editable, newform_title: title,
                displayExpression: (item, cultureName) => item.GetDisplayCaption(cultureName),
                filterDatasource: filterDatasource,
                validate_delete: lov => lov.CheckForDeletion(lov.Code),
                edit_lov: editable ? (lov => { lov.MyDataCode = lov.GetCodeForUserValues(); if (lov.Items == 0) lov.Items = 1; return null; }) : null,
                custom_editform: (otherUnit, typename) =>
                {
                    return OpenEditForm<TEdit>(info, otherUnit);
                });



        }

        /// <summary>
        /// Edits the given entry in place; the returned Result always holds that same instance, and
        /// UserCancelled tells the caller whether to keep it.
        /// </summary>
        public static Result<TUserLOVValues> OpenEditForm<TEdit>(MyDataListTypeAttribute infoAttribute, TUserLOVValues editLOVValue)
            where TEdit : BaseEdit, ILOVValuesEdit, new()
        {

            if (editLOVValue == null)
                throw new ArgumentNullException(nameof(editLOVValue));
            Result<TUserLOVValues> res = new Result<TUserLOVValues>();
            res.Object = editLOVValue;
            TEdit editor = new TEdit();
            // The title box starts from Caption, but the OK path writes the text to Name.
            editor.TitleEdit.EditValue = editLOVValue.Caption ?? "";
            if (infoAttribute.HasQuantityValue)
                editor.QuantityEdit.EditValue = editLOVValue.Items > 0 ? editLOVValue.Items : 1;
            else
                editor.SetVisibility(editor.QuantityEdit, false);

            editor.MinimumSize = new Size(250, 110);
            XtraInputBoxArgs a = new XtraInputBoxArgs();
            a.Caption = "Επεξεργασία Λίστας τιμών";
            a.DefaultButtonIndex = 0;
            a.Editor = editor;
            a.DefaultResponse = DialogResult.OK;



            // The input box returns its response as an object, so it is cast to a nullable
            // DialogResult; any response other than OK counts as a cancel.
            var dres = XtraInputBox.Show(a) as DialogResult?;
            if (dres == DialogResult.OK)
            {
                if (string.IsNullOrWhiteSpace(editor.TitleEdit.EditValue?.ToString()))
                {
                    // A blank or whitespace title shows an error and cancels. Nothing has been
                    // written to the entry yet, so it keeps its previous Name and Items.
                    Out.ShowError("Η ονομασία δεν επιτρέπεται να είναι κενή", "Σφάλμα");
                    res.UserCancelled = true;
                    return res;
                }

                // SpinEdit holds its value as a decimal, e.g. 12m, which becomes Items = 12; the
                // check is skipped when the list type has no quantity.
                if (infoAttribute.HasQuantityValue && editor.QuantityEdit.EditValue is decimal val )
                {
                    editLOVValue.Items = (int)Convert.ToInt16(val);
                }

                editLOVValue.Name = editor.TitleEdit.EditValue?.ToString();

            }
            else
            {
                res.UserCancelled = true;
            }
            return res;

        }
    }


    /// <summary>
    /// Same layout and limits as UserLOVValueEditorBase; only the two item captions differ.
    /// </summary>
    public class ShippingPurposeEdit : BaseEdit, ILOVValuesEdit
    {
        public TextEdit TitleEdit { get; private set; }
        public SpinEdit QuantityEdit { get; private set; }
        public void SetVisibility(BaseEdit baseEdit, bool makeVisible, bool preserve_space_when_hidden = false) => baseEdit.SetVisibility(layoutControl, makeVisible, preserve_space_when_hidden);
        private LayoutControl layoutControl = null;
        public ShippingPurposeEdit()
        {
            InitializeComponents();

            this.BackColor = Color.Transparent;
            this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }
        void InitializeComponents()
        {
            layoutControl = new LayoutControl();
            layoutControl.Dock = DockStyle.Fill;
            this.Controls.Add(layoutControl);

            TitleEdit = new TextEdit();
            TitleEdit.Properties.MaxLength = 50;
            QuantityEdit = new SpinEdit();
            QuantityEdit.Properties.Mask.EditMask = "###";
            QuantityEdit.Properties.MinValue = 1;
            QuantityEdit.Properties.MaxValue = 100;

            LayoutControlGroup rootLayoutGroup = layoutControl.Root;
            rootLayoutGroup.GroupBordersVisible = false;


            LayoutControlGroup mainVerticalLayoutGroup = new LayoutControlGroup();
            mainVerticalLayoutGroup.GroupBordersVisible = false;
            mainVerticalLayoutGroup.LayoutMode = LayoutMode.Regular;
            rootLayoutGroup.AddGroup(mainVerticalLayoutGroup);

            LayoutControlItem a = mainVerticalLayoutGroup.AddItem("Ονομασία :", TitleEdit);
            a.TextLocation = Locations.Left;
            a.SizeConstraintsType = SizeConstraintsType.Custom;
             a.MaxSize = new Size(300, 0);

            LayoutControlItem b = mainVerticalLayoutGroup.AddItem("Πλήθος τεμαχίων (διακίνηση):", QuantityEdit, a, InsertType.Right);
            b.TextLocation = Locations.Left;
            b.SizeConstraintsType = SizeConstraintsType.Custom;
            b.MaxSize = new Size(100, 0);

            EmptySpaceItem emptySpaceItem = new EmptySpaceItem();
            rootLayoutGroup.AddItem(emptySpaceItem);
            emptySpaceItem.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem.MaxSize = new Size(0, 10);
        }

        protected override void OnEditValueChanged()
        {
        }

    }

    public static class ShippingPurposeUI
    {
        /// <summary>
        /// When deliveryNoteOnly is true, the lookup cannot be cleared and lists only entries valid
        /// for delivery notes. Otherwise null is allowed and entries valid for any document are
        /// shown.
        /// </summary>
        public static void SetupLookupEdit(RepositoryItemLookUpEdit lookUpEdit, bool deliveryNoteOnly, string title, bool editable = false)
        {
            const MyDataListTypesEnum listType = MyDataListTypesEnum.ShippingPurpose;
            LOVValuesCommonUI<LOVValueShippingPurpose>.SetupLookupEdit<global::DaltaVio.UserLOVValueEditorBase>(lookUpEdit, listType,isNullable: !deliveryNoteOnly, filterDatasource: item => item.IsValidForSelection(deliveryNoteOnly ? 1 : 0) /* selection kind: 1 = delivery note, 0 = any document */, title: title, editable: editable);

        }
    }

    public static class UnitMeasurementsUI
    {
        /// <summary>
        /// Same wiring as ShippingPurposeUI, applied to the measurement unit list and its value
        /// type.
        /// </summary>
        public static void SetupLookupEdit(RepositoryItemLookUpEdit lookUpEdit, bool deliveryNoteOnly, string title, bool editable = false)
        {
            const MyDataListTypesEnum listType = MyDataListTypesEnum.MeasurementUnit;
            LOVValuesCommonUI<LOVValueUnitMeasurement>.SetupLookupEdit<global::DaltaVio.UserLOVValueEditorBase>(lookUpEdit, listType, isNullable: !deliveryNoteOnly, filterDatasource: item => item.IsValidForSelection(deliveryNoteOnly ? 1 : 0) /* selection kind: 1 = delivery note, 0 = any document */, title: title, editable: editable);

        }
    }

}
