using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using tornevo.Core;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Forms
{
    /// <summary>
    /// The side panel of the e-mail form: the recipient contact, the notes added to the message,
    /// the files sent with it (as attachments or zipped behind a link) and, for the support
    /// flows, the option to send the program's log with them.
    /// </summary>
    public class ucMessageInfo : XtraUserControl
    {
        public class AttachmentRow
        {
            [DisplayName("Αρχείο")]
            public string FileName { get; set; }
            [DisplayName("Περιγραφή")]
            public string Description { get; set; }
        }

        readonly LayoutControl layoutControl = new LayoutControl { Dock = DockStyle.Fill };
        readonly MemoEdit meNotes = new MemoEdit();
        readonly GridControl gcAttachments = new GridControl();
        readonly GridView gvAttachments;
        readonly CheckEdit ceZip = new CheckEdit { Text = "Συμπίεση αρχείων (zip)" };
        readonly CheckEdit ceUserData = new CheckEdit { Text = "Αποστολή αρχείου καταγραφής της εφαρμογής" };
        readonly LabelControl lContact = new LabelControl { AutoSizeMode = LabelAutoSizeMode.Vertical };
        readonly BindingList<AttachmentRow> attachments = new BindingList<AttachmentRow>();
        readonly LayoutControlItem lciZip, lciUserData;
        public readonly LayoutControlGroup lcgContact;

        public ucMessageInfo()
        {
            gvAttachments = new GridView(gcAttachments);
            gcAttachments.MainView = gvAttachments;
            gcAttachments.DataSource = attachments;
            gvAttachments.OptionsBehavior.Editable = false;

            var root = layoutControl.Root;
            root.TextVisible = false;
            lcgContact = root.AddGroup("Παραλήπτης");
            lcgContact.AddItem("", lContact).TextVisible = false;
            root.AddItem("Σημειώσεις", meNotes).TextLocation = DevExpress.Utils.Locations.Top;
            root.AddItem("Συνημμένα", gcAttachments).TextLocation = DevExpress.Utils.Locations.Top;
            lciZip = root.AddItem("", ceZip);
            lciZip.TextVisible = false;
            lciUserData = root.AddItem("", ceUserData);
            lciUserData.TextVisible = false;
            lciUserData.Visibility = LayoutVisibility.Never;
            Controls.Add(layoutControl);
        }

        public GridControl AttachmentsGrid => gcAttachments;

        public string Notes => meNotes.Text ?? "";

        public bool ShowZipSelection
        {
            get => lciZip.Visibility == LayoutVisibility.Always;
            set => lciZip.Visibility = value ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        public bool ZipAttachments => ceZip.Checked;

        /// <summary>The flow of a support message, which decides what "user data" means.</summary>
        public FlowsEnum? AttachOwnerDataFlow { get; private set; }

        public string ContactText { get => lContact.Text; set => lContact.Text = value; }

        public void EnableUserDataAttachmentOption() => lciUserData.Visibility = LayoutVisibility.Always;

        public void SetAttachOwnerData(FlowsEnum flow)
        {
            AttachOwnerDataFlow = flow;
            ceUserData.Checked = flow == FlowsEnum.CachedBugReport;
        }

        /// <summary>The user may add and remove files (support messages).</summary>
        public void EnableEditingAttachments()
        {
            gvAttachments.OptionsBehavior.Editable = true;
            gvAttachments.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
        }

        /// <summary>The task part of the panel is not used for invoices: the contact is hidden too.</summary>
        public void HideTaskForm() => lcgContact.Visibility = LayoutVisibility.Never;

        public void SetAttachments(Dictionary<FileInfo, string> files)
        {
            attachments.Clear();
            foreach (var f in files) attachments.Add(new AttachmentRow { FileName = f.Key.FullName, Description = f.Value });
        }

        /// <summary>The files to send: the rows of the list, and the log when the user chose to send it.</summary>
        public List<string> GetAttachmentFiles()
        {
            var files = attachments.Where(a => !string.IsNullOrEmpty(a.FileName) && File.Exists(a.FileName)).Select(a => a.FileName).ToList();
            if (lciUserData.Visibility == LayoutVisibility.Always && ceUserData.Checked && File.Exists(Log.DefaultLogFile))
                files.Add(Log.DefaultLogFile);
            return files;
        }
    }
}
