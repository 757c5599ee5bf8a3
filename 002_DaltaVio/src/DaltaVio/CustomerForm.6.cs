using System;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.Nodes;
using tornevo.Core;
using tornevo.Core.ORM.Model;


namespace DaltaVio
{
    public partial class CustomerForm : MyUserControlCustomer, IUCExtension, IAISupported
    {
        /// <summary>
        /// A class to hold the Customer Transactions chart data
        /// </summary>
        public class CustomerTransactionsTimeValues : ITimeValue
        {
            /// <summary>
            /// Gets or sets the transaction date.
            /// </summary>
            public DateTime TimeStamp { get; set; }

            /// <summary>
            /// Gets or sets the transaction value.
            /// </summary>
            public decimal Value { get; set; }
        }
	}
}
