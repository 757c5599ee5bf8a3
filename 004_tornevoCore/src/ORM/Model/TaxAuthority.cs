/*
 * Maps the TaxAuthorities table into a mostly read-only object. Outside code can change only Code
 * and Visible. The name, internal code, area, change reason and enabled flag have protected
 * setters and are filled from the row by the base class or by subclasses. Obsolete turns the
 * enabled flag into display text.
 */
using System;
using System.Data;
using alneria.Connectivity;
using System.Dynamic;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "TaxAuthorities", IsApiProviderReady = false)]
    public class TaxAuthority : ORMObject
    {
        public TaxAuthority()
        {
            Code = -1;
        }

        public TaxAuthority(Dict row) : base(row)
        {
        }

        public TaxAuthority(DataRow row) : base(row)
        {
        }     


        /// <summary>
        /// Gets or sets the Code of this Tax Authority
        /// </summary>
        [ModelAttributes(Field = "taxa_code")]
        public override int Code 
        { 
            get; 
            set; 
        } 

        /// <summary>
        /// Gets the Name of the Tax Authority
        /// </summary>
        [ModelAttributes(Field = "taxa_name")]
        public string Name
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets or Sets this tax authority as visisble or invisible (concealed)
        /// </summary>
        [ModelAttributes(Field = "taxa_visible", ApiProvider = APIProviderEnum.Edit)]
        public override bool Visible         
        { 
            get; 
            set;                   
        }

        /// <summary>
        /// Gets this Tax Authority's Internal Code
        /// </summary>
        [ModelAttributes(Field = "taxa_intcode")]
        public string IntCode
        {
            get;
            protected set;
        }

        /// <summary>
        /// The property keeps the column's own name instead of a Pascal-case one.
        /// </summary>
        [ModelAttributes(Field = "taxa_changed_reason")]
        public TaxAthorityChangeReasonEnum taxa_changed_reason
        {
            get;
            protected set;
        }

        [ModelAttributes(Field = "taxa_area")]
        public string Area
        {
            get;
            protected set;
        }

        [ModelAttributes(Field = "taxa_enabled")]
        public bool Enabled
        {
            get;
            protected set;
        }

        /// <summary>
        /// Returns the resource text for an obsolete authority when Enabled is false, and a check
        /// mark when it is true.
        /// </summary>
        public string Obsolete
        { 
            get 
            {
                return Enabled == false ? Resource1.TaxAuthority_ObsoleteTaxAuthority : "✓";
            }
        }
    }
}
