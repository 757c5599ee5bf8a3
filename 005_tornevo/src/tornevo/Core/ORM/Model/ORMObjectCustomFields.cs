/*
 * Provides a base for ORM objects that carry fifty generic custom-field slots, _custom00 through
 * _custom49. Each slot is an untyped object property tagged with ModelAttributes: its Field is the
 * slot's two-digit suffix, ApiProvider is Optional and IsCustomField is true. The constructors
 * only pass the row, the custom-field data and the keepinternalcopy flag on to ORMObject, so how
 * the slots get filled from that data is decided there. CopyAllCustomFields moves every slot value
 * from another instance onto this one. Each slot appears in three places (the property name, its
 * Field string and a line in CopyAllCustomFields), so adding or removing a slot means changing all
 * three.
 */
using tornevo.Core.ORM.Model.Attributes;
using System.Data;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Abstract, so it is used only through derived types such as ORMObjectCustomFieldsSave. The
    /// slots are inherited public members, which matters wherever callers tell properties apart by
    /// where they are defined, as ORMObjectUtils.GetPropertiesWithAttributes does when inherit is
    /// false.
    /// </summary>
    public abstract class ORMObjectCustomFields : ORMObject
    {
        #region KONSTRUKTORY
        /// <summary>
        /// Forwards the row, the array of custom-field dictionaries and keepinternalcopy unchanged
        /// to the matching ORMObject constructor. Nothing is assigned here, so every slot is null
        /// after construction unless the base constructor sets it.
        /// </summary>
        public ORMObjectCustomFields(Dict row, Dict[] customfields, bool keepinternalcopy)
            : base(row, customfields, keepinternalcopy)
        {
        }

        /// <summary>
        /// Variant taking CustomFieldValues[] instead of Dict[]. It has no DataRow counterpart and
        /// no overload without keepinternalcopy, so callers holding this kind of data must always
        /// pass the flag.
        /// </summary>
        public ORMObjectCustomFields(Dict row, CustomFieldValues[] customfields, bool keepinternalcopy)
            : base(row, customfields, keepinternalcopy)
        {
        }

        /// <summary>
        /// DataRow counterpart of the first constructor, for rows taken from an ADO.NET DataTable;
        /// it forwards the same three arguments in the same order.
        /// </summary>
        public ORMObjectCustomFields(DataRow row, Dict[] customfields, bool keepinternalcopy)
            : base(row, customfields, keepinternalcopy)
        {
        }

        /// <summary>
        /// Two-argument form that leaves keepinternalcopy out, so the behaviour for that flag is
        /// whatever the two-argument ORMObject overload does.
        /// </summary>
        public ORMObjectCustomFields(Dict row, Dict[] customfields)
            : base(row, customfields)
        {
        }

        /// <summary>
        /// DataRow form without keepinternalcopy, forwarding to the two-argument ORMObject overload
        /// in the same way as the Dict version above.
        /// </summary>
        public ORMObjectCustomFields(DataRow row, Dict[] customfields)
            : base(row, customfields)
        {
        }

        /// <summary>
        /// Protected parameterless constructor for derived types that build an empty object instead
        /// of one read from a row; ORMObjectCustomFieldsSave chains to it and then sets its own
        /// Code.
        /// </summary>
        protected ORMObjectCustomFields()
        {
        }

        #endregion KONSTRUKTORY
        #region CUSTOM FIELDS
        /// <summary>
        /// Slot 00. The slot is typed object, so it can hold any value the custom-field data
        /// supplies, including null, and readers must cast or convert it themselves. The Field
        /// string repeats the suffix of the property name.
        /// </summary>
        [ModelAttributes(
            Field = "00",
            ApiProvider = APIProviderEnum.Optional,
            IsCustomField = true)]
        public object _custom00 { get; set; }
        /// <summary>
        /// Slot 01. Its attribute differs from the previous one only in Field; ApiProvider and
        /// IsCustomField are the same for every slot.
        /// </summary>
        [ModelAttributes(
            Field = "01",
            ApiProvider = APIProviderEnum.Optional,
            IsCustomField = true)]
        public object _custom01 { get; set; }
        [ModelAttributes(
            Field = "02",
            ApiProvider = APIProviderEnum.Optional,
            IsCustomField = true)]
        public object _custom02 { get; set; }
        [ModelAttributes(
            Field = "03",
            ApiProvider = APIProviderEnum.Optional,
            IsCustomField = true)]
        public object _custom03 { get; set; }
        [ModelAttributes(
            Field = "04",
            ApiProvider = APIProviderEnum.Optional,
            IsCustomField = true)]
        public object _custom04 { get; set; }
        [ModelAttributes(
            Field = "05",
            ApiProvider = APIProviderEnum.Optional,
            IsCustomField = true)]
        public object _custom05 { get; set; }
        [ModelAttributes(
            Field = "06",
            ApiProvider = APIProviderEnum.Optional,
            IsCustomField = true)]
        public object _custom06 { get; set; }
        [ModelAttributes(
            Field = "07",
            ApiProvider = APIProviderEnum.Optional,
            IsCustomField = true)]
        public object _custom07 { get; set; }
        [ModelAttributes(
            Field = "08", 
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom08 { get; set; }
        [ModelAttributes(
            Field = "09",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom09 { get; set; }
        /// <summary>
        /// From here the slots run on in steps of one up to 49, always as zero-padded two-character
        /// Field strings. The padding matters wherever a Field value is compared with text, because
        /// "9" and "09" are different strings.
        /// </summary>
        [ModelAttributes(
            Field = "10",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom10 { get; set; }
        [ModelAttributes(
            Field = "11",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom11 { get; set; }
        [ModelAttributes(
            Field = "12",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom12 { get; set; }
        [ModelAttributes(
            Field = "13",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom13 { get; set; } 
        [ModelAttributes(
            Field = "14",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom14 { get; set; } 
        [ModelAttributes(
            Field = "15",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom15 { get; set; }
        [ModelAttributes(
            Field = "16",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom16 { get; set; } 
        [ModelAttributes(
            Field = "17",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom17 { get; set; }
        [ModelAttributes(
            Field = "18",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom18 { get; set; } 
        [ModelAttributes(
            Field = "19",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom19 { get; set; } 
        [ModelAttributes(
            Field = "20",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom20 { get; set; }
        [ModelAttributes(
            Field = "21",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom21 { get; set; } 
        [ModelAttributes(
            Field = "22",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom22 { get; set; }
        [ModelAttributes(
            Field = "23",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom23 { get; set; } 
        [ModelAttributes(
            Field = "24",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom24 { get; set; } 
        [ModelAttributes(
            Field = "25",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom25 { get; set; }
        [ModelAttributes(
            Field = "26",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom26 { get; set; } 
        [ModelAttributes(
            Field = "27",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom27 { get; set; }
        [ModelAttributes(
            Field = "28",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom28 { get; set; }
        [ModelAttributes(
            Field = "29",
            ApiProvider = APIProviderEnum.Optional,
            IsCustomField = true)]
        public object _custom29 { get; set; }
        [ModelAttributes(
            Field = "30",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom30 { get; set; }
        [ModelAttributes(
            Field = "31",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom31 { get; set; } 
        [ModelAttributes(
            Field = "32",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom32 { get; set; }
        [ModelAttributes(
            Field = "33",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom33 { get; set; } 
        [ModelAttributes(
            Field = "34",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom34 { get; set; } 
        [ModelAttributes(
            Field = "35",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom35 { get; set; }
        /// <summary>
        /// Slot 36. The line break after "Field =" is only layout; the attribute carries the same
        /// three settings as every other slot.
        /// </summary>
        [ModelAttributes(Field = 
            "36",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom36 { get; set; }
        [ModelAttributes(
            Field = "37",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom37 { get; set; }
        [ModelAttributes(
            Field = "38",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom38 { get; set; } 
        [ModelAttributes(
            Field = "39",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom39 { get; set; }
        [ModelAttributes(
            Field = "40",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom40 { get; set; }
        [ModelAttributes(
            Field = "41",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom41 { get; set; }
        [ModelAttributes(
            Field = "42",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom42 { get; set; }
        [ModelAttributes(
            Field = "43",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom43 { get; set; } 
        [ModelAttributes(
            Field = "44",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom44 { get; set; }
        [ModelAttributes(
            Field = "45",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom45 { get; set; }
        [ModelAttributes(
            Field = "46",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom46 { get; set; }
        [ModelAttributes(
            Field = "47",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom47 { get; set; } 
        [ModelAttributes(
            Field = "48",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom48 { get; set; }
        /// <summary>
        /// Slot 49 is the last one. With slot 00 this makes fifty slots, and CopyAllCustomFields
        /// below copies exactly these fifty.
        /// </summary>
        [ModelAttributes(
            Field = "49",
            ApiProvider = APIProviderEnum.Optional, 
            IsCustomField = true)]
        public object _custom49 { get; set; }

        #endregion CUSTOM FIELDS

        /// <summary>
        /// Copies every slot from obj onto this instance by plain assignment. Reference-type values
        /// end up shared by both objects rather than cloned, and existing values here are
        /// overwritten even when obj's slot is null. No property other than the fifty slots is
        /// touched. A null obj throws NullReferenceException on the first read.
        /// </summary>
        public void CopyAllCustomFields(ORMObjectCustomFields obj)
        {
            // There is one assignment per slot, in declaration order. Each slot is independent, so
            // the order does not change the result, and passing this as obj leaves every slot as
            // it was.
            _custom00 = obj._custom00;
            _custom01 = obj._custom01;
            _custom02 = obj._custom02;
            _custom03 = obj._custom03;
            _custom04 = obj._custom04;
            _custom05 = obj._custom05;
            _custom06 = obj._custom06;
            _custom07 = obj._custom07;
            _custom08 = obj._custom08;
            _custom09 = obj._custom09;
            _custom10 = obj._custom10;
            _custom11 = obj._custom11;
            _custom12 = obj._custom12;
            _custom13 = obj._custom13;
            _custom14 = obj._custom14;
            _custom15 = obj._custom15;
            _custom16 = obj._custom16;
            _custom17 = obj._custom17;
            _custom18 = obj._custom18;
            _custom19 = obj._custom19;
            _custom20 = obj._custom20;
            _custom21 = obj._custom21;
            _custom22 = obj._custom22;
            _custom23 = obj._custom23;
            _custom24 = obj._custom24;
            _custom25 = obj._custom25;
            _custom26 = obj._custom26;
            _custom27 = obj._custom27;
            _custom28 = obj._custom28;
            _custom29 = obj._custom29;
            _custom30 = obj._custom30;
            _custom31 = obj._custom31;
            _custom32 = obj._custom32;
            _custom33 = obj._custom33;
            _custom34 = obj._custom34;
            _custom35 = obj._custom35;
            _custom36 = obj._custom36;
            _custom37 = obj._custom37;
            _custom38 = obj._custom38;
            _custom39 = obj._custom39;
            _custom40 = obj._custom40;
            _custom41 = obj._custom41;
            _custom42 = obj._custom42;
            _custom43 = obj._custom43;
            _custom44 = obj._custom44;
            _custom45 = obj._custom45;
            _custom46 = obj._custom46;
            _custom47 = obj._custom47;
            _custom48 = obj._custom48;
            // Last slot. A slot declared above without its own line here is silently left out of
            // the copy.
            _custom49 = obj._custom49;
        }
    }
}
