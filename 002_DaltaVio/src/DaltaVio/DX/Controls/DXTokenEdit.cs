/*
 * Extension helpers that set up DevExpress token editors. They fill a RepositoryItemTokenEdit with
 * value/description tokens, can colour token text from enum attributes, and attach the editor to a
 * GridView or TreeList column for editing and Excel-style filtering. The column's Tag holds the
 * editor, and the event handlers and UpdateGrid look it up there, so UpdateGrid does nothing for a
 * column that was not set up first. Enum overloads turn members into (name, ShortDescription)
 * pairs through GetValueDesc and then call the string-pair overloads.
 */
using System.Drawing;
using DaltaVio.DX.Helpers;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using tornevo.Core;
using tornevo.Core.API.Utils;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model.Attributes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using ColumnFilterMode = DevExpress.XtraGrid.ColumnFilterMode;
using FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode;
using FilterPopupExcelDataEventArgs = DevExpress.XtraGrid.Views.Grid.FilterPopupExcelDataEventArgs;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// Token with an extra Tag object; PopulateTokens stores a Color in it.
    /// </summary>
    public class TokenEditTokenExtra:TokenEditToken
    {
        public object Tag { get; set; }

        public TokenEditTokenExtra(string description, object value) : base(description, value)
        {
        }
    }

    static class DXTokenEdit
    {
        /// <summary>
        /// Replaces the whole token list with one token per pair, using the pair's tag as Value and
        /// desc as the shown text. With onlyifchanged, the rebuild is skipped when
        /// CheckTokensChanged finds the same values already present. BeginUpdate and EndUpdate
        /// group the clear and the adds into one update.
        /// </summary>
        internal static void PopulateTokens(this RepositoryItemTokenEdit te,IEnumerable<(string tag,string desc)> tags, bool onlyifchanged = false)
        {
            if (onlyifchanged && !CheckTokensChanged(tags.Select(x=>x.tag), te.Tokens)) 
                return;
            te.BeginUpdate();
            var tokens = te.Tokens;
            tokens.Clear();
            foreach (var tag in tags)
            {
                var token = new TokenEditTokenExtra(tag.desc, tag.tag);
                // Every token built here gets LightCoral as its Tag colour.
                token.Tag = Color.LightCoral;
                tokens.Add(token);
            }
            te.EndUpdate();
        }

        /// <summary>
        /// Pairs each string with itself, so a token's value and shown text are the same.
        /// </summary>
        static public IEnumerable<(string, string)> CreatePair(this IEnumerable<string> tags)
        {
            return tags.Select(x => (x,x));
        }
        /// <summary>
        /// Reports a change when the counts differ or when some tag matches no token's
        /// Value.ToString(). Duplicates are not matched one to one: tags a,a against tokens a,b
        /// have equal counts and both a's are found, so it reports no change.
        /// </summary>
        static bool CheckTokensChanged(IEnumerable<string> tags, TokenEditTokenCollection tokens)
        {
            // tags is enumerated here, again in the loop and again by the caller, so a lazy
            // sequence is evaluated several times.
            if (tags.Count() != tokens.Count) return true;
            foreach (var tag in tags)
            {
                if (!tokens.Any(x=>x.Value.ToString() == tag)) return true;
            }
            return false;
        }
        /// <summary>
        /// Tokens get the enum member's name as value and its attribute's ShortDescription as text.
        /// </summary>
        internal static void PopulateTokens<T>(this RepositoryItemTokenEdit te, IEnumerable<T> tags, bool onlyifchanged) where T:struct,Enum
        {
            var descvalues = GetValueDesc<T>(tags);
            PopulateTokens(te, descvalues.Select(x=>(x.value,x.desc)), onlyifchanged);
        }

        /// <summary>
        /// Hooks token drawing. A token whose string value names a member of T whose attribute has
        /// a Symbol colour is drawn bold in that colour, with the attribute's ShortDescription as
        /// its text. info pairs each member name with its attribute and is searched by token value
        /// on each draw.
        /// </summary>
        internal static void ApplyColors<T>(this RepositoryItemTokenEdit te) where T : struct, Enum
        {
            var allvals = EnumUtils.GetAllValues<T>();

            var info = allvals.Select(x => (x.ToString(),EnumUtils.GetEnumAttrCommon(x)));

            te.CustomDrawTokenText += (o, e) =>
            {
                if (e.Value is string txtvalue)
                {
                    var val = EnumUtils.ParseByEnumAttribute<T>(txtvalue);
                    // With no match, FirstOrDefault returns a default tuple whose Item2 is null,
                    // so unknown values fall through to the editor's normal drawing.
                    var colordef = info.FirstOrDefault(x => x.Item1 == txtvalue).Item2;
                    if (colordef?.Symbol is { } symbol)
                    {
                        // If the symbol gives no colour, Handled stays false and the default text
                        // is drawn.
                        if (symbol.GetByName() is { } clr)
                        {
                            var brush = e.Cache.GetSolidBrush(clr);
                            var pen = e.Cache.GetPen(clr, 2);

                            var font = e.Info.PaintAppearance.GetFont();
                            var fontout = new Font(font, FontStyle.Bold);

                            var bounds = e.Info.DescriptionBounds;
                            var boundsout = e.Info.DescriptionBounds;
                            // The text rectangle keeps its location and height but is 25 pixels
                            // wider; for example, 60x16 bounds become 85x16.
                            boundsout = new Rectangle(bounds.Location, new Size(bounds.Width+25, bounds.Height));

                            e.Info.PaintAppearance.DrawString(e.Cache, colordef.ShortDescription??"", boundsout, fontout, brush,
                                e.Info.PaintAppearance.GetStringFormat(TextOptions.DefaultOptionsNoWrapEx));
                            // Handled keeps the editor from drawing its own text over this one.
                            e.Handled = true;
                        }
                    }
                }
            };
        }

        static internal void Setup<T>(RepositoryItemTokenEdit te,IEnumerable<T>? tags = null, bool confirmadd = false) where T : struct,Enum
        {
            var values = GetValueDesc<T>(tags);
            Setup(te, values, confirmadd);
        }
        /// <summary>
        /// Each string becomes a pair with itself; a null list stays null, so no tokens are loaded.
        /// </summary>
        static internal void Setup(RepositoryItemTokenEdit te, IEnumerable<string>? tags = null, bool confirmadd = false) 
        {
            Setup(te, tags?.Select(x => (x, x)), confirmadd);
        }
        /// <summary>
        /// Loads tokens if any are given. It then sets manual edit mode, an Outlook-style drop-down
        /// that opens on click, and token glyphs on the right.
        /// </summary>
        static internal void Setup(RepositoryItemTokenEdit te, IEnumerable<(string tag, string desc)>? tags = null, bool confirmadd = false)
        {
            if (tags != null)
                PopulateTokens(te, tags);
            te.ShowDropDown = true;
            te.EditMode = TokenEditMode.Manual;
            te.DropDownShowMode = TokenEditDropDownShowMode.Outlook;
            te.ShowDropDownOnClick = DefaultBoolean.True;
            te.TokenGlyphLocation = TokenEditGlyphLocation.Right;
            te.Appearance.FontSizeDelta = te.Appearance.FontSizeDelta;
            te.Appearance.FontStyleDelta = FontStyle.Bold;
            te.ShowTokenGlyph = true;
            // With confirmadd the user is asked about each new token. Any answer other than Yes
            // returns without setting IsValid to true.
            te.ValidateToken += (o, e) =>
            {
                if (confirmadd && Out.ShowQuestion("Add value?") != OutResult.Yes) return;
                e.IsValid = true;
            };

            var backcolor = AppAppearance.GetColor(CommonColors.HideSelection);
            var forecolor = AppAppearance.GetColor(CommonColors.ControlText);

            bool done = false;
        }


        internal static void SetupGrid(GridView view, string fieldname, FieldView fieldview ,IEnumerable<string> tags)
            {
            SetupGrid(view,fieldname, fieldview, tags.Select(x => (x, x)));
        }

        internal static void SetupGrid(GridView view, string fieldname, FieldView fieldview,
            IEnumerable<(string tags, string desc)> tags)
        {
            // The token editor cached on fieldview decides whether events are wired. Only a setup
            // with nothing cached registers them.
            var cacheditem = fieldview.GroupRow_RepositoryItem as RepositoryItemTokenEdit;
            SetupGrid(view,fieldname,tags, cacheditem == null);
            // On the first setup, the column's Tag (the token editor set by SetupGrid) is cached
            // on fieldview for later calls.
            if (cacheditem is null)
            {
                var col = view.Columns.FirstOrDefault(x => x.FieldName == fieldname)!;
                fieldview.GroupRow_RepositoryItem = col.Tag;
            }
        }

        internal static void SetupGrid(GridView view, string fieldname, IEnumerable<(string tags, string desc)> tags, bool registerevents = true)
        {
            // The ! assumes the column exists; if it does not, col is null and reading Tag throws.
            var col = view.Columns.FirstOrDefault(x => x.FieldName == fieldname)!;

            // A column whose Tag already holds a token editor was set up before. In that case the
            // editor is not rebuilt and no handlers are added a second time.
            if (col.Tag is RepositoryItemTokenEdit) 
                return;

            var editor = new RepositoryItemTokenEdit();
            editor.PopulateTokens(tags);
            editor.EditValueType = TokenEditValueType.Default;
            
            col.Tag = editor;
            col.FilterMode = ColumnFilterMode.DisplayText;
            col.OptionsFilter.PopupExcelFilterDefaultTab = ExcelFilterDefaultTab.Filters;
            col.OptionsFilter.FilterPopupMode = FilterPopupMode.Excel;

            if (registerevents)
            {
                
                view.DataSourceChanged += (o, e) =>
                {
            };

                // Only this column's filter-row cell gets the token editor; other cells keep their
                // own editors.
                view.CustomRowCellEditForEditing += (s, e) =>
                    View_CustomRowCellEditForEditing(view, e, fieldname, editor);
                view.FilterPopupExcelData += (o, e) => View_FilterPopupExcelData(e, fieldname);
            }
        }

        /// <summary>
        /// Adds one Excel-popup filter per token, sorted by description, each a Contains criterion
        /// on the column. Single quotes are doubled for the criteria string, so O'Hara becomes
        /// Contains([Name], 'O''Hara').
        /// </summary>
        private static void View_FilterPopupExcelData(FilterPopupExcelDataEventArgs e, string fieldname)
        {
            if (e.Column.FieldName == fieldname && e.Column.Tag is RepositoryItemTokenEdit editor)
            {
                editor.Tokens.Select(x => x.Description).OrderBy(x => x).ToList()
                    .ForEach(t => e.AddFilter(t, $"Contains([{e.Column.FieldName}], '{t?.Replace("'", "''")}')"));
            }
        }

        static private void View_CustomRowCellEditForEditing(GridView view, CustomRowCellEditEventArgs e, string fieldname, RepositoryItemTokenEdit editor)
        {
            if (e.Column.FieldName == fieldname && view.IsFilterRow(e.RowHandle))
                e.RepositoryItem = editor;
        }
        /// <summary>
        /// Reloads the tokens of a column set up earlier. A missing column, or one without a token
        /// editor in Tag, is left as it is.
        /// </summary>
        internal static void UpdateGrid(GridView view,string fieldname, IEnumerable<(string tags, string desc)> tags)
        {
            if (view.Columns.FirstOrDefault(x => x.FieldName == fieldname) is { } col)
            {
                if (col.Tag is RepositoryItemTokenEdit editor)
                {
                    editor.PopulateTokens(tags);
                }
            }
        }

        /// <summary>
        /// Unlike SetupGrid, an existing editor in Tag is reused and its tokens are reloaded on
        /// every call. Handlers are added each time registerevents is true.
        /// </summary>
        internal static void SetupTreeListGrid(TreeList treeList, string fieldname, IEnumerable<(string tags, string desc)> tags, bool registerevents = true)
        {
            var col = treeList.Columns.FirstOrDefault(x => x.FieldName == fieldname)!;
            var editor = col.Tag as RepositoryItemTokenEdit;
            if (editor is null)
            {
                editor = new RepositoryItemTokenEdit();
                col.Tag = editor;
            }
            editor.PopulateTokens(tags);
            editor.EditValueType = TokenEditValueType.Default;
            col.OptionsFilter.FilterPopupMode = DevExpress.XtraTreeList.FilterPopupMode.Excel;
                if (registerevents)
                {
                treeList.DataSourceChanged += (o, e) =>
                {
                };

                // Every edited cell of this tree column gets the token editor, not only a
                // filter-row cell.
                treeList.CustomNodeCellEditForEditing += (s, e) => TreeList_CustomNodeCellEditForEditing(treeList, e, fieldname, editor);
                treeList.FilterPopupExcelData += (o, e) => TreeList_FilterPopupExcelData(e, fieldname);
            }
        }

        static private void TreeList_FilterPopupExcelData(DevExpress.XtraTreeList.FilterPopupExcelDataEventArgs e, string fieldname)
        {
            if (e.Column.FieldName == fieldname && e.Column.Tag is RepositoryItemTokenEdit editor)
            {
                editor.Tokens.Select(x=>x.Description).OrderBy(x=>x).ToList().ForEach(t => e.AddFilter(t, $"Contains([{e.Column.FieldName}], '{t?.Replace("'", "''")}')"));
            }
        }

        static private void TreeList_CustomNodeCellEditForEditing(TreeList treeList, GetCustomNodeCellEditEventArgs e,
            string fieldname, RepositoryItemTokenEdit editor)
        {
            if (e.Column.FieldName == fieldname)
                e.RepositoryItem = editor;
        }

        /// <summary>
        /// Takes the TokenEditTokenExtra either from the token itself or from its Value, and
        /// returns its Tag when that is a Color; otherwise it returns null.
        /// </summary>
        static Color? GetTokenTag(TokenEditToken basetoken)
        {
            TokenEditTokenExtra? token = null;
            if (basetoken is TokenEditTokenExtra dtoken)
                token = dtoken;
            else if (basetoken.Value is TokenEditTokenExtra valuetoken)
                token = valuetoken;
            else
                return null;

            if (token?.Tag is Color color)
                return color;

            return null;
        }

        /// <summary>
        /// Loads every member of T, each as its name paired with its ShortDescription.
        /// </summary>
        internal static void SetupTreeListGrid<T>(TreeList treelist, string otherMyDataProvider, bool registereevents) where T : struct, Enum
        {
            var vals = EnumUtils.GetAllValues<T>().Select(x=>(x.ToString(),EnumUtils.GetEnumAttrCommon(x).ShortDescription));
            SetupTreeListGrid(treelist, otherMyDataProvider, vals, registereevents);
        }

        internal static void SetupTreeListGrid<T>(this TreeList treelist, string otherMyDataProvider, T[] tokens, bool registereevents = true) where T : struct, Enum
        {
            var vals = GetValueDesc<T>(tokens);
            SetupTreeListGrid(treelist, otherMyDataProvider, vals, registereevents);
        }

        /// <summary>
        /// Each token's value is the enum member's name and its text is the attribute's
        /// ShortDescription; for example, a member Cash gives ("Cash", Cash's short description).
        /// </summary>
        static IEnumerable<(string value, string desc)> GetValueDesc<T>(IEnumerable<T> tokens)  where T:struct,Enum
        {
            return tokens.Select(x=>(x.ToString(),EnumUtils.GetEnumAttrCommon(x).ShortDescription));
        }
    }
}
