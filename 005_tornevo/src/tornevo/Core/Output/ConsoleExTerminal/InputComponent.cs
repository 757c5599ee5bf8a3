using Spectre.Console;
using Spectre.Console.Rendering;
using System;
using System.Data.Common;
using System.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.API;
using System.Text;




namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// Represents a console component that captures and displays user input.
    /// </summary>
    public class InputComponent : ConsoleComponentBase
    {
        /// <summary>
        /// Holds every input line plus the current line index; the edit handlers change whichever
        /// line is current, so moving the index also changes what CurrentLine returns.
        /// </summary>
        public TerminalBuffer Input { get; private set; } = new TerminalBuffer();



        /// <summary>
        /// Initializes a new instance of the <see cref="InputComponent"/> class.
        /// </summary>
        /// <param name="name">The name of the component.</param>
        /// <param name="rendering">The rendering component used for rendering the console output.</param>
        /// <param name="viewinfo">The view information for the component.</param>
        /// <param name="inputfeature">The input feature that handles the key input.</param>
        /// <param name="features">The terminal features associated with the component.</param>
        public InputComponent(string name, Rendering rendering, ComponentViewInfo viewinfo, InputFeature inputfeature, params TerminalFeature[] features)
            : base(name, rendering, viewinfo, features)
        {
            // Set before it is added to Features so the list never holds a null feature.
            this.InputFeature = inputfeature;
            Features.Add(InputFeature);
        }

        private TerminalConsoleUtils Console => IConsoleTerminal._Console;


        /// <summary>
        /// The position where the input cursor should be placed in relation to the component boundaries.
        /// </summary>
        public int InputPositionLocal
        {
            get
            {

                // Fixed at zero, so InputBoundingBox equals ContentBoundingBox and the zero-width
                // padding adds nothing.
                return 0;

            }
        }

        /// <summary>
        /// Gets the absolute bounding box dimensions and position of the input text.
        /// </summary>
        public BoundingBox InputBoundingBox => ContentBoundingBox.AddToDimension(new Padding_(InputPositionLocal, 0, 0, 0));

        public InputFeature InputFeature { get; private set; }

        /// <summary>
        /// Returns the live builder of the current line, not a copy; inserting or removing through
        /// it edits the buffer directly.
        /// </summary>
        public StringBuilder CurrentLine => Input.Get();

        /// <summary>
        /// Renders the component and returns the resulting <see cref="Renderable"/> object.
        /// </summary>
        /// <returns>The rendered content of the component.</returns>
        public override IRenderable RenderComponent(BoundingBox viewport, bool firsttime, string header = null, Overflow vertical = Overflow.Crop, Overflow horizontal = Overflow.Crop)
        {
            // Must run first, because the outer and content boxes read below are only refreshed by
            // this call.
            CalcBoundingBox(viewport);

            var outer = OuterBoundingBox;
            var content = ContentBoundingBox;
            var contentLeft = content.Left();
            var contentTop = content.Top();


            Panel panel = null;
            if (firsttime)
            {
                // A new panel is built only on the first render; later renders redraw text in
                // place and return null, so the layout keeps its previous panel.
                panel = new Panel(Input.ToTextLines()).Border(viewInfo.Borders()).Expand();

                header = header ?? Name;
                // A header is only attached when the panel has a border, since there is nowhere to
                // draw it otherwise.
                if (viewInfo.Borders() != BoxBorder.None && header != null) { panel.Header = new PanelHeader(header); }

                // Vertically docked panels take their size from the computed outer box instead of
                // expanding into the layout.
                if (viewInfo.IsDockedVertically())
                {
                    panel.Height = outer.Dimension.Height;
                    panel.Width = outer.Dimension.Width;
                }

            }
            else
            {
                // Each pass makes line i current, so CurrentLine inside the loop reads that line.
                for (int i = 0; i < Input.Count; i++)
                {
                    Input.MoveAt(i);
                    WriteText(CurrentLine.ToString(), contentLeft, ClearRange.All); // clear all rows to have empty space when backspace operation leaves character count in history
                }
                // The loop leaves the buffer on its last line; this resets it to the first line
                // afterwards.
                Input.MoveAtBegin();

            }

            return panel;
        }

        /// <summary>
        /// Sets the content of the component, to be rendered in render method
        /// </summary>
        /// <param name="text">The text to set as the content.</param>
        public override void SetContent(string text) => Input.Reset(text);



        /// <summary>
        /// Writes text to the console at a specified relative position.
        /// </summary>
        /// <param name="text">The text to write.</param>
        /// <param name="relativePos">The relative position to start writing the text.</param>
        /// <param name="clearrange">The range of characters to clear when writing the text.</param>
        public void WriteText(string text, int relativePos, ClearRange clearrange)
        {

            // With ClearRange.All the whole line is rewritten from column zero; otherwise only the
            // tail from relativePos onward is rewritten.
            var clearPosStart = clearrange == ClearRange.All ? 0 : relativePos;
            // A position past the end of the text gives an empty write instead of a Substring
            // exception, so only padding is output.
            var writeText = clearPosStart > text.Length ? "" : text.Substring(clearPosStart);
            int clearCount = 0;

            // Padding fills the rest of the row after the cursor, which wipes characters left
            // behind after a deletion. Example: width 20 at position 5 gives 20 - 2 - 5 - 0 = 13
            // spaces.
            if (clearrange == ClearRange.AfterPosition)
                clearCount = InputBoundingBox.Width().Value - 2 - relativePos - (this.InputPositionLocal); // this is because the input component is rendered INSIDE BoxBorder which takes 2 chars for left and right

            else if (clearrange == ClearRange.BeforePosition)
            {

            }
            // Skips the call when there is neither text nor padding to write.
            if (text.Length > 0 || clearCount > 0)
            {
                // The position is relative to the input box, so the write goes to that column on
                // the box's first row.
                Rendering.WriteText(writeText + TextUtils.RepeatString(" ", clearCount), new Position(relativePos), this.InputBoundingBox);
            }

        }

        /// <summary>
        /// Moves the cursor to a specified relative position within the input.
        /// </summary>
        /// <param name="relativePos">The relative position to move the cursor to.</param>
        public void MoveAt(int relativePos)
        {

            // Converts the column into an absolute console position inside the input box before
            // moving the cursor.
            this.Rendering.MoveAt(new Position(relativePos), this.InputBoundingBox);
        }



    }

}
