using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using Newtonsoft.Json;
using Spectre.Console;
using Spectre.Console.Rendering;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static System.Net.Mime.MediaTypeNames;


namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// Represents a rendering component that handles the rendering of console components on the console window.
    /// </summary>
    public class Rendering : IRendering
    {
        /// <summary>
        /// Static, so turning it off stops layout updates for every Rendering instance.
        /// </summary>
        public static bool RenderLayouts = true;
        public Rendering(IConsoleTerminal terminal, OrderStratetgy orderStratetgy = OrderStratetgy.TopBottomLeftRight)
        {
            this.Terminal = terminal;
            this.OrderStratetgy = orderStratetgy;
            // The order list is the strategy's Order attribute.
            this.OrderList = GetOrderList(OrderStratetgy);
           
            

        }

        /// <summary>
        /// Gets the order list based on the selected order strategy.
        /// </summary>
        /// <returns>An array of MyDockStyle representing the order list.</returns>
        public MyDockStyle[] OrderList { get; private set; }


        /// <summary>
        /// Gets or sets the order strategy for the rendering component.
        /// </summary>
        public OrderStratetgy OrderStratetgy { get; }


        private TerminalConsoleUtils Console => Terminal.Console;

        private TerminalBuffer Input => Terminal.InputComponent.Input;


        private IConsoleTerminal Terminal { get; }






        /// <summary>
        /// Handles the overflow of content based on the specified vertical and horizontal overflow settings.
        /// </summary>
        /// <param name="box">The available boundary available for rendering. Mostly we got this in Calc method. </param>
        /// <param name="lines">The lines of content to be processed.</param>
        /// <param name="verticalOverflow">The vertical overflow setting.</param>
        /// <param name="horizontalOverflow">The horizontal overflow setting.</param>
        /// <returns>A list of partitions containing the processed lines.</returns>
        public static NavList<IEnumerable<string>> HandleOverflow(BoundingBox box, List<string> lines, Overflow verticalOverflow, Overflow horizontalOverflow)
        {

            var partitions = new NavList<IEnumerable<string>>();
            // Height and Width must have values; reading Value on a null dimension throws.
            var height = box.Dimension.Height.Value;
            var width = box.Dimension.Width.Value;

            // The first partition is always the first `height` lines; with any other overflow mode
            // nothing is added and the list stays empty.
            IEnumerable<string> firstPart = lines.Take(height);
            if (verticalOverflow == Overflow.Crop)
            {
                partitions.Add(firstPart);
            }
            else if (verticalOverflow == Overflow.Pagination)
            {

                // Pagination splits the remaining lines into pages of `height` lines; a zero
                // height would make every page empty.
                var parts = lines.Skip(height).PartitionsOf(height);
                partitions.Add(firstPart);

                // The remaining pages go in as one entry after the first page, not as separate
                // entries.
                partitions.Add(parts);
            }

            return partitions;


        }


        /// <summary>
        /// Checks if the render for component  should be included in the render queue based on the order list, previous rendering and the upcoming one.
        /// </summary>
        /// <param name="order">The order list.</param>
        /// <param name="one">The dock style of the component.</param>
        /// <param name="other">The dock style of the other component.</param>
        /// <returns>True if the rendering should be included, false otherwise.</returns>
        public static bool IncludeRendering(MyDockStyle[] order,
             MyDockStyle one, MyDockStyle other) => Array.IndexOf(order, one) >= Array.IndexOf(order, other);



        /// <summary>
        /// Calculates the available bounding box for a component based on the positions of other components.
        /// </summary>
        /// <param name="component">The component for which to calculate the available bounding box.</param>
        /// <param name="orderstratergy">The order strategy to use for calculating the available bounding box. If not specified, the default order strategy of the rendering class is used.</param>
        /// <returns>The available bounding box for the specified component.</returns>
        public BoundingBox CalcAvailableBoundingBox(IComponent component, OrderStratetgy? orderstratergy = null)
        {
            var orderList = GetOrderList(orderstratergy ?? this.OrderStratetgy);
            var terminalView = GetConsoleViewport();
            var dockStyle = component.ViewInfo().Dock;

            // Only panels that come no later in the order than this component take space from it;
            // the rest contribute an empty default box.
            var topanel = IncludeRendering(orderList, dockStyle, MyDockStyle.Top) ?
             (Terminal.GetComponent(MyDockStyle.Top, component)?.CalcBoundingBox(terminalView) ?? default) : default;

            var bottomPanel = IncludeRendering(orderList, dockStyle, MyDockStyle.Bottom) ? (Terminal.GetComponent(MyDockStyle.Bottom, component)?.CalcBoundingBox(terminalView) ?? default) : default;


            var leftPanel = IncludeRendering(orderList, dockStyle, MyDockStyle.Left) ? (Terminal.GetComponent(MyDockStyle.Left, component)?.CalcBoundingBox(terminalView) ?? default) : default;

            var rightPanel = IncludeRendering(orderList, dockStyle, MyDockStyle.Right) ? (Terminal.GetComponent(MyDockStyle.Right, component)?.CalcBoundingBox(terminalView) ?? default) : default;

            var fillPanel = IncludeRendering(orderList, dockStyle, MyDockStyle.Fill) ? (Terminal.GetComponent(MyDockStyle.Fill, component)?.CalcBoundingBox(terminalView) ?? default) : default;

            // The box starts one row below the top panel's bottom edge and right of the left
            // panel's right edge.
            var newPos = new Position(terminalView.Left() + leftPanel.Right(), terminalView.Top() + topanel.Bottom() + 1);
            // Example: an 80 by 25 view with a left panel 20 wide and a bottom panel 3 high, where
            // the top panel ends at row 2, gives 60 wide and 25 - 2 - 3 = 20 high.
            var newWidth = new Dimension(terminalView.Dimension.Width.GetValueOrDefault() - leftPanel.Dimension.Width.GetValueOrDefault() - rightPanel.Dimension.Width.GetValueOrDefault(), terminalView.Dimension.Height.GetValueOrDefault() - topanel.Bottom() - bottomPanel.Dimension.Height.GetValueOrDefault());
 
            var result = new BoundingBox(newWidth, newPos);
            return result;
        }


        /// <summary>
        /// Calculates the available bounding box for a component with the order strategy from the rendering itself
        /// based on the positions of other components.
        /// </summary>
        /// <param name="component">The component for which to calculate the available bounding box.</param>
        /// <returns>The available bounding box for the specified component.</returns>
        public BoundingBox CalcAvailableBoundingBox(IConsoleComponent component)
        {
            return CalcAvailableBoundingBox(component, OrderStratetgy);
        }




        /// <summary>
        /// Clears the panel for a specific console component.
        /// </summary>
        /// <param name="cc">The console component.</param>
        public void ClearPanel(IConsoleComponent cc)
        {
         
          

        }

        /// <summary>
        /// Moves the cursor to the panel of a specific console component.
        /// </summary>
        /// <param name="cc">The console component.</param>
        /// <param name="insidepanel">True if the cursor should be set to the content of the panel, false if it should be set to its outer boundary.</param>
        /// <returns>The position of the cursor before it was positioned at the panel.</returns>
        public Position MoveFocusToPanel(IComponent cc, bool insidepanel)
        {
            // The cursor position is saved before moving so the caller can return to it.
            var currentposition = Terminal.CurrentPosition;
            // The cursor is hidden and left hidden; showing it again is up to the caller.
            Console.Cursor_Hide();
            var terminalView = GetConsoleViewport();
            // Boxes are recomputed for the current window size before one is read.
            cc.CalcBoundingBox(terminalView);
            var panel = insidepanel ? cc.ContentBoundingBox : cc.OuterBoundingBox;

            Console.SetPosition(panel.Position());


            return currentposition;

        }


        internal static List<string> LineProcessor(List<string> lines, params IProcessRowFeature[] processors)
        {
  
            // The list is changed in place; the returned list is a copy of it.
            for (int i = 0; i < lines.Count(); i++)
            {
                // Processors run in the order given, each getting the previous one's output.
                foreach (var processor in processors)
                    lines[i] = processor.ProcessRow(lines[i]);

            }
            return lines.ToList();
        }




        internal void RenderPanel(IComponent cc, string text, bool firsttime)
        {
            Console.Cursor_Hide();
            var cursoPos = Terminal.CurrentPosition;
            // A null text keeps the component's current content.
            if (text != null) cc.SetContent(text);
            // The result is null on later renders, and RenderLayout then skips updating the
            // layout.
            var panel = cc.RenderComponent(firsttime);

            if (RenderLayouts)
            {
                RenderLayout(cc, panel);
            }
            




        }

        /// <summary>
        /// The viewport is the window size placed at the terminal's starting position, not
        /// necessarily at the console origin.
        /// </summary>
        private BoundingBox GetConsoleViewport() => new BoundingBox(Console.Dimension(), Terminal.StartingPosition);
        private void Render(IRenderable content, BoundingBox box)
        {
            string r = content != null ? content.ExportText() : null;
            Render(r, box);
        }

        private void Render(string text, BoundingBox box)
        {
            var lines = TextUtils.SplitLines(text);

            var p = box.TopLeft;
            // Each line goes one row below the previous one, starting at the box's top-left
            // corner.
            foreach (var line in lines)
            {

                Console.Write(line, p);
                p.MoveDown();
            }


        }



        private void RenderLayout(IComponent cc, IRenderable panel)
        {
                var name = cc.Name;

                // Every rendered component needs a layout entry under its name.
                var layout = Terminal.layout[name];

                if (cc.ViewInfo().IsDockedVertically())
                {
                    layout.Size = cc.OuterBoundingBox.Width();
                }

                if (panel != null)
                    layout.Update(panel);

        }


        /// <summary>
        /// Calculates the local position based on the absolute position and bounding boxes.
        /// </summary>
        /// <param name="absPosition">The absolute position.</param>
        /// <param name="boxes">The bounding boxes.</param>
        /// <returns>The local position.</returns>
        public Position GetLocalPosition(Position? absPosition, params BoundingBox[] boxes)
        {
            // Without an explicit position, the current console cursor position is used.
            return MathUtils.CalculateLocalPosition(absPosition ?? Console.CursorPosition, boxes); ;
        }

        /// <summary>
        /// Writes the specified text to the console.
        /// </summary>
        /// <param name="text">The text to write.</param>
        /// <param name="absolute">The absolute position to write the text to.</param>
        public void WriteText(string text, Position absolute)
        {
            Console.Write(text, absolute);
        }

        /// <summary>
        /// Writes a markup renderable object to the terminal at a specified relative position.
        /// </summary>
        /// <param name="renderable">The markup renderable object to be written.</param>
        /// <param name="relative">The relative position within the terminal.</param>
        public void WriteMarkup(IRenderable renderable, Position relative, params BoundingBox[] boxes)
        {
            var absposition = GetAbsolutePosition(relative, boxes);
            Console.Write(renderable, absposition);
        }





        /// <summary>
        /// Writes text to the terminal at a specified relative position.
        /// </summary>
        /// <param name="text">The text to write.</param>
        /// <param name="relative">The relative position at which to write the character.</param>
        public void WriteText(string text, Position relative, params BoundingBox[] boxes) => WriteText(text, GetAbsolutePosition(relative, boxes));

     

        /// <summary>
        /// Moves the cursor to the specified relative position within the specified bounding boxes.
        /// </summary>
        /// <param name="relative">The relative position to move the cursor to.</param>
        /// <param name="boxes">The bounding boxes within which the cursor should be moved.</param>
        public void MoveAt(Position relative, params BoundingBox[] boxes) => Console.MoveAt(GetAbsolutePosition(relative, boxes));

        /// <summary>
        /// Converts a position relative to the given boxes into an absolute console position.
        /// </summary>
        public Position GetAbsolutePosition(Position relPosition, params BoundingBox[] boxes) => MathUtils.CalculateAbsolutePosition(relPosition, boxes);


        /// <summary>
        /// Gets the order list of the rendering.
        /// </summary>
        /// <param name="orderStratetgy">The order strategy.</param>
        /// <returns>An array of MyDockStyle representing the order list.</returns>
        public MyDockStyle[] GetOrderList(OrderStratetgy orderStratetgy)
        {
            return EnumUtils.GetAllEnumAttrs<OrderStratetgy, OrderAttribute>()
                .FirstOrDefault(x => x.value == orderStratetgy).attribute?.Ordering ?? OrderList;
        }



    }


}
