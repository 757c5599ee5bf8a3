/*
 * Paints a colored marker strip along the left edge of a grid cell during custom drawing.
 * DoMarkOnLeft first redraws the cell itself (background fill, then editor content through the
 * grid's editor helper) and then fills a thin rectangle to the left of the cell bounds with a
 * solid or hatched brush. Brushes are built lazily on the first call, one solid and one hatched
 * per ColorEnum value, and kept in two static dictionaries that every later call reuses.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DaltaVio.DX.Helpers
{
    public static class CellDrawHelper
    {
        /// <summary>
        /// Holds one solid brush per ColorEnum value, built by CreateBrushes and looked up by
        /// DoMarkOnLeft.
        /// </summary>
        static Dictionary<EditorHelper.ColorEnum, SolidBrush> solidbrushes;
        
        static Dictionary<EditorHelper.ColorEnum, HatchBrush> hatchbrushes;

        internal static void DoMarkOnLeft(RowCellCustomDrawEventArgs e, GridView view, EditorHelper.ColorEnum color, bool issolid = true)
        {
            // The dictionaries are created together, so if either is missing both are rebuilt.
            if (hatchbrushes == null || solidbrushes == null)
                CreateBrushes();
            // The cell is drawn first so the marker is painted on top of it and not covered by the
            // cell content.
            DoDefaultDrawCell(view, e);
            Color c = Color.Empty;
            Brush b = null;
            if (issolid)
            {
                b = solidbrushes[color];
            }
            else
            {
                b = hatchbrushes[color];
            }
            // With a left padding of 4, the strip starts at Bounds.X - 4 and is 3 pixels wide, so
            // it stops one pixel short of Bounds.X.
            DrawCellBorder(e, b, view.UserCellPadding.Left, view.UserCellPadding.Left - 1);
        }

        private static void DrawCellBorder(RowCellCustomDrawEventArgs e, Brush brush, int leftoffset, int widthmarker)
        {
            Rectangle newLeftBorder = e.Bounds;
            e.Graphics.FillRegion(brush, new Region(new Rectangle(newLeftBorder.X - leftoffset,
                newLeftBorder.Y, widthmarker, newLeftBorder.Height)));
        }

        private static void DoDefaultDrawCell(GridView view, RowCellCustomDrawEventArgs e)
        {
            // If e.Cell is not a GridCellInfo, the as-cast yields null and this line throws.
            Point originPoint = (e.Cell as GridCellInfo).CellValueRect.Location;
            // The background is filled with the cell appearance before the editor draws its value
            // over it.
            e.Appearance.FillRectangle(e.Cache, e.Bounds);
            view.GridControl.EditorHelper.DrawCellEdit(new GridViewDrawArgs(e.Cache,
                view.GetViewInfo() as GridViewInfo, e.Bounds), (e.Cell as GridCellInfo).Editor,
                (e.Cell as GridCellInfo).ViewInfo, e.Appearance, originPoint);
        }

        private static void CreateBrushes()
        {
            solidbrushes = new Dictionary<EditorHelper.ColorEnum, SolidBrush>();
            hatchbrushes = new Dictionary<EditorHelper.ColorEnum, HatchBrush>();
            // Every defined enum value gets an entry, so the lookups in DoMarkOnLeft find a brush
            // for any defined color.
            foreach (var cl in Enum.GetValues(typeof(EditorHelper.ColorEnum)))
            {
                Color color = Color.Empty;
                var cle = (EditorHelper.ColorEnum)cl;
                switch (cle)
                {
                    case EditorHelper.ColorEnum.Blue:
                        color = Color.CornflowerBlue;
                        break;
                    case EditorHelper.ColorEnum.Neutral:
                        color = Color.Gainsboro;
                        break;
                    case EditorHelper.ColorEnum.Red:
                        color = Color.Red;
                        break;
                    case EditorHelper.ColorEnum.Green:
                        color = Color.ForestGreen;
                        break;
                    case EditorHelper.ColorEnum.Orange:
                        color = Color.Gold;
                        break;
                    case EditorHelper.ColorEnum.DarkOrangeWhite:
                        color = Color.OrangeRed;
                        break;
                    // Unlisted values keep Color.Empty, which has zero alpha, so the solid brush
                    // draws nothing visible and the hatched one shows only white.
                    default:
                        break;
                }
                solidbrushes.Add(cle, new SolidBrush(color));
                // Narrow vertical lines of the chosen color alternate with white.
                hatchbrushes.Add(cle, new HatchBrush(HatchStyle.NarrowVertical, color, Color.White));
            }
        }
    }
}
