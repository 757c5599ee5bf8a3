/*
 * Binds a lookup editor to the payment-method list of values, with Code as the value field and
 * Caption as the display field. The language, nullability and null text are passed through to the
 * list and binding calls.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;
using DaltaVio.ORM;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraVerticalGrid.Rows;
using tornevo.Core;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;

#endregion  //Using Directives

namespace DaltaVio.DX.Controls
{
    public static class LookUpEditMyDataUtils
    {
        public static void BindPaymentMethdodsLOVCaption(DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase lookupedit,
               CultureNamesEnum language = CultureNamesEnum.En_GR_CODE, bool isnullable = false, string nulltext = null)

        {
            List<CodeCaptionPair> customcodes = new List<CodeCaptionPair>();
            var list = ObjectLists_MyData.GetLOVs(MyDataListTypesEnum.PaymentMethod).Where(p => p.ORMCode != (int)PaymentTypesEnum.Other).OrderBy(x => x.ORMCode).ToList();
            foreach (var item in list.Where(p => !p.IsUserRecord()))
            {
                CodeCaptionPair pair = new CodeCaptionPair();
                pair.Code = item.ORMCode;
                pair.Caption = item.Caption;
                customcodes.Add(pair);
            }
            // CreateListFromLOVs builds the code/caption list for the PaymentMethod list type in
            // the chosen language, receiving PaymentTypesEnum.Other in its array argument.
            var result = LOVValue_UI<LOVValue>.CreateListFromLOVs<LOVValue_MyData, PaymentTypesEnum>(MyDataListTypesEnum.PaymentMethod, new PaymentTypesEnum[] { PaymentTypesEnum.Other }, language);
            // isnullable and nulltext go directly to BindLOV; nulltext defaults to null.
            LOVValue_UI<LOVValue>.BindLOV(lookupedit, result, "Code", "Caption", isnullable, nulltext);
        }
    }
}
