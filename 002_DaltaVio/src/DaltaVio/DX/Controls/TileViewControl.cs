/*
 * Builds and configures a DevExpress TileView on a grid control, taking its columns either from a
 * type's public properties or from explicit field/caption pairs, and attaches an HTML item
 * template. CreateTileView and Configure<T> both end in the non-generic Configure. That method
 * creates a new TileView, applies fixed list-mode tiling and fonts, adds a check context button
 * and returns the template for further setup. State is kept in statics: the shared GridControl,
 * EmptyMessage and the SelectedChanged event, so every configured view reports to the same
 * subscribers. SetupGroup can be called afterwards on the view to add kanban groups and footer or
 * header button actions.
 */
using DaltaVio.DX.Controls;
using DaltaVio.DX.Controls.DXGrid;
using DaltaVio.DX.Modules;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.Utils;
using static tornevo.Core.Configuration;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.Output.Templates;
using System.Drawing;

namespace DaltaVio.DX.Controls
{
    using tornevo.Core.DataTypes.Utilities;

    public static class TileViewControl
    {
        /// <summary>
        /// Shared grid reused by CreateTileView and LoadData. Each Configure call adds a new
        /// TileView to its ViewCollection, so repeated calls stack views on the same grid.
        /// </summary>
        public static GridControl GridControl { get; set;}
        private const int ItemWidth = 250;
        private const int ItemHeight = 180;

        public static GridControl CreateTileView<T>(int columnCount = 2, Orientation orientation = Orientation.Vertical, int itemWidth = ItemWidth, int itemHeight = ItemHeight, string emptyMessage = null)
        {
            // Both branches produce one (name, name) pair per public property, so the caption
            // always equals the property name.
            List<(string fieldName, string caption)> columns = typeof(T).IsInterface ?
                    typeof(T).GetProperties()
                        .SelectToList(x => (x.Name, x.Name)).ToList() :
                    typeof(T).GetProperties()
                        .SelectToList(x => (x.Name, x.Name)).ToList();

            return CreateTileView(columns, orientation, columnCount, itemWidth, itemHeight, emptyMessage);
        }

        public static GridControl CreateTileView(List<(string fieldName, string caption)> columns, Orientation orientation = Orientation.Vertical, int columnCount = 2, int itemWidth = ItemWidth, int itemHeight = ItemHeight, string emptyMessage = null)
        {
            // Creates the shared grid only on first use. Later calls reconfigure the same
            // instance.
            GridControl ??= new();
            Configure(gridControl: GridControl, columns: columns, orientation: orientation, columnCount: columnCount, itemWidth: itemWidth, itemHeight: itemHeight, emptyMessage: emptyMessage);
            return GridControl;
        }


        /// <summary>
        ///     Configures a view with member columns from T 
        /// </summary>
        /// <typeparam name="T">Type to extract the columns from to sdisplay on the tile view.</typeparam>
        /// <param name="gridControl">Grid control to configure.</param>
        /// <param name="orientation">Tiling orientation.</param>
        /// <param name="columnCount">Column count.</param>
        /// <param name="itemWidth">Item width.</param>
        /// <param name="itemHeight">Item height.</param>
        public static HTMLTemplateBase Configure<T>(GridControl gridControl, Orientation orientation = Orientation.Vertical, int columnCount = 2, int itemWidth = ItemWidth, int itemHeight = ItemHeight, string emptyMessage = null) where T : ITileViewItem, new()
        {
            // A null argument falls back to the previously stored grid. A non-null argument
            // replaces it for every later static use.
            GridControl = gridControl ?? GridControl;
            // An instance is created only to read its ImageCollection, which is why T needs a
            // parameterless constructor. Images set in that constructor or in an initializer are
            // the ones passed to the template.
            Dict<string> imageCollection = new T().ImageCollection;
            // Every public property becomes a column, including computed ones such as HasImage1 or
            // PriorityName on TileViewItem.
            List<(string fieldName, string caption)> columns = typeof(T).GetProperties().SelectToList(x => (x.Name, x.Name)).ToList();
            return Configure(gridControl: GridControl, columns: columns, orientation: orientation, columnCount: columnCount, itemWidth: itemWidth, itemHeight: itemHeight, imageCollection, emptyMessage: emptyMessage);
        }

