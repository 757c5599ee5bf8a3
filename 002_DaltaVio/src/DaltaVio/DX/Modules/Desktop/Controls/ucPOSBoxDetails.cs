/*
 * A settings widget for a POS payment terminal: a switch turns terminal use on or off, and an
 * inner group shows the terminal's IP and registered business details. The control subscribes to
 * the shared POSBox.CreditCardConn events on load and reacts to them. Discovery start and end lock
 * and unlock the inputs, and a connection change expands the group and refreshes the fields.
 * Expanding or collapsing that group resizes the hosting widget document. The switch saves
 * opt_posrequired back to the global options, and trial registrations get the whole control
 * disabled.
 */
namespace DaltaVio.DX.Modules.Desktop.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;
    using DevExpress.Utils.Svg;
    using DevExpress.XtraBars.Docking2010;
    using DevExpress.XtraBars.Docking2010.Views.Widget;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraLayout.Utils;
    using tornevo.Core;
    using tornevo.Core.API.External.POS;
    using tornevo.Core.API.Utils;
    using alneria.ORM;

    public class ucPOSBoxDetails : MyUserControl
    {
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private SimpleButton sb_discover;
        private DevExpress.XtraLayout.LayoutControlItem lcg_ip;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private MemoEdit memoEdit1;
        private DevExpress.XtraLayout.LayoutControlItem lcg_registereddetails;
        private ToggleSwitch toggleSwitch1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_content;
        private ButtonEdit textEdit1;
        private SimpleButton sb_attemtpslog;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private System.ComponentModel.IContainer components = null;

        public ucPOSBoxDetails()
        {
            this.InitializeComponent();
            this.layoutControl1.GroupExpandChanged += layoutControl1_GroupExpandChanged;

            Metadata = new MetaData(this, _Program.mainFormNew, true);
            // Trial users can see the widget but cannot change anything in it.
            Enabled = !tornevo.Core.Registration.UserRegInfo.IsTrial();
        }

        /// <summary>
        /// The document height follows the content group, so the widget grows when details are
        /// shown and shrinks when they are hidden.
        /// </summary>
        private void layoutControl1_GroupExpandChanged(object sender, DevExpress.XtraLayout.Utils.LayoutGroupEventArgs e)
        {
            if (!e.Group.Expanded)
                ToggleDocumentSize(true);
            else
                ToggleDocumentSize(false);
        }

        private void ToggleDocumentSize(bool close)
        {
            // The control must sit directly inside a WidgetContainer, because the height is set on
            // that container's Document.
            Document doc = (this.Parent as WidgetContainer).Document;

            MethodInvoker method = () =>
            {
                if (close)
                    doc.Height = 120;
                else
                    doc.Height = 230;
                doc.LayoutChanged();
            };
            // The resize is run through the main form's Invoke, because ConnectedChanged can
            // expand the group from a SafeInvoke callback.
            _Program.mainFormNew.Invoke(method);
        }

        /// <summary>
        /// The group starts collapsed and only opens once a connection is reported. An existing box
        /// is tested only when the option is on and the user is not on trial.
        /// </summary>
        private void ucPOSBoxDetails_Load(object sender, EventArgs e)
        {
            lcg_content.Expanded = false;

            POSBox.CreditCardConn.ConnectedChanged += CreditCardConn_ConnectedChanged;
            POSBox.CreditCardConn.DiscoveringStarted += CreditCardConn_DiscoveringStarted;
            POSBox.CreditCardConn.DiscoveringEnded += CreditCardConn_DiscoveringEnded;

            var opt = tornevo.Core.Configuration.options;

            // The option is read before the switch is set. If this turns the switch on, the toggle
            // handler finds opt_posrequired already true and only saves, without starting a new
            // discovery.
            toggleSwitch1.IsOn = opt.opt_posrequired && !tornevo.Core.Registration.UserRegInfo.IsTrial();

            if (opt.opt_posrequired && !tornevo.Core.Registration.UserRegInfo.IsTrial())
            {
                POSBox.CreditCardConn.GetBoxDetails();

                if (POSBox.CreditCardConn.BoxDetails is not null)
                {
                    var success = POSBox.CreditCardConn.TestConnection();
                }
            }
        }

        /// <summary>
        /// This undoes DiscoveringStarted, including for sb_attemtpslog, which the designer creates
        /// disabled.
        /// </summary>
        private void CreditCardConn_DiscoveringEnded()
        {
            _Program.SafeInvoke(a =>
            {
                sb_discover.Enabled = toggleSwitch1.Enabled = textEdit1.Enabled = sb_attemtpslog.Enabled = true;
                return null;
            });
        }

        private void CreditCardConn_DiscoveringStarted()
        {
            _Program.SafeInvoke(a =>
            {
                toggleSwitch1.Enabled = sb_discover.Enabled = textEdit1.Enabled = sb_attemtpslog.Enabled = false;
                return null;
            });
        }

        /// <summary>
        /// Setting Expanded here raises GroupExpandChanged, which makes the document 230 high.
        /// </summary>
        private void CreditCardConn_ConnectedChanged()
        {
            _Program.SafeInvoke(a =>
            {
                if (POSBox.CreditCardConn.Connected)
                    lcg_content.Expanded = true;
                RefreshUI();

                return null;
            });
        }

        public tornevo.Core.ORM.Model.BoxDetails POSDetails => POSBox.CreditCardConn.BoxDetails;

        /// <summary>
        /// Merchant info is requested before registered_details is read, so a connected box shows
        /// fresh details. If there is no box, the memo is cleared and the IP field is left
        /// unchanged.
        /// </summary>
        private void RefreshUI()
        {
            string ip = null;
            string minfo = "";
            if (POSDetails is not null)
            {
                ip = POSDetails.box_hostip;
                if (POSBox.CreditCardConn.Connected)
                {
                    POSBox.GetMerchantInfo();
                }

                minfo = POSDetails.registered_details;
            }

            _Program.SafeInvoke(a =>
            {
                (lcg_registereddetails.Control as MemoEdit).EditValue = minfo;
                if (ip is not null)
                    (lcg_ip.Control as TextEdit).EditValue = ip;

                return null;
            });
        }

        /// <summary>
        /// A typed IP is tested directly. An empty or blank field falls back to automatic
        /// discovery, and safe mode skips both.
        /// </summary>
        private void Discover()
        {
            if (tornevo.Core.Configuration.InSafeMode)
                return;

            var ipaddr = (lcg_ip.Control as TextEdit).EditValue as string;
            if (!string.IsNullOrWhiteSpace(ipaddr))
            {
                POSBox.CreditCardConn.TestConnection(ipaddr, 0, true);
            }
            else
            {
                POSBox.CreditCardConn.Discover();
            }
        }

        private void sb_discover_Click(object sender, EventArgs e)
        {
            Discover();
        }

        /// <summary>
        /// Discovery starts only on an off-to-on change, and Forget runs only on an on-to-off
        /// change. Either way the option is saved and stored back into Configuration.options.
        /// </summary>
        private void toggleSwitch1_EditValueChanged(object sender, EventArgs e)
        {
            var opt = tornevo.Core.Configuration.options;

            if (toggleSwitch1.IsOn)
            {
                if (!opt.opt_posrequired)
                {
                    Discover();
                }

                opt.opt_posrequired = true;
            }
            else
            {
                if (opt.opt_posrequired)
                {
                    POSBox.CreditCardConn.Forget();
                }

                opt.opt_posrequired = false;
                lcg_content.Expanded = false;
            }

            opt.Save(false, true, false, null, null);
            tornevo.Core.Configuration.options = opt;
        }

        /// <summary>
        /// Clearing the IP makes the next Discover use automatic discovery.
        /// </summary>
        private void textEdit1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            textEdit1.EditValue = null;
        }

        /// <summary>
        /// Each click overwrites attempts_pos.txt in app_dir with the attempted hosts and then
        /// opens that file.
        /// </summary>
        private void sb_attemtpslog_Click(object sender, EventArgs e)
        {
            string path = System.IO.Path.Combine(tornevo.Core.Configuration.app_dir, "attempts_pos.txt");
            System.IO.File.WriteAllText(path, POSBox.CreditCardConn.AttemptedHostsTextResult());

            ProcessUtils.StartProcess(path);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The control itself starts hidden, and the attempts-log button and its layout item start
        /// disabled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucPOSBoxDetails));
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            sb_attemtpslog = new SimpleButton();
            toggleSwitch1 = new ToggleSwitch();
            memoEdit1 = new MemoEdit();
            sb_discover = new SimpleButton();
            textEdit1 = new ButtonEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            lcg_content = new DevExpress.XtraLayout.LayoutControlGroup();
            lcg_registereddetails = new DevExpress.XtraLayout.LayoutControlItem();
            lcg_ip = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)toggleSwitch1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)memoEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_content).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_registereddetails).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_ip).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(sb_attemtpslog);
            layoutControl1.Controls.Add(toggleSwitch1);
            layoutControl1.Controls.Add(memoEdit1);
            layoutControl1.Controls.Add(sb_discover);
            layoutControl1.Controls.Add(textEdit1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(374, 160);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // sb_attemtpslog
            // 
            sb_attemtpslog.BackgroundImageLayout = ImageLayout.None;
            sb_attemtpslog.Enabled = false;
            sb_attemtpslog.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("sb_attemtpslog.ImageOptions.Image");
            sb_attemtpslog.Location = new System.Drawing.Point(337, 58);
            sb_attemtpslog.Name = "sb_attemtpslog";
            sb_attemtpslog.Size = new System.Drawing.Size(25, 22);
            sb_attemtpslog.StyleController = layoutControl1;
            sb_attemtpslog.TabIndex = 8;
            sb_attemtpslog.Click += sb_attemtpslog_Click;
            // 
            // toggleSwitch1
            // 
            toggleSwitch1.AutoSizeInLayoutControl = true;
            toggleSwitch1.Location = new System.Drawing.Point(276, 7);
            toggleSwitch1.Name = "toggleSwitch1";
            toggleSwitch1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            toggleSwitch1.Properties.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            toggleSwitch1.Properties.Appearance.BorderColor = System.Drawing.Color.Transparent;
            toggleSwitch1.Properties.Appearance.Options.UseBackColor = true;
            toggleSwitch1.Properties.Appearance.Options.UseBorderColor = true;
            toggleSwitch1.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.Transparent;
            toggleSwitch1.Properties.AppearanceDisabled.BackColor2 = System.Drawing.Color.Transparent;
            toggleSwitch1.Properties.AppearanceDisabled.BorderColor = System.Drawing.Color.Transparent;
            toggleSwitch1.Properties.AppearanceDisabled.Options.UseBackColor = true;
            toggleSwitch1.Properties.AppearanceDisabled.Options.UseBorderColor = true;
            toggleSwitch1.Properties.OffText = "ΟΧΙ";
            toggleSwitch1.Properties.OnText = "ΝΑΙ";
            toggleSwitch1.Size = new System.Drawing.Size(91, 24);
            toggleSwitch1.StyleController = layoutControl1;
            toggleSwitch1.TabIndex = 7;
            toggleSwitch1.EditValueChanged += toggleSwitch1_EditValueChanged;
            // 
            // memoEdit1
            // 
            memoEdit1.Enabled = false;
            memoEdit1.Location = new System.Drawing.Point(12, 100);
            memoEdit1.Name = "memoEdit1";
            memoEdit1.Properties.LinesCount = 6;
            memoEdit1.Properties.ReadOnly = true;
            memoEdit1.Properties.WordWrap = false;
            memoEdit1.Size = new System.Drawing.Size(350, 48);
            memoEdit1.StyleController = layoutControl1;
            memoEdit1.TabIndex = 6;
            // 
            // sb_discover
            // 
            sb_discover.Location = new System.Drawing.Point(197, 58);
            sb_discover.Name = "sb_discover";
            sb_discover.Size = new System.Drawing.Size(136, 22);
            sb_discover.StyleController = layoutControl1;
            sb_discover.TabIndex = 5;
            sb_discover.Text = "Προσπάθεια σύνδεσης";
            sb_discover.Click += sb_discover_Click;
            // 
            // textEdit1
            // 
            textEdit1.Location = new System.Drawing.Point(85, 58);
            textEdit1.Name = "textEdit1";
            textEdit1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Delete) });
            textEdit1.Properties.Mask.EditMask = "(([0-1]?[0-9]{1,2}\\.)|(2[0-4][0-9]\\.)|(25[0-5]\\.)){3}(([0-1]?[0-9]{1,2})|(2[0-4][\"0-9])|(25[0-5]))";
            textEdit1.Properties.Mask.MaskType = MaskType.RegEx;
            textEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
            textEdit1.Properties.NullValuePrompt = "Αυτόματη εύρεση";
            textEdit1.Properties.NullValuePromptShowForEmptyValue = true;
            textEdit1.Size = new System.Drawing.Size(108, 20);
            textEdit1.StyleController = layoutControl1;
            textEdit1.TabIndex = 4;
            textEdit1.ButtonClick += textEdit1_ButtonClick;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, lcg_content });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AutoSize;
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            layoutControlGroup1.Size = new System.Drawing.Size(374, 160);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = toggleSwitch1;
            layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(364, 28);
            layoutControlItem2.Text = "Θα χρησιμοποιήσω Τερματικό Πληρωμών POS";
            layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem2.TextSize = new System.Drawing.Size(219, 13);
            layoutControlItem2.TextToControlDistance = 5;
            // 
            // lcg_content
            // 
            lcg_content.ExpandButtonVisible = true;
            lcg_content.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { lcg_registereddetails, lcg_ip, layoutControlItem1, layoutControlItem3 });
            lcg_content.Location = new System.Drawing.Point(0, 28);
            lcg_content.Name = "lcg_content";
            lcg_content.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            lcg_content.Size = new System.Drawing.Size(364, 122);
            lcg_content.TextVisible = false;
            // 
            // lcg_registereddetails
            // 
            lcg_registereddetails.Control = memoEdit1;
            lcg_registereddetails.Location = new System.Drawing.Point(0, 26);
            lcg_registereddetails.Name = "lcg_registereddetails";
            lcg_registereddetails.Size = new System.Drawing.Size(354, 68);
            lcg_registereddetails.Text = "Δηλωμένα Στοιχεία Επιχείρησης";
            lcg_registereddetails.TextLocation = DevExpress.Utils.Locations.Top;
            lcg_registereddetails.TextSize = new System.Drawing.Size(150, 13);
            // 
            // lcg_ip
            // 
            lcg_ip.Control = textEdit1;
            lcg_ip.Location = new System.Drawing.Point(0, 0);
            lcg_ip.Name = "lcg_ip";
            lcg_ip.Size = new System.Drawing.Size(185, 26);
            lcg_ip.Text = "IP τερματικού:";
            lcg_ip.TextSize = new System.Drawing.Size(70, 13);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = sb_discover;
            layoutControlItem1.Location = new System.Drawing.Point(185, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(140, 26);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = sb_attemtpslog;
            layoutControlItem3.Enabled = false;
            layoutControlItem3.Location = new System.Drawing.Point(325, 0);
            layoutControlItem3.MaxSize = new System.Drawing.Size(29, 0);
            layoutControlItem3.MinSize = new System.Drawing.Size(29, 26);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(29, 26);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.Text = " ";
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // ucPOSBoxDetails
            // 
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Visible = false;
            Controls.Add(layoutControl1);
            Name = "ucPOSBoxDetails";
            Size = new System.Drawing.Size(374, 160);
            Load += ucPOSBoxDetails_Load;
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)toggleSwitch1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)memoEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcg_content).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcg_registereddetails).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcg_ip).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ResumeLayout(false);
        }
    }
}
