/*
 * Drives the POS-terminal section of an options form. It shows the terminals held by the payments
 * context as tiles, lets the user add or delete a provider connection, edit a tile's second line
 * and mark one terminal as selected, and saves per-provider settings. InitPaymentProviders must
 * run first: it hides the layout group when POS processing is off, loads tiles through
 * UpdateUIPaymentProviders, configures the tile view and attaches the group, button and
 * double-click handlers. UpdateUIPaymentProviders merges saved user settings into the live
 * POSTerminal objects before building tiles, and SavePOSTerminalValues writes tile state back
 * under the same option key. Edits only mark MetaData modified; persistence happens in
 * SavePOSTerminalValues.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Storage;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests.Provider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.ORM.Model.myDATA;
using DevExpress.Data.Helpers;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Modules.Reports;
using System.Windows.Forms;
using DaltaVio.DX.Forms;
using tornevo.Core.Output;
using tornevo.Core.API.POS;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.Model.POS;
using tornevo.Core.ProviderService.NSPs;

namespace DaltaVio
{
    public class OptionsFormPOSPayments
    {
        /// <summary>
        /// A new filtered list is built on every access, so each call re-reads the payments context
        /// and keeps only POSTerminal entries; the result is null when the context has no device
        /// collection.
        /// </summary>
        private List<POSTerminal> POSDevices
        {
            get
            {
                return Configuration.PaymentsContext.POSDevices?.OfType<POSTerminal>().ToList();
            }
        }

        /// <summary>
        /// Only stores the controls and form metadata; nothing is loaded or wired until
        /// InitPaymentProviders is called.
        /// </summary>
        public OptionsFormPOSPayments(LayoutControlGroup lcg_posmanagers, GridControl gc_posmanagers, Form parentForm, MetaData metaData)
        {
            Lcg_posmanagers = lcg_posmanagers;
            Gc_posmanagers = gc_posmanagers;
            ParentForm = parentForm;
            MetaData = metaData;
        }


        #region Properties

        public GridControl Gc_posmanagers { get; private set; }

        public Form ParentForm { get; }

        public MetaData MetaData { get; }

        public LayoutControlGroup Lcg_posmanagers { get; private set; }

        #endregion

        /// <summary>
        /// Deletes this provider's stored API credentials for the current stage, detaches terminals
        /// from that provider's transaction managers, then rebuilds the tiles. A null store is
        /// recorded as an error, but manager clearing and the refresh still run. Any exception is
        /// logged and returned inside the Result rather than thrown.
        /// </summary>
        private async Task<Result> RemovePaymentsProviderCredsFromStore(PaymentsNSPsEnum providerNSP, Tlk.API.Licensing.AppCredentialsStore store)
        {
            Result r = new Result();
            try
            {
                if (store != null)
                {
                    // The stage follows the testing-endpoint flag, so only credentials for the
                    // stage in use are removed and the other stage's entries stay in the store.
                    var mode = Configuration.APIClientTestingEndpoint ? StageEnum.Testing : StageEnum.Production;
                    var creds = store.GetAll(x => x.Stage == mode && x.ServiceKind == ServiceKindEnum.API && x is PaymentsProviderCredentials).Cast<PaymentsProviderCredentials>()
                        .Where(x => x.Provider == providerNSP).ToList();
                    foreach (var cred in creds)
                        await store.Delete(cred, true);
                }
                else
                {
                    r.AddError("RemovePaymentsProviderCredsFromStore: AppCredentialsStore is null.");
                }

                // With no payments context an empty list is used, so the loop below simply does
                // nothing.
                var currentManagers = Configuration.PaymentsContext?.GetManagersOfNsp<IPosTransactionManager>() ?? new List<IPosTransactionManager>();
                var providerNSPManagers = currentManagers.Where(x => x.PaymentProviderNSP == providerNSP).ToList();
                foreach (var manager in providerNSPManagers)
                {
                    // Both the list and the single terminal are cleared so no manager of this
                    // provider keeps pointing at a terminal after its connection is removed.
                    manager.PosTerminals = null;
                    manager.PosTerminal = null;
                }

                await UpdateUIPaymentProviders();
            }
            catch (Exception e)
            {
                Log.Exc(e);
                r.AddException(e);
                return r;
            }

            return r;
        }

        /// <summary>
        /// Refreshes the payment managers, copies saved CashRegisterId and Selected values onto
        /// matching live terminals, then pushes tile items to the grid. It returns true on every
        /// path; a failed manager update, or no terminals, shows up only as a null grid data
        /// source.
        /// </summary>
        private async Task<bool> UpdateUIPaymentProviders()
        {
            POSTerminalBase[] posTerminals = null;
            List<TileViewItemPOSTerminal> datasource = null;

            var res_updateManagers = await PosTransactionManagers.UpdatePaymentManagers(Configuration.AppCredentialsStore);

            // Both a finished update and a non-null result object are required; otherwise the grid
            // is cleared.
            if (res_updateManagers.Finished && res_updateManagers.Object != null)
            {
                #region Get data from user settings

                // Grouping by provider means each provider's saved settings are read once. For
                // example, two terminals of provider A and one of provider B give two reads, not
                // three.
                var grouped = POSDevices.Select(x => new POSTerminalBase(x)).GroupBy(x => x.PaymentsNSP);
                foreach (var g in grouped)
                {
                    var userSettings = Configuration2.options.GetItemValue(g.Key, OptCommonItems.POSTerminal_UserSettings);

                    // The deserialized array is assigned inside the condition; a missing setting
                    // or a failed deserialize skips the group without error.
                    if (userSettings != null && (posTerminals = JsonUtils.Deserialize<POSTerminalBase[]>(userSettings)?.Object) != null)
                    {
                        foreach (var p in posTerminals)
                        {
                            // The match is by TerminalId over all devices, not only those of the
                            // current group, and saved entries whose terminal no longer exists are
                            // ignored.
                            var posTerminal = POSDevices.FirstOrDefault(x => x.TerminalId == p.TerminalId);
                            if (posTerminal != null)
                            {
                                // A saved null CashRegisterId leaves the live value unchanged,
                                // while Selected is always overwritten by the saved value.
                                if (p.CashRegisterId != null)
                                    posTerminal.CashRegisterId = p.CashRegisterId;

                                posTerminal.Selected = p.Selected;
                            }
                        }
                    }

                    // Reset so a group whose settings fail to load does not reuse the previous
                    // group's array.
                    posTerminals = null;
                }
                #endregion

                #region Populate grid

                // Ordering on a bool puts false before true, so the selected terminal ends up last
                // among the tiles.
                var tileitems = TileViewItemPOSTerminal.Select(POSDevices.OrderBy(x => x.Selected).ToList());
                // An empty tile list is passed on as null rather than as an empty list.
                if (tileitems.Any())
                {
                    datasource = tileitems;
                }
                else
                {
                    datasource = null;
                }
            }
            else
                datasource = null;

            // Runs on every path, so a failed refresh still clears the grid instead of leaving
            // stale tiles.
            SetPOSDatasource(datasource);

            #endregion


            return true;
        }

        /// <summary>
        /// The grid is updated through the UI thread because callers reach this from async
        /// continuations and background callbacks.
        /// </summary>
        private void SetPOSDatasource(List<TileViewItemPOSTerminal> tileitems)
        {
            UIThreadHelper.ExecuteOnUIThread(() =>
            {
                Gc_posmanagers.DataSource = tileitems;
                Gc_posmanagers.RefreshDataSource();
            });
        }

        /// <summary>
        /// Sets up the section once per form. The group is hidden when POS processing is disabled,
        /// but data loading and handler wiring still run.
        /// </summary>
        public void InitPaymentProviders()
        {
            if (!Configuration.EnablePOSProcessing)
            {
                Lcg_posmanagers.Visibility = LayoutVisibility.Never;
                foreach (LayoutControlItem lci in Lcg_posmanagers.Items.OfType<LayoutControlItem>())
                {
                    lci.ContentVisible = false;
                    lci.Visibility = LayoutVisibility.Never;
                }
            }

            try
            {
                // The first load blocks while keeping the UI responsive; a failure is only logged,
                // so the form still opens with whatever the grid holds.
                var init = AsyncHelperUI.BlockingWithUIUpdate(() => UpdateUIPaymentProviders(), false);
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
            }


            // Terminals of the default providers supply the group headers, including providers
            // that have no connected device yet.
            var posTerminalBases = PosTransactionManagers.GetPOSTerminalsFromDefaultPaymentProviders();

            IEnumerable<POSTerminal> someProviders = posTerminalBases?.OfType<POSTerminal>();

            // The tile view is created on the UI thread and returned so the handlers below can be
            // attached to it.
            TileView tileView = UIThreadHelper.ExecuteOnUIThread(() =>
            {
                var doc = TileViewControl.Configure<TileViewItemPOSTerminal>(Gc_posmanagers, System.Windows.Forms.Orientation.Vertical, 2, 200, 120, "Δεν υπάρχουν συνδέσεις με τερματικά POS.");
                var tileView = doc.Control as TileView;

                // The handler is detached before it is attached so that calling
                // InitPaymentProviders again does not subscribe it twice.
                TileViewControl.SelectedChanged -= TileViewControl_SelectedChanged;
                TileViewControl.SelectedChanged += TileViewControl_SelectedChanged;

                // Sorting descending on the Contains test puts providers that already have devices
                // first, ahead of providers with no connections.
                var nspOfAddedDevices = POSDevices.Select(x => x.ProviderNSP);
                var nspOfSomeProviders = someProviders.Select(x => (
                    NSP: x.ProviderNSP,
                    x.ProviderNSPName
                )).OrderByDescending(x => nspOfAddedDevices.Contains(x.NSP)).ToArray();
                // Each provider group gets two actions, new connection and delete connection, each
                // receiving that group's provider value.
                TileViewControl.SetupGroup(tileView, nspOfSomeProviders,
                    ("Νέα σύνδεση", new Action<PaymentsNSPsEnum>((PaymentsNSPsEnum groupItem) =>
                    {
                        var e = groupItem.GetEnumAttr<PaymentsNSPsAttribute>();
                        // A provider whose IsEnabled attribute holds a result is treated as
                        // unavailable. The user gets a coming-soon message when the reason has
                        // ComingSoon without Blocked, otherwise the result's own message, and no
                        // connection is attempted.
                        if (e.IsEnabled is ResultItem<ProviderReasonEnum> res_isenabled)
                        {
                            var reason = res_isenabled.GetObject<ProviderReasonEnum>();
                            var reasonStr = "";
                            if (!reason.HasFlag(ProviderReasonEnum.Blocked) && reason.HasFlag(ProviderReasonEnum.ComingSoon))
                                reasonStr = "Η εφαρμογή θα προσφέρει σύντομα τη δυνατότητα σύνδεσης με τα τερματικά του παρόχου `" + e.Name + "`";
                            else
                                reasonStr = res_isenabled.Message;

                            Configuration.Out.ShowAlert(ParentForm, "Σύνδεση με πάροχο πληρωμών.", reasonStr);
                            return;
                        }

                        // Credentials are checked with saving to the database turned off, then the
                        // tiles are refreshed without blocking the UI.
                        Configuration.Out.LoadingApp();
                        InvoiceDocReport.CheckProviderCredentials(true, groupItem, saveToDb: false);
                        var updateResult = AsyncHelperUI.NonBlockingWithUIUpdate([AsyncExecutionOptions(AsyncExecutionOptions.NonBlocking)] () => UpdateUIPaymentProviders());
                    })),
                    ("Διαγραφή σύνδεσης", new Action<PaymentsNSPsEnum>((PaymentsNSPsEnum groupItem) =>
                    {
                        // Option values are cleared first; their errors are only logged, so
                        // credential removal still runs.
                        var clearResult = ClearNSPConnections(groupItem);
                        if (clearResult.HasErrors)
                        {
                            Log.WriteLine(clearResult.ErrorsToString);
                        }
                        var removeResult = AsyncHelperUI.NonBlockingWithUIUpdate([AsyncExecutionOptions(AsyncExecutionOptions.NonBlocking)] () => RemovePaymentsProviderCredsFromStore(groupItem, Configuration.AppCredentialsStore));
                    }))
                );

                return tileView;
            });


            #region Group button actions
            // Only a group button tagged "refresh" is handled; other buttons are ignored.
            Lcg_posmanagers.CustomButtonClick += (object o, DevExpress.XtraBars.Docking2010.BaseButtonEventArgs e) =>
            {
                if (e.Button is DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton gbb && gbb.Tag is string btnTag)
                {
                    if (btnTag == "refresh")
                    {
                        List<(PaymentsNSPsAttribute attr, PaymentsNSPsEnum nsp)> providers = PosTransactionManagers.GetDefaultPaymentProviders();
                        // A provider counts as enabled when IsEnabled is null, which also includes
                        // providers whose attribute itself is null.
                        var enabledProviders = providers.Where(x => x.attr?.IsEnabled == null).ToList();
                        // With no enabled providers nothing is checked and the tiles are not
                        // refreshed.
                        if (enabledProviders != null && enabledProviders.Count > 0)
                        {
                            foreach (var prov in enabledProviders)
                            {
                                InvoiceDocReport.CheckProviderCredentials(false, prov.nsp, saveToDb: false);
                            }

                            var store = Configuration.AppCredentialsStore;
                            var updateResult = AsyncHelperUI.NonBlockingWithUIUpdate([AsyncExecutionOptions(AsyncExecutionOptions.NonBlocking)] () => UpdateUIPaymentProviders());
                        }
                    }
                }
            };
            #endregion

            #region Grid view double-click action
            // The edited item is the focused row of the view; the event arguments are not used.
            tileView.ItemDoubleClick += (object s, TileViewItemClickEventArgs e) =>
            {
                var item = tileView.GetFocusedRow() as TileViewItemPOSTerminal;
                var doUnitTestSmall = false;
                if (!doUnitTestSmall)
                {
                    // The edit runs on the modal form's thread so the input box is shown from the
                    // UI thread.
                    FormUtils.InvokeIfRequired(MetaData.ModalForm, async () =>
                    {
                        var currentId = item.Line2;
                        var cashRegisterId = await Configuration.Out.ShowInputBox("Δώστε τη φιλική ονομασία του τερματικού POS", "Επεξεργασία τερματικού POS", currentId
                            , OutChoices.OKCancel
                            , new InputRequirement(true));
                        // A null answer means the user cancelled, and the tile is left unchanged.
                        // Otherwise only the tile text changes and the form is marked modified; it
                        // is stored later by SavePOSTerminalValues.
                        if (cashRegisterId != null)
                        {
                            item.Line2 = cashRegisterId;
                            MetaData.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
                            tileView.RefreshData();
                        }
                    });
                }
                else
                {
                    FormUtils.InvokeIfRequired(MetaData.ModalForm, async () =>
                    {
                        int rowHandle = 0;
                        var currentId = item.Line2;
                        var resPOSItemDialog = await ShowPOSItemDialog("Επεξεργασία τερματικού POS", "Δώστε τη φιλική ονομασία του τερματικού POS", currentId
                            , true, new InputRequirement(true));
                        if (resPOSItemDialog.HasErrors)
                            return;

                        var actions = resPOSItemDialog.Object;
                        if (actions != null)
                        {
                            var deleteTerminal = false;
                            if (actions.DeleteRequested)
                            {
                                var dsRowIndex = tileView.GetFocusedDataSourceRowIndex();
                                rowHandle = tileView.GetRowHandle(dsRowIndex);
                                deleteTerminal = true;
                            }
                            if (deleteTerminal)
                            {
                                tileView.DeleteRow(rowHandle);
                                var ds = tileView.DataSource;
                                if (ds is List<TileViewItemPOSTerminal> tileitems)
                                    SetPOSDatasource(tileitems);
                            }
                            else if (actions.NewCashRegisterId.IsNotEmpty())
                                if (item.Line2 != actions.NewCashRegisterId)
                                    item.Line2 = actions.NewCashRegisterId;

                            MetaData.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
                            tileView.RefreshData();
                        }
                    });
                }


            };
            #endregion
        }

        /// <summary>
        /// Nulls and saves the four connection option values for one provider. If any step throws,
        /// the items already saved stay cleared, the rest keep their values, and the exception is
        /// logged and returned in the Result.
        /// </summary>
        private static Result ClearNSPConnections(PaymentsNSPsEnum providerNSP)
        {
            var r = new Result();
            try
            {
                // Only the four option items are used; the attribute and name from the tuple are
                // ignored.
                var (atrrPNSPs, Name, optItem_MerchantID, optItem_MerchantPassword, optItem_TID, optItem_POSTransactionManagerUserData) = InvoiceDocReport.GetOptoinsItemsForPaymentsNSPs(providerNSP);
                optItem_MerchantID.SetValue(null);
                optItem_MerchantID.SaveChanges(false);

                optItem_MerchantPassword.SetValue(null);
                optItem_MerchantPassword.SaveChanges(false);

                optItem_TID.SetValue(null);
                optItem_TID.SaveChanges(false);

                optItem_POSTransactionManagerUserData.SetValue(null);
                optItem_POSTransactionManagerUserData.SaveChanges(false);
            }
            catch (Exception e)
            {
                Log.Exc(e);
                r.AddException(e);
            }
            return r;
        }

        /// <summary>
        /// Maps the dialog outcome to a Result. Cancel gives no object and no error, a validation
        /// message gives an error, delete gives a delete action, success gives the new id, and any
        /// other outcome leaves the object null.
        /// </summary>
        private static async Task<Result<POSItemEditActions>> ShowPOSItemDialog(string header, string editValueMessage, string cashRegisterInitialId, bool allowDelete, InputRequirement requirement)
        {
            var r = new Result<POSItemEditActions>();
            try
            {
                // Task.Run moves the wait off the caller, while the dialog itself is still shown
                // through the UI thread.
                POSItemEditDialogResult dialogResult = await Task.Run(() =>
                    UIThreadHelper.ExecuteOnUIThread(() =>
                        POSItemEditDialog.Show(header, editValueMessage, cashRegisterInitialId, allowDelete, requirement)));
                if (dialogResult.Cancelled)
                {
                    return r;
                }
                if (!string.IsNullOrEmpty(dialogResult.ValidationError))
                {
                    r.AddError(dialogResult.ValidationError);
                    return r;
                }

                if (dialogResult.DeleteRequested)
                {
                    r.Object = new POSItemEditActions(true);
                }
                else if (dialogResult.Success)
                {
                    r.Object = new POSItemEditActions(dialogResult.NewCashRegisterId);
                }
            }
            catch (Exception exc)
            {
                r.AddException(exc);
            }

            return r;
        }

        /// <summary>
        /// Keeps a single selected terminal: after any selection change, every tile whose Line1
        /// differs from the changed tile is unselected. Tiles sharing that Line1 keep their flag.
        /// The form is marked modified before the row is checked, even when the row is not a
        /// terminal tile.
        /// </summary>
        private void TileViewControl_SelectedChanged(object sender, TileViewControl.SelectedChangedEventArgs e)
        {
            MetaData.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
            var gridView = sender as TileView;
            var rowObj = gridView.GetRow(e.RowHandle);
            var itemSelected = rowObj as TileViewItemPOSTerminal;
            if (itemSelected != null)
            {
                var ds = gridView.DataSource as List<TileViewItemPOSTerminal>;
                var others = ds.Where(x => x.Line1 != itemSelected.Line1);
                others.ToList().ForEach(x => x.Selected = false);
                gridView.RefreshData();
            }
        }

        /// <summary>
        /// Turns the grid's tiles back into POSTerminal objects, groups them by provider and stores
        /// each group as a JSON array under that provider's user-settings option. This is the value
        /// UpdateUIPaymentProviders reads back. Errors are logged and returned in the Result.
        /// </summary>
        public Result SavePOSTerminalValues()
        {
            var r = new Result();
            try
            {
                var ds = Gc_posmanagers.DataSource as List<TileViewItemPOSTerminal>;
                List<POSTerminal> posTerminals = null;
                // When the grid has no list data source, for example when there are no tiles,
                // nothing is written and earlier saved settings remain.
                if (ds != null && ((posTerminals = ds.Select(x => x.GetObject()).ToList()) != null))
                {
                    //save whole POSTerminal data for each payment NSP
                    posTerminals
                    .Select(x => new POSTerminalBase(x.ProviderNSP, x.TerminalId, x.CashRegisterId, x.Selected)).GroupBy(x => x.PaymentsNSP)
                    .ToList().ForEach(x =>
                    {
                        var str = x.ToList().ToJsonString();
                        // A provider with no user-settings option item is skipped silently.
                        var item = Configuration2.options.GetItem(x.Key, OptCommonItems.POSTerminal_UserSettings);
                        if (item != null)
                        {
                            item.SetValue(str);
                            item.SaveChanges(false, false);
                        }

                    });
                }
            }
            catch (Exception e)
            {
                Log.Exc(e);
                r.AddException(e);
            }

            return r;
        }
    }
}
