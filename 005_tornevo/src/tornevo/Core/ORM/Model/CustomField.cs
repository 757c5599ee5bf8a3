/*
 * Models custom field definitions and the values stored against them. CustomField maps the
 * CustomFields table, packs its option flags into the single integer Options, and offers static
 * filters that decide whether a field applies, judged by the configured specialty code, the
 * requested voucher type and whether that voucher type is enabled. CustomFieldValues maps the
 * CustomFieldValues table. It finds its definition lazily by matching cufi_code and caches the
 * match after the first successful lookup.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.PersistentData;
using tornevo.Core.Registration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using alneria;
using alneria.ORM.Model;



namespace tornevo.Core.ORM.Model
{ 
    [ClassAttributes(TableName = "CustomFields")]
    public class CustomField : ORMObject
    {
        #region ctors
        public CustomField() : base()
        {
            Code = -1;
        }
        public Dict ToDict() => row_dict;
        public CustomField(DataRow row) : base(row)
        {

        }
        public CustomField(Dict row) : base(row)
        {

        }
        #endregion
        #region Properties
        [ModelAttributesAPIYes(Field = "cufi_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "cufi_visible", ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get; set; }

        [ModelAttributesAPIYes(Field = "cufi_entity")]
        public string cufi_entity { get; set; }
        [ModelAttributesAPI(Field = "cufi_type", ApiDefaultValue = API.CustomFieldsTypesEnum.Text)]
        public API.CustomFieldsTypesEnum cufi_type { get; set; }
        [ModelAttributesAPIYes(Field = "cufi_name")]
        public string cufi_name { get; set; }

        [ModelAttributes(Field = "cufi_order")]
        public int? cufi_order { get; set; }
        /// <summary>
        /// An unset cufi_order counts as 100. A negative order hides the field through
        /// ShouldBeVisible even when Visible is true; for example, cufi_order -1 gives Order -1 and
        /// ShouldBeVisible false.
        /// </summary>
        public int Order { get => cufi_order ?? 100; }
        public bool ShouldBeVisible => Visible && Order >= 0;

        [ModelAttributes(Field = "cufi_required")]
        public bool cufi_required { get; set; }
        /// <summary>
        /// Only the field whose Code is 16 reports as non-editable.
        /// </summary>
        public bool NonEditable { get => Code == 16; }
        [ModelAttributesAPI(Field = "cufi_list")]
        public API.CustomFieldsListTypesEnum cufi_list { get; set; }
        
        [ModelAttributesAPI(Field = "cufi_options")]
        public int Options { get; set; }
       
        /// <summary>
        /// Combines the flags with OR, starting from 0, so an empty array gives 0 and a repeated
        /// flag changes nothing.
        /// </summary>
        public int ConvertOptionsToInt(CustomFieldOptionsEnum[] flags)
        {
            CustomFieldOptionsEnum raw = (CustomFieldOptionsEnum)0;
            foreach (var flag in flags)
            {
                raw = raw | flag;
            }
            return (int)raw;
        }
        /// <summary>
        /// Tests each defined enum member against Options. Bits set in Options that match no member
        /// are dropped, and a member whose value is 0 never matches because the AND result is 0.
        /// For example, Options 5 yields the members valued 1 and 4, if both exist.
        /// </summary>
        public CustomFieldOptionsEnum[] ConvertOptions()
        {
            var flags = (CustomFieldOptionsEnum)Options;
            var selectedFlags = new List<CustomFieldOptionsEnum>();
            foreach (CustomFieldOptionsEnum flag in Enum.GetValues(typeof(CustomFieldOptionsEnum)))
            {
                if ((flags & flag) != 0) selectedFlags.Add(flag);
            }
            return selectedFlags.ToArray();
        }
        [ModelAttributesAPI(Field = "cufi_vouchertype")]
        public int? cufi_vouchertype { get; set; } // NULL for all voucher types
        [ModelAttributesAPI(Field = "spec_code")]
        public int? spec_code { get; set; } // NULL for all Speciality Codes
        /// <summary>
        /// Money fields count as numeric alongside Numeric fields.
        /// </summary>
        public bool IsNumeric => cufi_type == API.CustomFieldsTypesEnum.Numeric || cufi_type == API.CustomFieldsTypesEnum.Money;
        #endregion
        #region ishided
        /// <summary>
        /// A null on either side passes: a field with no voucher type applies to all, and a null
        /// voucherType argument skips the check. With voucherType 3 and cufi_vouchertype 2 the
        /// result is false.
        /// </summary>
        public static bool IsValidForVoucherType(CustomField cf, int? voucherType = null)
        {
            return voucherType != null && cf.cufi_vouchertype != null ? voucherType == cf.cufi_vouchertype.Value : true;
        }
        public static bool IsValid(CustomField cf, bool keeponly_if_active_vouchertype, int? voucherType = null)
        {
            return IsActiveByUser(cf, keeponly_if_active_vouchertype) && IsValidForVoucherType(cf, voucherType);
        }
        public static bool IsActiveByUser(CustomField cf, bool keeponly_if_active_vouchertype)
        {
            // A field tied to a specialty code is rejected unless Configuration holds the same
            // code; an unset configured code rejects every such field.
            if (cf.spec_code != null && (Configuration.spec_code == null || Configuration.spec_code.Value != cf.spec_code.Value))
                return false;
            // When asked, a field bound to a voucher type is kept only if that type is Enabled and
            // its UserFavourite is above -1.
            if (keeponly_if_active_vouchertype && cf.cufi_vouchertype != null)
            {
                var vtype = CommonLists.VoucherTypes.FirstOrDefault(x => x.Code == cf.cufi_vouchertype.Value);
                if (!(vtype.Enabled && vtype.UserFavourite > -1))
                    return false;
            }
            return true;
        }
        #endregion
    }

    [ClassAttributes(TableName = "CustomFieldValues")]
    public class CustomFieldValues : ORMObjectSave
    {
        #region ctors
        public CustomFieldValues() : base()
        {
            Code = -1;
        }
        public Dict ToDict() => row_dict;
        /// <summary>
        /// Cache for GetCustomFieldFK; a failed lookup leaves it null, so the search runs again on
        /// the next call.
        /// </summary>
        private CustomField customFieldFK = null;
        /// <summary>
        /// The list argument matters only until a match is cached. After that the cached definition
        /// is returned whatever list is passed.
        /// </summary>
        public CustomField GetCustomFieldFK(List<CustomField> list = null)
        {
            if (customFieldFK == null)
            {
                // With no list given, searches the definitions of every group in
                // CommonLists.CustomFields, flattened into one list.
                if (list == null) list = CommonLists.CustomFields.SelectMany(x => x.Value).ToList();
                customFieldFK = list.FirstOrDefault(x => x.Code == this.cufi_code);
            }
            return customFieldFK;
        }

        public CustomFieldValues(DataRow row) : base(row)
        {

        }
        public CustomFieldValues(Dict row) : base(row)
        {

        }
        #endregion

        #region Properties
        [ModelAttributes(Field = "cufv_code")]
        public override int Code { get; set; }
        [ModelAttributes(Field = "cufv_code_entity")]
        public int cufv_code_entity { get; protected set; }
        [ModelAttributes(Field = "cufv_value", Order = 10)]
        public string cufv_value { get; set; }
        [ModelAttributes(Field = "cufi_code")]
        public int cufi_code { get; protected set; }
        [ModelAttributes(Field = "cufv_visible", ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get; set; }
        [ModelAttributes(Field = "cufv_datetime", Order = 20)]
        public DateTime? cufv_datetime { get; set; }
        [ModelAttributes(Field = "cufv_link_1", Order = 30)]
        public string cufv_link_1 { get; set; }

        /// <summary>
        /// A separate settable reference; GetCustomFieldFK neither reads nor fills it.
        /// </summary>
        public CustomField CustomFieldFk { get; set; }
        #endregion
    }
}
