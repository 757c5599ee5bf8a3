using System;
using Spectre.Console;
using System.Collections.Generic;  // For Dictionary
using System.Linq;
using System.Text;
using System.Windows;
using tornevo.Core.API.Utils;
using tornevo.Core.API;


namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// Represents a feature for handling keyboard input on the terminal input line.
    /// Inherits from TerminalFeature and implements the IInputKey interface.
    /// </summary>
    public class InputFeature : TerminalFeature, IInputKey
    {


       
        /// <summary>
        /// The feature keeps only the terminal; the input component and its buffer are looked up
        /// from it on each use.
        /// </summary>
        public InputFeature(IConsoleTerminal terminal)
        {
            Terminal = terminal;

        }

        public Position GetLocalPosition() => this.InputComponent.GetLocalPosition();


        /// <summary>
        /// Gets the index of the input, relative to the input component
        /// </summary>
        public int GetInputIndex
        {
            get
            {
                // The cursor column relative to the input component is used as the character index
                // in the current line.
                return GetLocalPosition().Left;
            }
        }

        /// <summary>
        /// Gets the current line of input as a StringBuilder.
        /// </summary>
        public StringBuilder CurrentLine => this.InputComponent.CurrentLine;


        /// <summary>
        /// Gets the input buffer of the input component.
        /// </summary>
        TerminalBuffer Input => this.InputComponent.Input;



        /// <summary>
        /// Gets the input component associated with the input feature.
        /// </summary>
        /// <value>
        /// The input component.
        /// </value>
        private InputComponent InputComponent => Terminal.InputComponent;



        /// <summary>
        /// Determines whether the specified key is an alphanumeric key.
        /// </summary>
        /// <param name="keyInfo">The key to check.</param>
        /// <returns>True if the key is alphanumeric, false otherwise.</returns>
        public static bool IsAlphanumeric(ConsoleKeyInfo keyInfo)
        {
            // Any printable class counts, including whitespace, so the caller has to exclude Tab
            // itself.
            return char.IsSymbol(keyInfo.KeyChar) ||
                   char.IsLetterOrDigit(keyInfo.KeyChar) ||
                   char.IsPunctuation(keyInfo.KeyChar) ||
                   char.IsWhiteSpace(keyInfo.KeyChar);
        }


        /// <summary>
        /// Handles an input key and updates the terminal input display
        /// </summary>
        /// <param name="keyInfo">The input key.</param>
        /// <returns>A result indicating the success of the handling.</returns>
        public Result<bool> HandleInputKey(ConsoleKeyInfo keyInfo)
        {

            // Always true; this handler signals no failure for unhandled keys.
            var result = new Result<bool>();
            result.Object = true;



            // Read once before the edit, so every branch computes its new index from the column
            // the cursor had before the key.
            var index = GetInputIndex;

            int? newIndex = null;
            // ctrl modifier
            if ((keyInfo.Modifiers & ConsoleModifiers.Control) != 0)
            {
                switch (keyInfo.Key)
                {

                    case ConsoleKey.LeftArrow:
                        {
                            newIndex = GetAdjacentWord(index, false);

                            break;
                        }

                    case ConsoleKey.RightArrow:
                        {
                            newIndex = GetAdjacentWord(index, true);

                            break;
                        }

                }
            }
            else if (IsAlphanumeric(keyInfo) && !(keyInfo.Key == ConsoleKey.Tab))
            {

                var input = keyInfo.KeyChar.ToString();
                var clear = ClearRange.BeforePosition;

                var p = Terminal.CurrentPosition;
                var count = CurrentLine.Length;
                // Inserts at the cursor column, which must lie between 0 and the line length or
                // StringBuilder.Insert throws.
                CurrentLine.Insert(index, input);

                // Redraws from the insertion point to the end, so the characters after it shift
                // one column right on screen.
                RenderInputPart(index, clear);

                newIndex = index + input.Length;
            }


            // handle key interceptions
            else if (keyInfo.Key == ConsoleKey.Backspace && index > 0)
            {
                CurrentLine.Remove(index - 1, 1);
                // AfterPosition pads the row with spaces so the last character, now shifted left,
                // does not stay on screen.
                RenderInputPart(index - 1, ClearRange.AfterPosition);
                newIndex = index - 1;
            }


            else if (keyInfo.Key == ConsoleKey.Delete && index < CurrentLine.Length)
            {
                CurrentLine.Remove(index, 1);
                RenderInputPart(index, ClearRange.AfterPosition);
                newIndex = index;
            }
            else if (keyInfo.Key == ConsoleKey.LeftArrow && index > 0)
            {
                // Each movement branch is guarded so the index stays within 0 and the line length;
                // keys at a boundary leave newIndex null and the cursor is not moved.
                newIndex = index - 1;
            }
            else if (keyInfo.Key == ConsoleKey.RightArrow && index < CurrentLine.Length)
            {
                newIndex = index + 1;
            }
            else if (keyInfo.Key == ConsoleKey.End && index < CurrentLine.Length)
            {
                newIndex = CurrentLine.Length;
            }
            else if (keyInfo.Key == ConsoleKey.Home && index > 0)
            {
                newIndex = 0;
            }

            // history 
            else if (keyInfo.Key == ConsoleKey.DownArrow )
            {
                // Up and Down only change the current buffer line, and only in multi-line mode;
                // the cursor column is not moved here.
                if (Terminal.MultilineMode && !Input.IsAtEnd())
                {
                    
                    Input.Next();
                }
            }
            else if (keyInfo.Key == ConsoleKey.UpArrow)
            {
                if (Terminal.MultilineMode && !Input.IsAtBegin())
                {
                    Input.Previous();
                    
                }
            }

            
            // The cursor is moved once, after the text has been redrawn, so it ends up at the new
            // index rather than after the written text.
            if (newIndex != null)
                this.InputComponent.MoveAt(newIndex.Value);

            return result;
        }

     

        /// <summary>
        /// Returns the index of the adjacent word from a given position within the terminal input.
        /// </summary>
        /// <param name="position">The position within the terminal input.</param>
        /// <param name="moveForward">True for forward direction, false for backward direction.</param>
        /// <returns>The index of the next word or the position if there is no adjacent word.</returns>
        private int GetAdjacentWord(int position, bool moveForward)
        {



            // The word lookup returns an index and a word; a null word means no adjacent word, and
            // the cursor stays where it is.
            var resultword = TextUtils.GetWordPartBeforePosition2(CurrentLine.ToString(), position, moveForward);
            if (resultword.Item2 != null)
            {

                var result = resultword.Item1;
                return result;
            }
            else return position;
        }

        /// <summary>
        /// Renders the input part of the terminal with respect to the specified position and optional clear range.
        /// </summary>
        /// <param name="relativePos">The relative position within the input.</param>
        /// <param name="clearrange">The range of characters to clear. Default is ClearRange.BeforePosition.</param>
        public void RenderInputPart(int relativePos, ClearRange clearrange = ClearRange.BeforePosition)
        {

            // Always passes the whole current line; WriteText cuts it from relativePos as the
            // clear range requires.
            InputComponent.WriteText(CurrentLine.ToString(), relativePos, clearrange);

        }





        internal override string Update(IComponent component)
        {


            // Returns no content, so this feature adds nothing to panel updates.
            return "";
        }

    }

}
