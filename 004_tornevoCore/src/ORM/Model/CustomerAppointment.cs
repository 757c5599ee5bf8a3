/*
 * Calendar appointments stored in the "Appointments" table, with each property mapped to an
 * appo_/cust_/invi_ column. The customer and associate are resolved from in-memory lists. The
 * invoice is loaded through the configured connection, and only on demand. Through ITimeValue,
 * each appointment counts as one unit at its start time.
 */
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.Data;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Appointments")]
    public class CustomerAppointment : ORMObject, ITimeValue
    {
        #region virtual properties

        public CustomerAppointment() : base() { this.Code = -1; }
        public CustomerAppointment(Dict row) : base(row) { }
        public CustomerAppointment(DataRow row) : base(row) { }


        /// <summary>
        /// Does nothing unless ondemand is true; a null key leaves the matching navigation property
        /// as it is.
        /// </summary>
        public override void LoadForeignKeyObjects(bool ondemand)
        {
            if (ondemand)
            {
                if (CustomerCode != null)
                    this.Customer = tornevo.Core.PersistentData.ObjectLists.Customers.FirstOrDefault(x => x.Code == CustomerCode);

                if (ResourceId != null)
                    this.Associate = tornevo.Core.PersistentData.ObjectLists.Associates.FirstOrDefault(x => x.Code == ResourceId);


                if (this.InvoiceCode != null)
                    this.Invoice = Configuration.conn.ORMObject<Invoice>(this.InvoiceCode.Value);
            }
        }

        /// <summary>
        /// Places the appointment on a time axis at its start time.
        /// </summary>
        public System.DateTime TimeStamp => this.Start;

        /// <summary>
        /// Each appointment contributes 1, so summing Value over a period counts its appointments.
        /// </summary>
        public decimal Value => 1;

        
        #endregion virtual properties


        [ModelAttributes(Field = "appo_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "appo_visible")]
        public override bool Visible { get; set; } 


        [ModelAttributes(Field = "appo_createdat")]
        public override DateTime? CreatedAt { get; set; }
        [ModelAttributes(Field = "appo_updatedat")]
        public override DateTime? UpdatedAt { get; protected set; }

        [ModelAttributes(Field = "cust_code")]
        public int? CustomerCode { get; set; }
        public Individual Customer { get; private set; }

        public Associate Associate { get; private set; }

        [ModelAttributes(Field = "invi_code")]
        public int? InvoiceCode { get; set; }
        public Invoice Invoice { get; private set; }


        [ModelAttributes(Field = "appo_start")]
        public System.DateTime Start { get; set; }

        [ModelAttributes(Field = "appo_end")]
        public System.DateTime End { get; set; }

        [ModelAttributes(Field = "appo_subject")]
        public string Subject { get; set; }

        [ModelAttributes(Field = "appo_status")]
        public int Status { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [ModelAttributes(Field = "appo_description")]
        public string Description { get; set; }

        /// <summary>
        /// When a customer code is set but Customer is still null, this getter triggers the
        /// on-demand load. If a customer is found, its full name is put on its own line before
        /// Description.
        /// </summary>
        public string CustomDescription    
        {
            get
            {
                string tmp = "";
                if (this.CustomerCode!=null && this.Customer == null)
                {
                    LoadForeignKeyObjects(ondemand: true);
                    if (this.Customer != null)
                        tmp = tmp + this.Customer.FullName + System.Environment.NewLine;
                }
                
                tmp += this.Description;
                return tmp;
            }
        }
        [ModelAttributes(Field = "appo_label")]
        public int Label { get; set; }

        [ModelAttributes(Field = "appo_location")]
        public string Location { get; set; }

        [ModelAttributes(Field = "appo_allday")]
        public bool AllDay { get; set; }

        [ModelAttributes(Field = "appo_type")]
        public int Type { get; set; }
        [ModelAttributes(Field = "appo_recurrenceinfo")]
        public string RecurrenceInfo { get; set; }
        [ModelAttributes(Field = "appo_reminderinfo")]
        public string ReminderInfo { get; set; }

        /// <summary>
        /// Key of the associate resolved into Associate by LoadForeignKeyObjects.
        /// </summary>
        [ModelAttributes(Field = "appo_resourceid")]
        public int? ResourceId { get; set; }

    }//class CustomerAppointment
}
