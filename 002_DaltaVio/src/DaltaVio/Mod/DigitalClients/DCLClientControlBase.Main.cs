using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DaltaVio.DX.Forms;
using DaltaVio.ORM;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using tornevo.Core.Services.AADE.DigitalClient.Validation;
using ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType;

namespace DaltaVio.Mod.DigitalClients
{
    /// <summary>
    /// The record of the digital client registry (ΨΠΕ, AADE) of one vehicle service: phase 1
    /// creates it (entry/departure: vehicle, service type, invoicing type), phase 2 adds the
    /// service data of its use case (rental, garage, parking/car wash), phase 3 completes it,
    /// phase 4 correlates it with the issued invoice. This part holds the state and the building
    /// of the use-case editors; the phases' submit logic is in DCLClientControlBase.2.cs, the
    /// visibility rules in DCLClientControlBase.cs, the designer in DCLClientControlBase.3.cs.
    /// </summary>
    public partial class DCLClientControlBase
    {
        #region State
        private LayoutControlGroup Root; // the layout's root group (made by InitializeComponent)
        // Property names of the data classes, for nameof in the static lists (DCLClientControlBase.4.cs).
        static readonly DigitalClientCreateData _nameOfData;
        static readonly DigitalClientUpdateData _nameOfUpdateData;
        // Phase-1 fields shown per invoicing type, phase-2 amount fields per invoicing type,
        // phase-3 completion fields per service type.
        static readonly Dictionary<ServiceInvoicingType, string[]> _relatedPropsPhase1;
        static readonly Dictionary<ServiceInvoicingType, string[]> _relatedPropsPhase2;
        static readonly Dictionary<ClientServiceType, string[]> _relatedPropsPhase3;

        readonly DigitalClientService _digitalClientService = new DigitalClientService();
        readonly UserInfo _userInfo = Configuration2.DCLUserInfo;
        IOut _out => Configuration.Out;
        alneria.Connectivity.ConnBase _conn => Configuration.conn;

        DigitalClientCreate _record;
        DigitalClientUpdate _recordUpdate;
        DigitalClientCreateData _createData;
        DigitalClientUpdateData _updateData;
        AADEUseCaseData _useCaseData;
        Invoice _invoiceORM;

        ClientServiceType? _currentClientServiceType;
        ServiceInvoicingType? _currentServicingType;

        // Editors by property name: the common (phase-1) ones, the phase-2 update ones, those of
        // each use case and those of each invoicing type.
        Dictionary<string, LayoutControlItem> _propertyControlsCommon = new Dictionary<string, LayoutControlItem>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, LayoutControlItem> _propertyControlsUpdate = new Dictionary<string, LayoutControlItem>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<ClientServiceType, List<KeyValuePair<string, LayoutControlItem>>> _propertyControlsUseCases = new Dictionary<ClientServiceType, List<KeyValuePair<string, LayoutControlItem>>>();
        readonly Dictionary<ServiceInvoicingType, List<KeyValuePair<string, LayoutControlItem>>> _propertyControlsServInv = new Dictionary<ServiceInvoicingType, List<KeyValuePair<string, LayoutControlItem>>>();

        /// <summary>The property names of every use case's editors (shown again in the invoicing and completion groups).</summary>
        IEnumerable<string> _propsUseCasesAll => _propertyControlsUseCases.Values.SelectMany(x => x).Select(x => x.Key).Distinct(StringComparer.OrdinalIgnoreCase);

        // Layout items this control generated (removed again when the record is shown anew).
        readonly List<BaseLayoutItem> _generatedItems = new List<BaseLayoutItem>();
        readonly HashSet<BaseEdit> _comboHooks = new HashSet<BaseEdit>();

        /// <summary>Use-case editors to a row.</summary>
        public int NumberOfColumns { get; set; } = 2;

        /// <summary>The phase the record is in (phase 1 for a new record).</summary>
        public WorkflowPhase ActivePhase => _record == null || _record.Code <= 0 ? WorkflowPhase.Phase1 : NormalizePhase(_record.ActivePhase);

        static WorkflowPhase NormalizePhase(WorkflowPhase phase) => phase switch
        {
            0 => WorkflowPhase.Phase1,
            WorkflowPhase.Registration or WorkflowPhase.Created => WorkflowPhase.Phase1,
            WorkflowPhase.InProgress => WorkflowPhase.Phase2,
            WorkflowPhase.PreparationOfProcessing => WorkflowPhase.Phase3,
            WorkflowPhase.WithHuman or WorkflowPhase.Associated => WorkflowPhase.Phase4,
            _ => phase,
        };

