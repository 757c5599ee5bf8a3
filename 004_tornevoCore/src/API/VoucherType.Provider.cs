/*
 * Wraps a VoucherType with the names, menu group and companion flags used when the type is set up,
 * and fixes some values on the wrapped object when it is built. The second constructor forwards to
 * the first and passes null for the cancel and credit names. Companion flags it does not receive
 * count as false, unlike the first constructor's defaults of true. For example, companions {true}
 * gives HasCancel true, HasCredit false and HasCancelOfCredit false.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API
{
    internal class VoucherTypeProvider : Provider<VoucherType>
    {
        /// <summary>
        /// VoucherCopies starts at "1". The wrapped object gets IncludesTime false and
        /// ShowSalesPerson true whatever it held before. The flag deleteCancelVoucherTypeIfExists
        /// is what sets HasCancelOfCredit.
        /// </summary>
        internal VoucherTypeProvider(VoucherType ormobject, string name, string namegen, string shortname, string group, string cancelname, string creditname, string nameenglish, bool hasCancelVoucher = true, bool hasCreditVoucher = true, bool deleteCancelVoucherTypeIfExists = false) : base(ormobject)
        {
            bool hascancel = hasCancelVoucher, hascredit = hasCreditVoucher, hascancelofcredit = deleteCancelVoucherTypeIfExists;
            Name = name;
            NameGen = namegen;
            ShortName = shortname;
            NameEnglish = nameenglish;
            CancelName = cancelname;
            CreditName = creditname;
            Group = group;
            VoucherCopies = "1";
            HasCancel = hascancel;
            HasCredit = hascredit;
            HasCancelOfCredit = hascancelofcredit;

            ormobject.IncludesTime = false;
            ormobject.ShowSalesPerson = true;

            // The unit of measure is filled only while it is 0: 1 when the main grid is Items,
            // otherwise 2. A non-zero value is kept.
            if (ormobject.vtyp_unitmeas == 0)
            {
                if (ormobject.MainGrid == VoucherGrids.Items)
                    ormobject.vtyp_unitmeas = 1;
                else
                    ormobject.vtyp_unitmeas = 2;
            }
        }

        /// <summary>
        /// The form the support upgrades (SupportCore2) use: names and menu group; the type gets
        /// cancel and credit companions only when asked (cancel, credit, cancel of credit, in order).
        /// </summary>
        internal VoucherTypeProvider(VoucherType vtyp_org, string name_app, string name_web, string name_short, string treename_app, string treename_web, string description, string name_eng,
            params bool[] companions)
            : this(vtyp_org, name_app, name_web, name_short, treename_app, null, null, name_eng,
                  companions.ElementAtOrDefault(0), companions.ElementAtOrDefault(1), companions.ElementAtOrDefault(2))
        {
        }

        internal string Name { get; set; }
        internal string NameGen { get; set; }
        internal string ShortName { get; set; }
        internal string NameEnglish { get; set; }
        internal string CancelName { get; set; }
        internal string CreditName { get; set; }
        internal string Group { get; set; }
        internal string VoucherCopies { get; set; }
        internal bool HasCancel { get; set; }
        internal bool HasCredit { get; set; }
        internal bool HasCancelOfCredit { get; set; }
        /// <summary>
        /// Set while data is migrated: the type is created as it comes, without copies, menu group
        /// and names.
        /// </summary>
        internal bool Migration { get; set; }
        internal int VoucherTypeGroup { get; set; }
    }
}
