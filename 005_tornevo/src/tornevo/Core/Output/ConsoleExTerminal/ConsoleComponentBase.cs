/*
 * Base for console components that carry a name, a rendering helper, a layout description and a
 * feature list. CalcBoundingBox turns the layout description into an outer box for a viewport and
 * derives the content box inside its padding. Local and absolute positions, the default render
 * overload and MoveAtBottom all work from that content box, so they rely on an earlier
 * CalcBoundingBox call.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using Spectre.Console;
using Spectre.Console.Rendering;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    public abstract class ConsoleComponentBase : IComponent
    {
        public ConsoleComponentBase(string name, IRendering rendering, ComponentViewInfo viewinfo, TerminalFeature[] features)
        {
            this.Features = new List<TerminalFeature>();
            // The features array is copied into a new list, so later Feature calls add to the
            // component's own list.
            this.Features.AddRange(features);
            this.Name = name;
            this.Rendering = rendering;
            this.viewInfo = viewinfo;
        }

        public BoundingBox ContentBoundingBox { get; protected set; }

        public BoundingBox OuterBoundingBox { get; protected set; }

        public List<TerminalFeature> Features { get; protected set; }

        public string Name { get; protected set; }

        public IRendering Rendering { get; }

        // Given a setting in viewInfo, redomension and reposition this box
        protected ComponentViewInfo viewInfo { get; set; }

        public abstract void SetContent(string text);

        public IComponent Feature(TerminalFeature feature)
        {
            this.Features.Add(feature);
            return this;
        }
        public BoundingBox CalcBoundingBox(BoundingBox viewport, bool recalc = true)
        {
            // With recalc false the previous outer box is kept and only the content box is
            // recomputed.
            if (recalc)
                this.OuterBoundingBox = this.viewInfo.CalcBoundingBox(viewport);

            // Shrink the outer box by its padding
            var padding = this.OuterBoundingBox.Padding;
            // Missing padding counts as zero on each side. For an 80x24 outer box at (0,0) with
            // padding 1 on every side, the content box is 78x22 at (1,1).
            int padLeft = padding?.Left ?? 0;
            int padTop = padding?.Top ?? 0;
            int padRight = padding?.Right ?? 0;
            int padBottom = padding?.Bottom ?? 0;

            this.ContentBoundingBox = new BoundingBox(
                    new Dimension(
                        this.OuterBoundingBox.Dimension.Width - padLeft - padRight,
                        this.OuterBoundingBox.Dimension.Height - padTop - padBottom),
                    new Position(
                        this.OuterBoundingBox.Position().Left + padLeft,
                        this.OuterBoundingBox.Position().Top + padTop)
                );

            return this.OuterBoundingBox;
        }



        public List<IProcessRowFeature> ProcessFeatures() => Features.OfType<IProcessRowFeature>().ToList();

        public virtual IRenderable RenderComponent(BoundingBox viewport, bool firsttime, string? header = null, Overflow vertical = Overflow.Crop, Overflow horizontal = Overflow.Crop)
        {
            // Returns null unless a subclass overrides it.
            return null;
        }

        public IRenderable RenderComponent(bool firsttime, Rendering? rendering = null)
        {
            // Uses the given rendering if there is one, else the component's own, to get the
            // available box, then calls the viewport overload with no header.
            var b = (rendering ?? Rendering).CalcAvailableBoundingBox(this);
            return this.RenderComponent(b, firsttime, null);
        }

        public ComponentViewInfo ViewInfo() => this.viewInfo;

        public IComponent ViewInfo(ComponentViewInfo vi)
        {
            // A null argument keeps the current layout description; the component is returned for
            // chaining.
            if (vi != null)
                viewInfo = vi;
            return this;
        }
        public virtual Position GetLocalPosition(Position? position = null) => Rendering.GetLocalPosition(position, ContentBoundingBox);
        protected virtual Position GetAbsolutePosition(Position relPosition) => Rendering.GetAbsolutePosition(relPosition, ContentBoundingBox);

        public IComponent MoveAtBottom()
        {
            // Places the cursor at the bottom-left corner of the content box.
            this.Rendering.MoveAt(this.ContentBoundingBox.BottomLeft(), this.ContentBoundingBox);
            return this;
        }
    }
}
