/*
 * Composite control that either leaves an optional lookup value unset, shown as an off toggle
 * (switch or checkbox), or shows a LookUpEdit for picking a value. The showControl flag is the
 * shared state. The toggle handler, the lookup handler and the EditValue and ShowControl setters
 * each change it and then call UpdateControlVisibility, which brings the visible child and the
 * toggle's checked state into line. The isUpdating flag wraps the code's own writes to the child
 * editors, so the change events those writes fire return early instead of re-running the logic.
 * Owners listen to this control's own EditValueChanged event rather than the children's.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using tornevo.Core.API;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using static DaltaVio.DX.Controls.OptionalDropdown;

namespace DaltaVio.DX.Controls
{
    [ToolboxItem( true )]
    [DesignerCategory( "code" )]
    public class OptionalDropdown : DevExpress.XtraEditors.XtraUserControl
    {
        private DevExpress.XtraEditors.LookUpEdit lookupEdit;
        private DevExpress.XtraEditors.ToggleSwitch toggleSwitch;
        private DevExpress.XtraEditors.CheckEdit checkEdit;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// When false, EditValue reads as null whatever the lookup holds, and the lookup is hidden.
        /// </summary>
        private bool showControl = false;
        private ToggleKindEnum toggleKind = ToggleKindEnum.Checkbox;
        private bool hideToggleWhenOn = false;
        /// <summary>
        /// Reentrancy guard shared by every setter and handler. While it is true, the child change
        /// handlers and the EditValue setter return immediately.
        /// </summary>
        private bool isUpdating = false;
        /// <summary>
        /// Applied only when the user switches the toggle on while the lookup is empty.
        /// </summary>
        private object defaultItemValue = null;
        private System.ComponentModel.IContainer components = null;

        public OptionalDropdown()
        {
            this.InitializeComponent();


            // The handlers are wired only at run time, so the designer never runs the show/hide
            // logic.
            if ( !IsInDesignMode() )
            {
                lookupEdit.EditValueChanged += LookupEdit_EditValueChanged;
                toggleSwitch.EditValueChanged += ToggleControl_EditValueChanged;
                checkEdit.EditValueChanged += ToggleControl_EditValueChanged;
            }

 
            // Applies toggleKind, whose field default is Checkbox, so the checkbox shows and the
            // switch that InitializeComponent made visible is hidden.
            UpdateControlVisibility();
        }
        private void LookupEdit_VisibleChanged( object sender , EventArgs e )
        {
           
        }
        #region Public Properties
        [Category( "Data" )]
        [Browsable( true )]
        [Description( "Gets or sets the edit value of the control." )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public object EditValue
        {
            get => showControl ? lookupEdit?.EditValue : null;
            set
            {
                // A write that arrives during another update is dropped silently, including a
                // write from an EditValueChanged subscriber reacting to this control.
                if ( isUpdating ) return;
                isUpdating = true;

                try
                {
                    if ( lookupEdit != null )
                        lookupEdit.EditValue = value;

                    // Example: setting 5 while hidden stores 5 and flips ShowControl on, which
                    // shows the lookup and raises EditValueChanged. Setting 7 while shown stores 7
                    // but raises nothing, because showControl does not change.
                    ShowControl = value != null;
                }
                finally
                {
                    isUpdating = false;
                }
            }
        }

        [Category( "Behavior" )]
        [DefaultValue( false )]
        [Description( "Determines whether the LookUpEdit is visible. When false, a toggle control is shown." )]
        public bool ShowControl
        {
            get => showControl;
            set
            {
                if ( showControl != value )
                {
                    showControl = value;

                    // Clearing is skipped inside an update, because the EditValue setter has
                    // already written the value it wants.
                    if ( !showControl && !isUpdating )
                    {
                        isUpdating = true;
                        try
                        {
                            if ( lookupEdit != null )
                                lookupEdit.EditValue = null;
                        }
                        finally
                        {
                            isUpdating = false;
                        }
                    }


                    UpdateControlVisibility();
                    // Raised only when the shown state actually changes.
                    OnEditValueChanged();
                }
            }
        }

        [Category( "Behavior" )]
        [DefaultValue( ToggleKindEnum.ToggleSwitch )]
        [Description( "Determines which toggle control type to display when ShowControl is false." )]
        public ToggleKindEnum ToggleKind
        {
            get => toggleKind;
            set
            {
                if ( toggleKind != value )
                {
                    toggleKind = value;
                    UpdateControlVisibility();
                }
            }
        }

        [Category( "Behavior" )]
        [DefaultValue( false )]
        [Description( "Determines whether the toggle control is hidden when ShowControl is true. When false, the toggle remains visible." )]
        public bool HideToggleWhenOn
        {
            get => hideToggleWhenOn;
            set
            {
                if ( hideToggleWhenOn != value )
                {
                    hideToggleWhenOn = value;
                    UpdateControlVisibility();
                }
            }
        }

        [Category( "Data" )]
        [DefaultValue( null )]
        [Description( "The default value to select when the toggle is turned ON and the LookUpEdit appears." )]
        public object DefaultItemValue
        {
            get => defaultItemValue;
            set => defaultItemValue = value;
        }

        //-------------------------------------------------------
        // Exposed Controls in the Designer
        //-------------------------------------------------------
        [Browsable( true )]
        [Category( "Controls" )]
        [Description( "Provides access to the LookUpEdit control properties." )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public DevExpress.XtraEditors.LookUpEdit LookupEditControl => lookupEdit;

        [Browsable( true )]
        [Category( "Controls" )]
        [Description( "Provides access to the ToggleSwitch control properties." )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public DevExpress.XtraEditors.ToggleSwitch ToggleSwitchControl => toggleSwitch;
        [Browsable( true )]
        [Category( "Controls" )]
        [Description( "Provides access to the CheckEdit control properties." )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public DevExpress.XtraEditors.CheckEdit CheckEditControl => checkEdit;

        #endregion

        public void UpdateControlVisibility()
        {
            if ( lookupEdit is null || toggleSwitch is null || checkEdit is null)
                return;
            // LookUpEdit visibility
            lookupEdit.Visible = showControl;

            // Toggle visibility and value
            bool showToggle = !showControl || !hideToggleWhenOn;
            if(showToggle)
            {

                toggleSwitch.Visible = toggleKind == ToggleKindEnum.ToggleSwitch;
                checkEdit.Visible = toggleKind == ToggleKindEnum.Checkbox;

                // The previous guard value is restored rather than set to false, because callers
                // that already hold the guard must still hold it after this returns.
                bool wasUpdating = isUpdating;
                isUpdating = true;
  
                try
                {
                    // The toggle reads on only when the lookup is shown and has a value.
                    bool toggleValue = showControl && EditValue is not null;
                    if (toggleKind == ToggleKindEnum.ToggleSwitch)
                    {
                        // A null switch value counts as off.
                        bool current = (bool)( toggleSwitch.EditValue ?? false );

                        if ( current != toggleValue )
                            toggleSwitch.EditValue = toggleValue;
                    }
                    else
                    {
                        if ( checkEdit.Checked != toggleValue )
                            checkEdit.Checked = toggleValue;
                    }

                }
                finally
                {
                    isUpdating = wasUpdating;
                }
            }
            else
            {
                toggleSwitch.Visible = false;
                checkEdit.Visible = false;
            }



        }
        //-------------------------------------------------------
        // Events
        //-------------------------------------------------------
        [Category( "Property Changed" )]
        [Description( "Occurs when the EditValue property changes." )]
        public event EventHandler EditValueChanged;

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke( this , EventArgs.Empty );
        }
        //-------------------------------------------------------
        // Private Event Handlers
        //-------------------------------------------------------
        private void LookupEdit_EditValueChanged( object sender , EventArgs e )
        {
            if ( isUpdating ) return;

            isUpdating = true;
            try
            {
                // If there's a valid value in the LookUpEdit, show the control.
                bool newShowControl = lookupEdit.EditValue != null;
                // Picking a value shows the control, and clearing it hides the control. The event
                // is raised even when the shown state does not change, so value-to-value changes
                // also reach subscribers.
                if ( showControl != newShowControl )
                {
                    showControl = newShowControl;
                    UpdateControlVisibility();
                }

                // Always raise the event to notify about value change
                OnEditValueChanged();
            }
            finally
            {
                isUpdating = false;
            }
        }

        private void ToggleControl_EditValueChanged( object sender , EventArgs e )
        {
            if ( isUpdating ) return;

            isUpdating = true;
            try
            {
                bool toggleValue = false;

                // Both toggle kinds share this handler, so the sender tells which editor's value
                // to read.
                if( sender == toggleSwitch)
                {
                    toggleValue = (bool)( toggleSwitch.EditValue ?? false );
                }else if( sender == checkEdit)
                {
                    toggleValue = checkEdit.Checked;
                }


                // Only a real change of state acts. An on while already shown, or an off while
                // already hidden, raises nothing.
                if ( toggleValue && !showControl )
                {
                    // Show the control and set its EditValue if not already set.
                    showControl = true;
                    // A value already in the lookup is kept, and DefaultItemValue fills in only
                    // when the lookup is empty.
                    if ( lookupEdit != null && lookupEdit.EditValue == null && defaultItemValue != null)
                        lookupEdit.EditValue = defaultItemValue;

                    UpdateControlVisibility();
                    OnEditValueChanged();
                }
                else if ( !toggleValue && showControl )
                {
                    // Hide the control and clear its value.
                    showControl = false;
                    // Switching off clears the lookup, so EditValue reads null both before and
                    // after the control is hidden again.
                    if ( lookupEdit != null )
                        lookupEdit.EditValue = null;

                    UpdateControlVisibility();
                    OnEditValueChanged();
                }
  
            }
            finally
            {
                isUpdating = false;
            }
        }

        private bool IsInDesignMode()
        {
            // LicenseManager is the check that works inside the constructor, where Site is not yet
            // assigned and DesignMode is still false.
            return System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime
                || ( Site != null && Site.DesignMode )
                || DesignMode;
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Both toggles share cell (0,0) of an auto-sized first column, and UpdateControlVisibility
        /// keeps at most one of them visible. The lookup fills the second column, which takes the
        /// remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lookupEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.toggleSwitch = new DevExpress.XtraEditors.ToggleSwitch();
            this.checkEdit = new DevExpress.XtraEditors.CheckEdit();
            this.tableLayoutPanel1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.lookupEdit.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.toggleSwitch.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.checkEdit.Properties ) ).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle() );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent , 100F ) );
            this.tableLayoutPanel1.Controls.Add( this.lookupEdit , 1 , 0 );
            this.tableLayoutPanel1.Controls.Add( this.toggleSwitch , 0 , 0 );
            this.tableLayoutPanel1.Controls.Add( this.checkEdit , 0 , 0 );
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point( 0 , 0 );
            this.tableLayoutPanel1.Margin = new Padding( 0 );
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent , 100F ) );
            this.tableLayoutPanel1.Size = new Size( 150 , 25 );
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lookupEdit
            // 
            this.lookupEdit.Dock = DockStyle.Fill;
            this.lookupEdit.Location = new Point( 0 , 0 );
            this.lookupEdit.Margin = new Padding( 3 , 0 , 0 , 0 );
            this.lookupEdit.Name = "lookupEdit";
            this.lookupEdit.Properties.Buttons.AddRange( new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)} );
            this.lookupEdit.TabIndex = 0;
            this.lookupEdit.Visible = false;
            // 
            // toggleSwitch
            // 
            this.toggleSwitch.Dock = DockStyle.Fill;
            this.toggleSwitch.Location = new Point( 0 , 0 );
            this.toggleSwitch.Margin = new Padding( 0 );
            this.toggleSwitch.Name = "toggleSwitch";
            this.toggleSwitch.Properties.AutoWidth = true;
            this.toggleSwitch.Properties.OffText = "Off";
            this.toggleSwitch.Properties.OnText = "On";
            this.toggleSwitch.TabIndex = 1;
            this.toggleSwitch.Visible = true;
            // 
            // checkEdit
            // 
            this.checkEdit.Dock = DockStyle.Fill;
            this.checkEdit.Location = new Point( 0 , 0 );
            this.checkEdit.Margin = new Padding( 0 );
            this.checkEdit.Name = "checkEdit";
            this.checkEdit.Properties.AutoWidth = true;
            this.checkEdit.Properties.Caption = "";
            this.checkEdit.TabIndex = 2;
            this.checkEdit.Visible = false;
            // 
            // OptionalDropdown
            // 
            this.AutoScaleDimensions = new SizeF( 6F , 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add( this.tableLayoutPanel1 );
            this.Name = "OptionalDropdown";
            this.Size = new Size( 150 , 25 );
            this.tableLayoutPanel1.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.lookupEdit.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.toggleSwitch.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.checkEdit.Properties ) ).EndInit();
            this.ResumeLayout( false );
        }

    }
}