        /// <summary>Whether the vehicle has a foreign registration number (the "foreign" switch).</summary>
        bool _isForeignVehicleRegistrationNumber => ts_foreign?.IsOn ?? false;
        BaseEdit _isForeignVehicleEditor => ts_foreign;
        #endregion

        #region Construction
        public DCLClientControlBase()
        {
            InitializeComponent();
            if (!DesignMode)
                Wire();
        }

        /// <summary>
        /// The record of code (a new one for code 0 or less), in parentform; obj (a customer) fills
        /// the new record's customer VAT number.
        /// </summary>
        public DCLClientControlBase(Form parentform, int code, object obj) : this()
        {
            Metadata = new MetaData(this, parentform, false, false);
            DigitalClientCreate record = null;
            if (code > 0)
            {
                var r = _digitalClientService.GetClientByCode<DigitalClientCreate>(code, _userInfo);
                if (r.Finished) record = r.Object;
                else r.CheckAndShow();
            }
            Init(record);
            if (record == null && obj is Customer customer)
            {
                _createData.CustomerVatNumber = customer.AFM;
                RefreshValues(_propertyControlsCommon, _createData);
            }
        }

        void Wire()
        {
            ts_foreign.Toggled += (s, e) =>
            {
                if (_createData != null) _createData.IsForeignVehicleRegistrationNumber = ts_foreign.IsOn;
                ForeignVehicleValueChanged();
            };
            te_licensePlate.ButtonClick = async (s, e) => await te_licensePlateInner_ButtonClick(s, e);
            searchLookUpEdit1.Properties.DataSource = null;
        }
        #endregion

        #region Init
        /// <summary>
        /// Shows a record (null: a new one): builds the editors of its phase and use case, fills
        /// them and sets the buttons and groups the phase allows.
        /// </summary>
        public void Init(DigitalClientCreate record)
        {
            _record = record;
            _recordUpdate = null;
            if (record?.IdDcl is long dcl && dcl > 0)
            {
                var ru = _digitalClientService.GetClient<DigitalClientUpdate>(dcl, _userInfo);
                if (ru.Finished) _recordUpdate = ru.Object;
            }
            _createData = record != null
                ? _digitalClientService.MapRecordToCreateData(record)
                : new DigitalClientCreateData
                {
                    ClientServiceType = _userInfo?.DefaultServiceType ?? ClientServiceType.Rental,
                    Branch = _userInfo?.AccessibleBranches?.FirstOrDefault() ?? 0,
                };
            _updateData = new DigitalClientUpdateData { InitialDclId = record?.IdDcl ?? 0 };
            _currentClientServiceType = _createData.ClientServiceType ?? ClientServiceType.Rental;
            _currentServicingType = record?.ServicingType ?? ServiceInvoicingType.OneTime;

            layoutControl1.BeginUpdate();
            try
            {
                foreach (var item in _generatedItems)
                    item.Parent?.Items.Remove(item);
                _generatedItems.Clear();
                dxErrorProvider1.ClearErrors();

                _propertyControlsCommon = SetupProperties<DigitalClientCreate, DigitalClientCreateData>(_createData, new[] { lcgBasic, lcg_main }, true, true, true);
                ts_foreign.IsOn = _createData.IsForeignVehicleRegistrationNumber;
                SetupServiceTypeGroups();
                SetupCreateServiceInvoicing(lcg_TabPage_1, _createData);
                if (_recordUpdate != null)
                {
                    SetupUpdateOtherDataPhase3(lcg_complete, _updateData);
                    SetupUpdateInvoiceKind(lcg_invoiceKind, _updateData);
                }

                l_InitialDclId.Text = record?.IdDcl is long id ? $"Αρ. ΨΠΕ: {id}" : "Νέα εγγραφή";
                l_UpdateUniqueId.Text = _recordUpdate?.IdDcl is long uid ? $"Ενημέρωση: {uid}" : "";
                stepProgressBar1.SelectedItemIndex = Math.Max(0, Math.Min(3, (int)ActivePhase - 1));

                ClientServiceTypeChanged();
                ClientServicingTypeChanged();
                ForeignVehicleValueChanged();
                SetupVehicleMovementPurpose();
                SetupInvoicekind();
                UpdateButtons();
            }
            finally
            {
                layoutControl1.EndUpdate();
            }
        }
        #endregion

