/*
 * Holds the base class for features attached to console components and the buffer of input lines.
 * A feature keeps the terminal it serves, produces text through Update, and may react to rendered
 * content. TerminalBuffer wraps a navigable list of StringBuilder lines with a current position.
 * That list is created only in Reset, so Reset must run before Count, Get or the navigation
 * members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using tornevo.Core.API.Utils;
using Spectre.Console.Rendering;
using tornevo.Core.API;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// Represents a feature that can be added to a console component.
    /// </summary>
    public abstract class TerminalFeature
    {
        protected IConsoleTerminal Terminal { get; set; }

        /// <summary>
        /// Updates the specified console component.
        /// </summary>
        /// <param name="component">The console component to update.</param>
        /// <returns>A string representing the updated state of the component.</returns>
        internal abstract string Update(IComponent component);


        internal virtual Result<bool> HandleResultContent(BoundingBox box, string content)
        {


            // Features that do not override this return null rather than a Result object.
            return null;
        }


        /// <summary>
        /// String.Split with no arguments splits on every whitespace character, so spaces as well
        /// as line breaks separate entries, and consecutive separators give empty strings.
        /// </summary>
        protected string[] GetInputRows() => Terminal.GetInputContent().Split();
    }



    /// <summary>
    /// Stores the lines of terminal input along with the current line position.
    /// </summary>
    public class TerminalBuffer
    {
        public int Count => Buffer.Count;
        public TerminalBuffer()
        {
        }

        private BufferList Buffer { get; set; }

        internal void Add() => Buffer.Add();

        internal StringBuilder Get() => Buffer.Get();

        internal int GetIndex() => Buffer.Index;

        internal bool IsAtBegin() => Buffer.IsAtBegin();

        internal bool IsAtEnd() => Buffer.IsAtEnd();

        internal void MoveAt(int i) => Buffer.MoveAt(i);


        internal void MoveAtBegin() => Buffer.MoveAtBegin();

        internal void Next() => Buffer.Next();

        internal void Previous() => Buffer.Previous();

        internal void ReplaceBuffer(string text)
        {

        }

        internal void Reset(IEnumerable<string> content)
        {
            // Creates the list on the first call; later calls clear and refill the same instance.
            Buffer = Buffer ?? new BufferList();
            Buffer.Clear();
            Buffer.Add(content.Select(x => new StringBuilder(x)));
        }



        internal void Reset(string content = null)
        {
            Buffer = Buffer ?? new BufferList();
            // Non-null text replaces all lines, one per split line. Null keeps the existing lines
            // and only calls Buffer.Add().
            if (content != null)
            {
                var lines = content.SplitLines();
                Buffer.Clear();
                Buffer.Set(lines.Project(x => new StringBuilder(x)));
            }
            else
            {

                Buffer.Add();
            }
        }
        public class BufferList : NavList<StringBuilder>
        {

          
            public BufferList() { }
        }



        /// <summary>
        /// Converts each builder with ToString into a new list of strings.
        /// </summary>
        internal List<string> ToList() => Buffer.Project(x => x.ToString()).ToList();

        internal string ToTextLines() => Buffer.ToTextLines();
    }

}
