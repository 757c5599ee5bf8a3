/*
 * Maps two task tables onto ORM objects. ERPTasks is built from a row with a JsonMapper. It turns
 * its date text into a DateTime so it can act as an ITimeValue whose value is always zero.
 * Usertask maps the Usertasks table and, when asked, fetches the customer, associate and item
 * records its codes point to through the shared connection. Both start with Code -1 when created
 * empty, before any row is loaded.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using System;
using System.Data;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "ERPTasks", IsApiProviderReady = false)]
    public class ERPTasks : ORMObject<JsonMapper>, ITimeValue
    {
        public ERPTasks()
        {
            Code = -1;
        }

        public ERPTasks(Dict row, JsonMapper ormmapper) : base(row, null, ormmapper)
        {
        }

        /// <summary>
        /// Code carries no field mapping here, so these attributes do not fill it from a named
        /// column.
        /// </summary>
        public override int Code { get; set; }

        [ModelAttributes(Field = "STRORDER")]
        public string FlatOrder { get; set; }

        [ModelAttributes(Field = "CUSTOMER")]
        public string Customer { get; set; }

        [ModelAttributes(Field = "CATEGORY")]
        public string Category { get; set; }

        [ModelAttributes(Field = "JUSTIFICATION")]
        public string Justification { get; set; }

        [ModelAttributes(Field = "TASK1")]
        public string Description1 { get; set; }

        [ModelAttributes(Field = "TASK2")]
        public string Description2 { get; set; }

        [ModelAttributes(Field = "ASSOCIATE")]
        public string Associate { get; set; }

        [ModelAttributes(Field = "FTRDATE")]
        public string FTRDate { get; set; }

        /// <summary>
        /// Parses FTRDate as exactly eight digits, year then month then day, using the configured
        /// culture. ParseExact throws on a null or differently shaped value, and the parse runs
        /// again on every read.
        /// </summary>
        public DateTime DateTime { get { return DateTime.ParseExact(FTRDate, "yyyyMMdd", Configuration.culture); } }

        [ModelAttributes(Field = "HOURS")]
        public decimal Hours { get; set; }

        [ModelAttributes(Field = "ISSUE")]
        public string IssueNumber { get; set; }

        [ModelAttributes(Field = "VERSION")]
        public string Version { get; set; }

        [ModelAttributes(Field = "COMMUNICATE")]
        public string Communicate { get; set; }
        /// <summary>
        /// Satisfies ITimeValue by returning the parsed FTRDate, so it throws in the same cases as
        /// DateTime.
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                return DateTime;
            }
        }
        /// <summary>
        /// Always 0 for these rows.
        /// </summary>
        public decimal Value
        {
            get
            {
                return 0;
            }
        }
    }

    [ClassAttributes(TableName = "Usertasks")]
    public class Usertask : ORMObject
    {
        public Usertask()
        {
            Code = -1;
        }

        public Usertask(Dict row)
            : base(row)
        {
        }
        
        public Usertask(DataRow row)
            : base(row)
        {
        }

        /// <summary>
        /// Fills the foreign-key objects only when ondemand is true; a false call leaves them
        /// untouched. Each lookup runs only for a code above 0, so a 0 or negative code leaves the
        /// matching property at its earlier value. A null CustomerCode fails the &gt; 0 test, which
        /// keeps the .Value read from running on null. FlowFK is not assigned here.
        /// </summary>
        public override void LoadForeignKeyObjects(bool ondemand)
        {
            if (ondemand)
            {
                if (CustomerCode > 0)
                    CustomerFK = Configuration.conn.ORMObject<Individual>(CustomerCode.Value);

                if (AssociateCode > 0)
                    AssociateFK = Configuration.conn.ORMObject<Associate>(AssociateCode);

                if (ItemCode > 0)
                    ItemFK = Configuration.conn.ORMObject<Item>(ItemCode);

            } 
        }


        [ModelAttributes(Field = "task_code")]
        public override int Code
        {
            get;
            set;
        }

        [ModelAttributes(Field = "task_intcode")]
        public string IntCode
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

        public Item ItemFK
        {
            get;
            set;
        }

        [ModelAttributes(Field = "flow_code")]
        public int FlowCode
        {
            get;
            set;
        }

        public Flow FlowFK
        {
            get;
            set;
        }

        [ModelAttributes(Field = "task_status")]
        public usertask_status Status
        {
            get;
            set;
        } 

        [ModelAttributes(Field = "cust_code")]
        public int? CustomerCode
        {
            get;
            set;
        }

        public Individual CustomerFK
        {
            get;
            set;
        } 

        [ModelAttributes(Field = "task_othercustomer")]
        public string OtherCustomer
        {
            get;
            set;
        } 

        [ModelAttributes(Field = "task_description")]
        public string Description
        {
            get;
            set;
        }

        [ModelAttributes(Field = "sale_code")]
        public int AssociateCode
        {
            get;
            set;
        }

        public Associate AssociateFK
        {
            get;
            set;
        }

        [ModelAttributes(Field = "task_datetime")]
        public DateTime Datetime
        {
            get;
            set;
        }

        [ModelAttributes(Field = "task_hours")]
        public decimal Hours
        {
            get;
            set;
        }

        [ModelAttributes(Field = "task_hours")]
        public decimal Hours2
        {
            get;
            set;
        }

        [ModelAttributes(Field = "task_issue")]
        public int IssueNumber
        {
            get;
            set;
        }

        [ModelAttributes(Field = "task_contactby")]
        public usertask_contactby ContactBy
        {
            get;
            set;
        }

        public string Category1
        {
            get;
            set;
        }

        public string Category2
        {
            get;
            set;
        }

        /// <summary>
        /// Joins the two categories with " - " only when Category2 has text: "A" and "B" give "A -
        /// B", while "A" with an empty or null Category2 gives "A".
        /// </summary>
        public string FlatCategories {
            get
            {
                return Category1 + (!string.IsNullOrEmpty(Category2) ? " - " + Category2 : "");
            }
        }
    }
}
