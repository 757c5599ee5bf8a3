/*
 * Shows the details stored on the active sign box (text, serial number, box clock and remaining
 * changes), lets the user draft new text in a memo limited in lines and line length, and writes it
 * back after confirmation. Load runs PopulateBoxDetails, which queries the box through
 * mainFormNew.InvokeBoxCommand and sets controls through MetaData.SafeControlInvoke. Saving calls
 * SetDetails and then repopulates. The box clock is queried once, and a one-second timer then
 * shows it by applying the stored offset BoxTimeSpan to the current time.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using tornevo;
using tornevo.Core;
using tornevo.Core.SignBox;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static tornevo.Core.Configuration;
using static tornevo.Core.Configuration2;
using System.Linq.Expressions;

namespace DaltaVio
{
    public partial class BoxDetails : MyUserControl, IUCExtension
    {
        /// <summary>
        /// Controls that InitializeComponent creates and lays out; the handlers below read and
        /// write them.
        /// </summary>
        TextEdit BoxTimeTextEdit;
        MemoEdit newDetailsMemoEdit;
        MemoEdit BoxDetailsMemoEdit;
        TextEdit localTimeTextEdit;
        TextEdit serialnoTextEdit;
        SimpleButton loaddetailsButton;
        SimpleButton revertButton;
        SimpleButton saveDetailsButton;
        LayoutControl layoutControl1;
        LayoutControlGroup layoutControlGroup1;
        LayoutControlItem layoutControlItem3;
        LayoutControlItem layoutControlItem4;
        TextEdit textEdit1;
        LayoutControlItem changtesleftitem;
        LayoutControlItem BoxDetailsMemo;
        LayoutControlItem layoutControlItem1;
        LayoutControlItem newDetailsMemo;
        LayoutControlGroup lcgChangeDetails;
        LayoutControlItem serialno;
        LayoutControlItem BoxTime;
        LayoutControlItem localTime;
        EmptySpaceItem emptySpaceItem1;
        EmptySpaceItem emptySpaceItem3;

        /// <summary>
        /// maxLines is enforced by MemoEdit_KeyDown on Enter and maxLength by
        /// MemoEdit_EditValueChanging, which cuts each line to 32 characters.
        /// </summary>
        int maxLines = 6;
        int maxLength = 32;
        /// <summary>
        /// details holds the last text read from the box, which revertButton_Click restores;
        /// changesleft is shown in the save confirmation.
        /// </summary>
        string details = "";
        int changesleft = 0;


        /// <summary>
        /// Both memos share the same handlers, so the read-only box memo gets the same limits. The
        /// timer ticks before Load runs, so until PopulateBoxDetails sets BoxTimeSpan the box time
        /// shows local time with a zero offset.
        /// </summary>
        public BoxDetails(Form parentform)
        {
            InitializeComponent();
            Metadata = new MetaData(this, parentform, false);                
                        
            newDetailsMemoEdit.EditValueChanging += MemoEdit_EditValueChanging;
            BoxDetailsMemoEdit.EditValueChanging += MemoEdit_EditValueChanging;
            newDetailsMemoEdit.KeyDown += MemoEdit_KeyDown;
            BoxDetailsMemoEdit.KeyDown += MemoEdit_KeyDown;

            System.Windows.Forms.Timer secondTimer = new System.Windows.Forms.Timer();
            secondTimer.Interval = 1000;
            secondTimer.Enabled = true;
            secondTimer.Tick += sec_Tick;            
            secondTimer.Start();
        }

        
        /// <summary>
        /// Enter is swallowed only once the memo already has maxLines lines, so a memo with 6 lines
        /// cannot get a seventh by typing Enter.
        /// </summary>
        private void MemoEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is MemoEdit)
            {
                if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
                {
                    MemoEdit memo = (MemoEdit)sender;
                    if (memo.Lines.Length >= maxLines)
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// The new value is split on CRLF and any line over maxLength is cut. A 40-character line
        /// keeps its first 32 characters. The value is replaced, and trailing whitespace trimmed,
        /// only when some line was cut. Every change enables the save button.
        /// </summary>
        void MemoEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (e.NewValue == null) return;
            List<string> tmpnew = new List<string>();
            bool changedOne = false;
            foreach (string nlines in e.NewValue.ToString().Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                if (nlines.Length > maxLength)
                {
                    tmpnew.Add(nlines.Substring(0, maxLength));
                    changedOne = true;
                }
                else
                {
                    tmpnew.Add(nlines);
                }
            }
                
            if (changedOne)
            {
                e.NewValue = string.Join("\r\n", tmpnew.ToArray()).TrimEnd();                
            }
            e.Cancel = false;
            saveDetailsButton.Enabled = true;
        }

        /// <summary>
        /// For example, a box that was 90 seconds behind local time when read keeps showing a time
        /// 90 seconds behind Now.
        /// </summary>
        void sec_Tick(object sender, EventArgs e)
        {
            BoxTimeTextEdit.EditValue = tornevo.Core.Configuration.Now.Subtract(BoxTimeSpan);
            localTimeTextEdit.EditValue = tornevo.Core.Configuration.Now;
            Metadata.SetModifyDisabled();
        }

        public TimeSpan BoxTimeSpan { get; set; }
        public TimeSpan LocalTimeSpan { get; set; }
        
        /// <summary>
        /// The box command returns -1 when the box gives no details, which skips every control
        /// update. If InvokeBoxCommand yields null, the hosting form is closed. LoadingApp and
        /// RestoreApp bracket the call.
        /// </summary>
        private void PopulateBoxDetails()
        {                                    
            tornevo.Core.Configuration.Out.LoadingApp();
            object res = _Program.mainFormNew.InvokeBoxCommand((arg1) =>
            {
                details = tornevo.Core.SignBox.SignBox.ActiveSignBox.GetDetails(false).Object;
                if (details == null) { return -1; }

                MetaData.SafeControlInvoke(BoxDetailsMemoEdit, () => { BoxDetailsMemoEdit.Text = details; });
                MetaData.SafeControlInvoke(newDetailsMemoEdit, () => { newDetailsMemoEdit.Text = details; });
                MetaData.SafeControlInvoke(BoxTimeTextEdit, () =>
                {
                    DateTime bt = tornevo.Core.SignBox.SignBox.ActiveSignBox.GetTime();
                    // The offset is local time minus box time, so sec_Tick can recover the box
                    // time by subtracting it from Now.
                    BoxTimeSpan = tornevo.Core.Configuration.Now.Subtract(bt);
                });
                MetaData.SafeControlInvoke(serialnoTextEdit, () => { serialnoTextEdit.EditValue = tornevo.Core.SignBox.SignBox.ActiveSignBox.SerialNo; });
                MetaData.SafeControlInvoke(changtesleftitem.Control, () => {
                    changesleft = tornevo.Core.SignBox.SignBox.ActiveSignBox.ChangesLeft;
                    textEdit1.Text = String.Format("{0}", tornevo.Core.SignBox.SignBox.ActiveSignBox.ChangesLeft); });
                // This step must stay last, because setting the memo texts above raised
                // EditValueChanging, which enabled the save button.
                MetaData.SafeControlInvoke(saveDetailsButton, () => { saveDetailsButton.Enabled = false; });
                return 1;
            }, null);
            tornevo.Core.Configuration.Out.RestoreApp();
            if (res == null) Metadata.Close();
        }

        /// <summary>
        /// ReloadData reuses this handler, so a reload repeats the full box query.
        /// </summary>
        private void BoxDetails_Load(object sender, EventArgs e)
        {
            Visible = true;
            PopulateBoxDetails();
        }
     
        private void loaddetailsButton_Click(object sender, EventArgs e)
        {            
            // The customer record for opt_cust_code is turned into an address block with line
            // breaks. Null columns are skipped, but the line breaks after the zip, tax office and
            // address lines are always added. Setting EditValue goes through EditValueChanging, so
            // long lines are cut to 32 characters.
            Dictionary<string, object> cust = tornevo.Core.Configuration.conn.SelectLocalRecord("Customers", "cust_code = " + tornevo.Core.Configuration.opt_cust_code.ToString());

            string str = (cust["cust_name"] != DBNull.Value ? cust["cust_name"]?.ToString() + "\r\n" : "") +
                (cust["cust_occupation"] != DBNull.Value ? cust["cust_occupation"]?.ToString() + "\r\n" : "") +
                (cust["cust_address"] != DBNull.Value ? cust["cust_address"]?.ToString() + " " : "") +
                (cust["cust_area"] != DBNull.Value ? cust["cust_area"]?.ToString() + " " : "") +
                (cust["cust_zip"] != DBNull.Value ? cust["cust_zip"] : "") + "\r\n" +
                (cust["cust_afm"] != DBNull.Value ? Resource1.AFM + ": " + cust["cust_afm"]?.ToString() + " " : "") +
                (cust["taxa_code"] != DBNull.Value ? Resource1.DOY + ": " + tornevo.Core.Configuration2.data.GetDOYFullNameFromTaxaCode(Int32.Parse(cust["taxa_code"].ToString())) : "") + "\r\n" +
                (cust["cust_phone1"] != DBNull.Value ? cust["cust_phone1"]?.ToString() + " " : "") +
                (cust["cust_fax"] != DBNull.Value ? cust["cust_fax"] : "")
                ;

            newDetailsMemoEdit.EditValue = str;

        }

        /// <summary>
        /// Restores the text last read from the box and disables save, since there is nothing left
        /// to write.
        /// </summary>
        private void revertButton_Click(object sender, EventArgs e)
        {            
            newDetailsMemoEdit.Text = details.TrimEnd();
            saveDetailsButton.Enabled = false;
        }

        /// <summary>
        /// After Yes, the memo lines are sent to SetDetails. A non-null result re-reads the box,
        /// which refreshes the shown text and the remaining changes.
        /// </summary>
        private void saveDetailsButton_Click(object sender, EventArgs e)
        {
            if (tornevo.Core.Configuration.Out.ShowWarning(String.Format(Resource1.Confirm_first_box_details_change, changesleft), OutChoices.YesNo, null, true) == OutResult.Yes) {
                string res = "";
                tornevo.Core.Configuration.Out.LoadingApp();
                _Program.mainFormNew.InvokeBoxCommand((arg1) => { res = tornevo.Core.SignBox.SignBox.ActiveSignBox.SetDetails(newDetailsMemoEdit.Lines); return res; }, null);
                tornevo.Core.Configuration.Out.RestoreApp();

                if (res != null)
                {
                    PopulateBoxDetails();
                }
            }
        }
        /// <summary>
        /// Expanded still holds the state before the change, so a collapsed group is about to open
        /// and the parent form grows by 230 pixels. Closing the group shrinks the form by the same
        /// amount.
        /// </summary>
        private void layoutControl1_GroupExpandChanging_1(object sender, LayoutGroupCancelEventArgs e)
        {
            if (e.Group == lcgChangeDetails && ParentForm != null)
            {
                if (!lcgChangeDetails.Expanded)
                    ParentForm.Size = new Size(ParentForm.Size.Width, ParentForm.Size.Height + 230);
                else
                    ParentForm.Size = new Size(ParentForm.Size.Width, ParentForm.Size.Height - 230);
            }
        }

        public override void ReloadData()
        {
            BoxDetails_Load(null, null);
        }  
      
    }
}