        #region Properties to editors
        /// <summary>
        /// Binds the editors already in groups (items whose Tag is a property name) to instance:
        /// captions and mandatory marks from TModel's attributes, values shown (setValues) and
        /// written back on every edit (subscribe).
        /// </summary>
        Dictionary<string, LayoutControlItem> SetupProperties<TModel, TData>(TData instance, LayoutControlGroup[] groups, bool subscribe, bool setValues, bool register)
        {
            var modelProps = ReflectionUtils.GetPropsWithAttr<TModel, IGroupAttributeA>(true, true);
            var result = PropertiesExtensions.AssignPropertiesToControls(modelProps, instance, groups, subscribe, setValues, dxErrorProvider1);
            var dict = new Dictionary<string, LayoutControlItem>(result, StringComparer.OrdinalIgnoreCase);
            if (register && typeof(TData) == typeof(DigitalClientUpdateData))
                foreach (var kv in dict) _propertyControlsUpdate[kv.Key] = kv.Value;
            return dict;
        }

        /// <summary>
        /// Generates in group the editors of instance's properties named in relatedProps and
        /// copyToGroup (in that order, each once), captioned from the data class's attributes, and
        /// binds them to instance.
        /// </summary>
        List<KeyValuePair<string, LayoutControlItem>> SetupPropertiesInGroup<TData>(LayoutControlGroup group, TData instance, string[] relatedProps, string[] copyToGroup = null)
            where TData : class, new()
            => SetupPropertiesInGroup<TData, TData>(group, instance, (relatedProps ?? new string[0]).Concat(copyToGroup ?? new string[0]).ToArray());

        /// <summary>
        /// The same with the captions and kinds taken from TModel (the stored record type) while
        /// the values go to instance (the data sent to AADE), matched by property name.
        /// </summary>
        List<KeyValuePair<string, LayoutControlItem>> SetupPropertiesInGroup<TModel, TData>(LayoutControlGroup group, TData instance, string[] props)
            where TModel : class
            where TData : class, new()
        {
            var names = props.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            var all = ReflectionUtils.GetPropsWithAttr<TModel, IGroupAttributeA>(false, true);
            var selected = names
                .Select(n => all.FirstOrDefault(p => string.Equals(p.Key.Name, n, StringComparison.OrdinalIgnoreCase)))
                .Where(p => p.Key != null && typeof(TData).GetProperty(p.Key.Name) != null)
                .ToDictionary(p => p.Key, p => p.Value ?? new IGroupAttributeA[0]);
            if (selected.Count == 0)
                return new List<KeyValuePair<string, LayoutControlItem>>();

            int before = group.Items.Count;
            this.CreateLayoutItemsStatic<TData>(group, instance, null, FieldTypesEnum.NormalOnly, ORMObjectUtils.PrepareModelPropertyLists(selected),
                null, false, null, null, 0, NumberOfColumns, true, null, true);
            _generatedItems.AddRange(group.Items.Skip(before));

            var bound = PropertiesExtensions.AssignPropertiesToControls(selected, instance, new[] { group }, true, true, dxErrorProvider1)
                .Where(kv => group.Items.Skip(before).Contains(kv.Value))
                .ToList();
            if (instance is DigitalClientUpdateData)
                foreach (var kv in bound) _propertyControlsUpdate[kv.Key] = kv.Value;
            return bound;
        }

