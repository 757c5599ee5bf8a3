/*
 * Maps two tables. Specialities holds a named speciality with an integer FPA value and a
 * visibility flag. SpecialityDetails links a speciality code to an item code, a voucher type code
 * and an integer Logic value. A Speciality can show its name through the translation lookup and
 * can turn three fixed names into a ClientServiceType. Both classes start with Code -1 when
 * created empty and otherwise load every mapped column from a row.
 */
using System.Data;
using alneria.Connectivity;
using System.Data.Common;
using System.Web;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Utils;
using System.Drawing.Drawing2D;
using System.Data.SQLite;
using tornevo.Core.ORM.Model.External.AADE.DCL;


namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Specialities")]
    public class Speciality : ORMObjectSave
    {
        public Speciality() 
        {
            Code = -1;
        }

        public Speciality(Dict row)
            : base(row, null, true)
        {
        }

        public Speciality(DataRow row)
            : base(row, null, true)
        {
        }

        [ModelAttributes(Field = "spec_code")]
        public override int Code 
        { 
            get; 
            set; 
        }

        [ModelAttributes(Field = "spec_name")]
        public string Name 
        { 
            get; 
            set; 
        } 

        [ModelAttributes(Field = "spec_fpa")]
        public int FPA
        { 
            get; 
            set; 
        }

        [ModelAttributes(Field = "spec_visible")]
        public override bool Visible                    
        { 
            get; 
            set;                   
        }

        public string NameTranslated
        {
            // Looks up the translation of Name on every read; nothing is cached.
            get { return Translations.S(this.Name); }
        }

        /// <summary>
        /// Compares Name with three fixed names using EqNoCase and returns the matching service
        /// type. Any other name gives null, so callers must handle a null result.
        /// </summary>
        public ClientServiceType? ToDigitalClientServiceType()
        {

            if (Name.EqNoCase("spec20"))
                return ClientServiceType.Garage;

            else if (Name.EqNoCase("spec21"))
                return ClientServiceType.ParkingCarWash;

            else if (Name.EqNoCase("spec22"))
                return ClientServiceType.Rental;

            else
                return null;
            
        }
    }

    [ClassAttributes(TableName = "SpecialityDetails")]
    public class SpecialityDetail : ORMObjectSave
    {
        public SpecialityDetail() 
        {
            Code = -1;
        }

        public SpecialityDetail(Dict row)
            : base(row, null, true)
        {            
        }

        public SpecialityDetail(DataRow row)
            : base(row, null, true)
        {
        }        

        [ModelAttributes(Field = "spde_code")]
        public override int Code
        {
            get;
            set;
        }
        
        [ModelAttributes(Field = "spde_visible")]
        public override bool Visible
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the Code of the Speciality this detail belongs to, using the same spec_code column
        /// name as Speciality.Code.
        /// </summary>
        [ModelAttributes(Field = "spec_code")]
        public int SpecialityCode
        {
            get;
            set;
        }

        [ModelAttributes(Field = "item_code")]
        public int ItemCode
        {
            get;
            set;
        }

        [ModelAttributes(Field = "vtyp_code")]
        public int VoucherTypeCode
        {
            get;
            set;
        }

        [ModelAttributes(Field = "spde_logic")]
        public int Logic
        {
            get;
            set;
        }
    }
}