        public static HTMLTemplateBase Configure(GridControl gridControl, List<(string fieldName, string caption)> columns, Orientation orientation = Orientation.Vertical, int columnCount = 2, int itemWidth = ItemWidth, int itemHeight = ItemHeight, Dict<string> imageCollection = null, string emptyMessage = null)
        {
            TileView tileView = new(gridControl);
            // Static, so the message from the latest Configure call applies to every view that
            // reads it.
            EmptyMessage = emptyMessage;
            // Assign the custom template to the TileView

            TileViewItemHTMLTemplate tileviewitem = new TileViewItemHTMLTemplate(tileView, itemWidth);
            
            if (imageCollection is not null)
            {

                imageCollection.ToList().ForEach(x => tileviewitem.AddHtmlImage(x.Key, x.Value));
            }
            // Loads the "default" template before any columns are added.
            tileviewitem.Set("default");

            // Removing the handler before adding it keeps at most one subscription of this handler
            // per view.
            tileView.ContextButtonCustomize -= TileView1_ContextButtonCustomize;
            tileView.ContextButtonCustomize += TileView1_ContextButtonCustomize!;

            tileView.FocusedRowChanged += TileView_FocusedRowChanged;

            SetupContextButtons(tileView);

            tileView.Images = tileView.Appearance.Group.Font = new Font(tileView.Appearance.Group.Font.FontFamily, 9.0f, FontStyle.Bold);
            tileView.Appearance.Group.Options.UseFont = true;
            tileView.Appearance.ItemNormal.Font = new Font(tileView.Appearance.ItemNormal.Font.FontFamily, 8.75f, FontStyle.Regular);
            tileView.Appearance.ItemNormal.Options.UseFont = true;
            tileView.OptionsBehavior.AllowSmoothScrolling = true;
            // The view created above therefore always has at least one group header context
            // button, which lets SetupGroup wire its header click handler.
            tileView.OptionsKanban.GroupHeaderContextButtons.Add(DXGrid.Extensions.CreateContextButton(IconType.delete, "Διαγραφή",12));
            // Set item appearance
            tileView.Appearance.ItemSelected.FontStyleDelta = FontStyle.Bold;

            // Configure tiling
            tileView.OptionsTiles.LayoutMode = TileViewLayoutMode.List;
            tileView.OptionsTiles.Orientation = Orientation.Horizontal;
            tileView.OptionsTiles.RowCount = 3;
            tileView.OptionsTiles.ColumnCount = 1;
            tileView.OptionsTiles.Padding = new(0,0,0,0);
            tileView.OptionsTiles.ItemPadding = new(0,0,0,0);

            // A height of 0 turns off HTML auto height. Any other value, such as the default 180,
            // turns it on.
            tileView.OptionsHtmlTemplate.ItemAutoHeight = itemHeight != 0;
            tileView.OptionsTiles.HighlightFocusedTileStyle = HighlightFocusedTileStyle.BorderAndContent;
            tileView.OptionsTiles.IndentBetweenItems = 1;
            
            // With the defaults each tile is 250 by 180.
            tileView.OptionsTiles.ItemSize = new(width: itemWidth,height: itemHeight);
            tileView.OptionsTiles.VerticalContentAlignment = VertAlignment.Top;
            
            // Add columns
            foreach (var (fieldName, caption) in columns)
            {
                // Column names are "col" plus the field name, for example "colLine1" for the field
                // Line1.
                TileViewColumn column = new()
                {
                    FieldName = fieldName,
                    Name = "col" + fieldName,
                    Caption = caption,
                    Visible = true
                };

                // A property named exactly "Group", as on TileViewItem, becomes the kanban group
                // column. Its values are matched against the GroupValue of the groups added in
                // SetupGroup.
                if (fieldName == "Group")
                    tileView.ColumnSet.GroupColumn = column;

                tileView.Columns.Add(column);
            }

            //Attaches the tile view to the GridControl
            gridControl.MainView = tileView;
            // Besides becoming the main view, the view is also registered in the grid's view
            // collection.
            gridControl.ViewCollection.Add(tileView);
            // The template is returned so the caller can add more images or switch to another
            // template key.
            return tileviewitem;

        }

        private static void SetupContextButtons(TileView tileView)
        {
            // The name "contextButtonChecked" is what TileView1_ContextButtonCustomize matches on,
            // so the two must stay in sync.
            CheckContextButton checkButton = new()
            {
                Name = "contextButtonChecked",
                AlignmentOptions =
                {
                    Position = ContextItemPosition.Near,
                    Panel = ContextItemPanel.Center
                }
            };
            tileView.ContextButtons.Add(checkButton);

            tileView.ContextButtonClick -= TileView1_ContextButtonClick;
            tileView.ContextButtonClick += TileView1_ContextButtonClick!;
        }

        /// <summary>
        /// Carries the tile's row handle and the value just written to its Selected field.
        /// </summary>
        public class SelectedChangedEventArgs : EventArgs
        {
            public int RowHandle { get; }
            public bool NewValue { get; }

            public SelectedChangedEventArgs(int rowHandle, bool newValue)
            {
                RowHandle = rowHandle;
                NewValue = newValue;
            }
        }

        /// <summary>
        /// Static, so handlers receive events from every configured view, with the TileView passed
        /// as sender, until they are removed.
        /// </summary>
        public static event EventHandler<SelectedChangedEventArgs> SelectedChanged;

        private static void TileView1_ContextButtonClick(object sender, ContextItemClickEventArgs e)
        {
            var tileView = sender as TileView;
            // The data item is cast to the DevExpress tile item, not to this project's
            // TileViewItem, to get its row handle.
            int rowHandle = ((DevExpress.XtraGrid.Views.Tile.TileViewItem)e.DataItem).RowHandle;
            // The row must expose a bool "Selected" field, as TileViewItem does. The unboxing cast
            // throws for null or for any other type.
            bool selectedValue = (bool)tileView.GetRowCellValue(rowHandle, "Selected");

            // Only an unselected row changes. Clicking an already selected row does nothing, so
            // the event is always raised with NewValue true.
            if (selectedValue is false)
            {
                tileView.SetRowCellValue(rowHandle, "Selected", !selectedValue);

                // Asks the view to refresh its context buttons after the Selected value has
                // changed.
                tileView.ContextButtons.UpdateCollection();
                OnSelectedChanged(tileView, rowHandle, !selectedValue);
            }
        }