        /// <summary>Shows instance's values again in the editors of fields.</summary>
        static void RefreshValues<TData>(Dictionary<string, LayoutControlItem> fields, TData instance)
        {
            foreach (var kv in fields)
            {
                var prop = typeof(TData).GetProperty(kv.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (prop != null)
                    PropertiesExtensions.HandleValue(prop, kv.Value, instance);
            }
        }

        /// <summary>
        /// The combo editor of propName among fields and its current value (null when not shown or
        /// empty). populateAfter runs now and after every change of the editor.
        /// </summary>
        (BaseEdit, T?)? GetComboBoxEditor<T>(string propName, IEnumerable<KeyValuePair<string, LayoutControlItem>> fields, Action populateAfter = null)
            where T : struct, Enum
        {
            var item = fields?.FirstOrDefault(x => string.Equals(x.Key, propName, StringComparison.OrdinalIgnoreCase)).Value;
            if (item?.Control is not BaseEdit editor)
                return null;
            if (populateAfter != null)
            {
                if (_comboHooks.Add(editor))
                    editor.EditValueChanged += (s, e) => populateAfter();
                populateAfter();
            }
            T? value = editor.EditValue switch
            {
                T t => t,
                int i when Enum.IsDefined(typeof(T), i) => (T)Enum.ToObject(typeof(T), i),
                _ => null,
            };
            return (editor, value);
        }
        #endregion

        #region Errors
        /// <summary>
        /// Marks the editors the result's errors name (by field or tag) and returns the errors no
        /// editor shows.
        /// </summary>
        List<ResultItem> ShowControlsErrors(Result result)
        {
            var remaining = new List<ResultItem>();
            var allFields = _propertyControlsCommon
                .Concat(_propertyControlsUpdate)
                .Concat(_propertyControlsUseCases.Values.SelectMany(x => x))
                .Concat(_propertyControlsServInv.Values.SelectMany(x => x))
                .ToList();
            foreach (var item in result.Items.Where(x => x != null && (x.IsError || !string.IsNullOrEmpty(x.Message))))
            {
                var name = (item.Field ?? item.Tag ?? "").Trim('[', ']', ' ');
                var field = allFields.FirstOrDefault(x => !string.IsNullOrEmpty(name) && string.Equals(x.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
                if (field != null && field.Visible)
                    SetControlError(field, item.Message2 ?? item.Message);
                else
                    remaining.Add(item);
            }
            return remaining;
        }

        void SetControlError(LayoutControlItem item, string message)
        {
            if (item?.Control != null)
                dxErrorProvider1.SetError(item.Control, message, ErrorType.Critical);
        }

        internal static void ClearControlError(DXErrorProvider provider, Control control)
        {
            if (provider != null && control != null)
                provider.SetError(control, null);
        }
        #endregion

        #region Vehicle lookup
        /// <summary>
        /// The button of the registration number: shows the registry's open record of that
        /// vehicle, if any.
        /// </summary>
        async Task te_licensePlateInner_ButtonClick(object sender, EventArgs e)
        {
            var plate = (te_licensePlate.EditValue as string ?? te_licensePlate.Text)?.Trim().ToUpperInvariant();
            if (string.IsNullOrEmpty(plate))
                return;
            var res = await Task.Run(() => _digitalClientService.SearchClients<DigitalClientCreate>(new DigitalClientSearchCriteria { VehicleRegistrationNumber = plate, MaxRecords = 20 }));
            var open = res.Finished ? res.Object?.Where(x => !x.IsCancelled).OrderByDescending(x => x.Code).FirstOrDefault() : null;
            if (open == null)
            {
                _out.ShowInfo($"Δεν υπάρχει εγγραφή για το όχημα {plate}.");
                return;
            }
            Init(open);
        }
        #endregion

        #region IUIControlChanges
        public event EventHandler<UIControl_ChangedEventArgs> UIControl_Changed;

        public void InvokeChange(UIControl_ChangedEventArgs args)
        {
            UIControl_Changed?.Invoke(this, args);
            Metadata?.SetModifiedIfNotDisabled();
        }
        #endregion

        #region Opening
        /// <summary>Opens the record of code (0: a new one) in a window of its own.</summary>
        public static void ShowCreateClientForm(int code, object obj)
        {
            using (MySimpleForm f = MetaData.CreateModalForm())
            {
                f.Text = "Ψηφιακό Πελατολόγιο";
                MetaData.OpenUserControlInModal(typeof(DCLClientControlBase), f.MyPanel, null, f, code, obj);
            }
        }

        /// <summary>Opens a new record for the customer obj (or the record of code).</summary>
        public static void ShowCreateClientForm<T>(int code, T obj) where T : ORMObject
            => ShowCreateClientForm(code, (object)obj);

        /// <summary>Opens the registry's own window (its records, search and synchronisation).</summary>
        public static void ShowDigitalClientsView()
        {
            var form = new MainRibbonForm(new DigitalClientService()) { StartPosition = FormStartPosition.CenterScreen };
            form.PlaceFormCenter(null, _Program.mainFormNew);   // (a form's default 300x300 holds neither the dashboard nor the client form)
            form.Show(_Program.mainFormNew);
        }
        #endregion
    }
}
