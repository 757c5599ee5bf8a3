/*
 * Holds one console component's layout settings: border style, size, position, and a docking side
 * with a gap from the viewport edge. CalcBoundingBox turns these into a BoundingBox for a given
 * viewport by stretching the docked axis to the viewport, adding border padding and placing the
 * box against the chosen edge. The Dock methods and the size and position setters return this, so
 * settings can be chained before the box is calculated. Border padding is counted per side as 0
 * when that BoxBorder part is empty and 1 otherwise.
 */
using ArrayExtensions;
using tornevo.Core.API.Utils;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace tornevo.Core.Output.ConsoleExTerminal;

// Định nghĩa lớp ComponentViewInfo
public class ComponentViewInfo : ViewInfoBase
{
    /// <summary>
    /// If Dock matches none of the five handled styles, CalcBoundingBox returns the stored
    /// dimension and position unchanged.
    /// </summary>
    internal MyDockStyle Dock { get; private set; }
    protected BoxBorder borders { get; set; }


   

    public BoxBorder Borders()
    {
        return borders;
    }

    public ComponentViewInfo Borders(BoxBorder border)
    {
        borders = border;
        return this;
    }

    public int? Height()
    {
        return dimension.Height;
    }

    public ComponentViewInfo Height(int height)
    {
        // Rebuilds the dimension with the current width kept; Width(int) likewise keeps the
        // current height.
        Dimension(new Dimension(Width(), height));
        return this;
    }

    public int? Width()
    {
        return dimension.Width;
    }

    public ComponentViewInfo Width(int width)
    {
        Dimension(new Dimension(width, Height()));
        return this;
    }

    private int distanceDocking { get; set; }

    internal BoundingBox CalcBoundingBox(BoundingBox viewport)
    {
        // Calc the boundingbox of the component in the viewport
        //Padding includes borders, if present
        var padding = GetBorderPadding();
        var dimension = Dimension();
        var position = Position();
        var distanceDocking = DistanceDocking();
        var size = viewport.Dimension;

        if (Dock == MyDockStyle.Bottom)
        {
            dimension = new Dimension(size.Width, dimension.Height);
            dimension.AddToHeight(padding);
            // Bottom dock: full viewport width, and top = viewport bottom minus (final height +
            // gap). With bottom 24, final height 7 and gap 1, the box starts at row 16.
            position = new Position(position.Left, viewport.Bottom() - (dimension.Height.Value + distanceDocking));
        }
        else if (Dock == MyDockStyle.Right)
        {
            // Right dock: takes the viewport height less padding and sits gap plus width in from
            // the right edge. It starts at the viewport top, then is moved down and offset by the
            // padding.
            dimension = new Dimension(dimension.Width, size.Height);
            dimension.AddToWidth(padding);
            dimension.SubstractFromHeight(padding);
            position = new Position(viewport.Right() - distanceDocking - dimension.Width.GetValueOrDefault(),
                viewport.Top());
            position.MoveDown();
            position.AddHeight(padding);
        }
        else if (Dock == MyDockStyle.Left)
        {
            // Left dock ignores the gap and the stored position: it sits at the viewport's left
            // edge one row below its top.
            dimension = new Dimension(dimension.Width, size.Height);
            dimension.AddToWidth(padding);
            position = new Position(viewport.Left(), viewport.Top() + 1);
        }
        else if (Dock == MyDockStyle.Top)
        {
            // Top dock spans the full width, keeps the stored left offset, and sits the gap below
            // the viewport top.
            dimension = new Dimension(size.Width, dimension.Height);
            dimension.AddToHeight(padding);
            position = new Position(viewport.Left() + position.Left, viewport.Top() + distanceDocking);
        }
        else if (Dock == MyDockStyle.Fill)
        {
            // Fill takes the whole viewport size with no padding added, offset by the stored left
            // and the gap.
            dimension = new Dimension(size.Width, size.Height);
            position = new Position(viewport.Left() + position.Left, viewport.Top() + distanceDocking);
        }

        return new BoundingBox(dimension, position, GetBorderPadding());
    }

    internal Dimension Dimension()
    {
        return base.Dimension();
    }

    internal int DistanceDocking()
    {
        return distanceDocking;
    }

    internal ComponentViewInfo DockBottom(int padding = 0)
    {
        // Each Dock method overwrites both the side and the gap, so the last one called wins.
        Dock = MyDockStyle.Bottom;
        distanceDocking = padding;
        return this;
    }

    internal ComponentViewInfo DockFill(int padding = 0)
    {
        distanceDocking = padding;
        Dock = MyDockStyle.Fill;
        return this;
    }

    internal ComponentViewInfo DockLeft(int padding = 0)
    {
        distanceDocking = padding;
        Dock = MyDockStyle.Left;
        return this;
    }

    internal ComponentViewInfo DockRight(int padding = 0)
    {
        distanceDocking = padding;
        Dock = MyDockStyle.Right;
        return this;
    }

    internal ComponentViewInfo DockTop(int padding = 0)
    {
        distanceDocking = padding;
        Dock = MyDockStyle.Top;
        return this;
    }

    internal Padding_ GetBorderPadding()
    {
        // The order left, top, right, bottom must match Padding_'s constructor arguments for the
        // deconstruction to land correctly.
        var (left, top, right, bottom) = new[]
        {
            MyDockStyle.Left, MyDockStyle.Top, MyDockStyle.Right, MyDockStyle.Bottom
        }.Select(x => GetBorderPadding(x)).ToArray();
        return new Padding_(left, top, right, bottom);
    }

    internal int GetBorderPadding(MyDockStyle part)
    {
        var boxPart = GetBoxBorderPart(part);
        // Reads the BoxBorder's glyph text for that side, so the borders must be set through
        // Borders(border) before padding is calculated.
        var text = borders.GetPart(boxPart);
        return text.IsEmpty() ? 0 : 1;
    }

    private BoxBorderPart GetBoxBorderPart(MyDockStyle part)
    {
        if (part == MyDockStyle.Top) return BoxBorderPart.Top;
        if (part == MyDockStyle.Bottom) return BoxBorderPart.Bottom;
        if (part == MyDockStyle.Left) return BoxBorderPart.Left;
        // Any style other than Top, Bottom or Left maps to Right, Fill included.
        return BoxBorderPart.Right;
    }

    internal bool IsDockedVertically()
    {
        return Dock == MyDockStyle.Top || Dock == MyDockStyle.Bottom;
    }

    internal ComponentViewInfo Left(int left)
    {
        // Replaces the whole position with (left, null), so any earlier top is dropped; Top(int)
        // likewise drops the left.
        var _ = Position(left);
        return this;
    }
    internal Position Position()
    {
        return base.Position();
    }

    internal ComponentViewInfo Position(int? left = null, int? top = null)
    {
        position = new Position(left, top);
        return this;
    }

    internal ComponentViewInfo Top(int top)
    {
        var _ = Position(null, top);
        return this;
    }

    private ComponentViewInfo Dimension(int? width = null, int? height = null)
    {
        Dimension(new Dimension(width, height));
        return this;
    }

    internal int? UndockedSize()
    {
        // Gives the size along the axis the dock does not stretch: height for top or bottom docks,
        // width for all others.
        return IsDockedVertically() ? Height() : Width();
    }
} // Kết thúc class ComponentViewInfo