        private static void OnSelectedChanged(TileView view, int rowHandle, bool newValue)
        {
            SelectedChanged?.Invoke(view, new SelectedChangedEventArgs(rowHandle, newValue));
        }

        private static void TileView1_ContextButtonCustomize(object sender, TileViewContextButtonCustomizeEventArgs e)
        {
            var tileView = sender as TileView;
            // Selected is read for every context item the view customizes, before the name check,
            // so each row needs a bool Selected value here too.
            bool isSelected = (bool)tileView.GetRowCellValue(e.RowHandle, "Selected");

            if (e.Item.Name == "contextButtonChecked" &&
                e.Item is CheckContextButton checkButton)
            {
                checkButton.Checked = isSelected;
                // The check button mirrors Selected but is hidden on every tile, whatever its
                // state.
                e.Item.Visibility = ContextItemVisibility.Hidden;
            }
        }

        private static void TileView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            var tileView = sender as TileView;
            object row = tileView.GetRow(e.FocusedRowHandle);
        }

        public static void SetupGroup<T>(TileView tileView, (T value, string Name)[] groups, (string buttonCaption,Action<T> groupFooterAction) footerGroupAction, (string buttonCaption, Action<T> groupHeaderAction) headerGroupAction)
        {
            // A null or empty array skips group creation and the display-text subscription, but
            // the footer and header setup below still runs.
            if (groups?.Any() is true)
            { 
                tileView.OptionsKanban.ShowGroupBackground = DefaultBoolean.True;
                // Configure groups
                foreach (var group in groups)
                {
                    // Each tuple becomes one visible kanban group whose GroupValue is compared
                    // with the row values of the group column.
                    tileView.OptionsKanban.Groups.Add(new KanbanGroup
                    {
                        Visible = true,
                        GroupValue = group.value,
                        Caption = group.Name,
                        Name = "Name"
                    });
                }

                tileView.CustomColumnDisplayText += TileView_CustomColumnDisplayText;
            }

            // A default tuple has a null caption, so passing default leaves the footer button
            // hidden and unsubscribed.
            if (footerGroupAction.buttonCaption is not null)
            {
                tileView.OptionsKanban.GroupFooterButton.Text = footerGroupAction.buttonCaption;
                tileView.OptionsKanban.GroupFooterButton.Visible = DefaultBoolean.True;
                tileView.GroupFooterButtonClick += (sender, e) =>
                {
                    // The cast expects every group value to be of type T, as the values passed in
                    // groups are.
                    var value = (T)e.GroupValue;
                    footerGroupAction.groupFooterAction(value);
                };
            }

            // For views built by Configure this always holds, because a header button was already
            // added there.
            if (tileView.OptionsKanban.GroupHeaderContextButtons?.Any() is true)
            {
                tileView.GroupHeaderContextButtonClick += (sender, e) =>
                {
                    // The action runs only for a header item named "btnDelete", compared without
                    // regard to case. The group value is taken from the clicked KanbanGroup.
                    if(e.Item.Name.EqNoCase("btnDelete"))
                    {   
                        var value = e.GroupValue;
                        var groupValue = (T)e.KanbanGroup.GroupValue;
                        headerGroupAction.groupHeaderAction(groupValue);
                    }
                };
            }
            
        }

        private static void TileView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.IsForGroupRow)
            {
            }
        }


        /// <summary>
        /// Draws the empty message on the empty grid.
        /// </summary>
        private static void GridView_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
            // With no message, nothing is drawn and the grid keeps its default empty appearance.
            if (EmptyMessage is null)
                return;

            ListPresenter<ReportDataObject>.SetEmptyGridText(e, EmptyMessage);
        }

        /// <summary>
        /// Computed anew on each access, so LoadData queries the payments context once for the
        /// check and again for the data.
        /// </summary>
        private static List<IPosTransactionManager> PaymentManagers => PaymentsContext.GetManagersOfNsp<IPosTransactionManager>().ToList();

        public static string EmptyMessage { get; private set; }
        private static void LoadData()
        {
            if (PaymentManagers is not null)
            {
                // Flattens the terminals of every manager, keeping only those of type POSTerminal.
                IEnumerable<POSTerminal> terminals = PaymentManagers.SelectMany<IPosTransactionManager, POSTerminal>(x => x.PosTerminals.OfType<POSTerminal>().ToList());
                // Writes to the shared static grid, so GridControl must already be set before this
                // runs. Each terminal is wrapped in its own tile item.
                GridControl.DataSource = terminals.Select(x => new TileViewItemPOSTerminal(x)).ToList();
                GridControl.RefreshDataSource();
            }
        }
    }
}
