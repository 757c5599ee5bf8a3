/*
 * Implements Tab completion for the terminal's input line. On Tab, HandleInputKey reads the cursor
 * index. UseAutocomplete then finds the word before the cursor and gets candidates from the
 * callback, or reuses the cached list when the word is unchanged. It picks one caption according
 * to the mode and cuts the line at the word's start. HandleInputKey inserts that caption at the
 * returned index, redraws the line from there and moves the cursor past it. Suggestions lives
 * across key presses, so repeated Tabs on the same word work from the cached list without calling
 * the callback again.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using Spectre.Console;
using Spectre.Console.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    public class AutocompleteFeature : TerminalFeature, IInputKey
    {
        AutocompleteMode DefaultMode;
        /// <summary>
        /// Candidate list cached between Tab presses; its Prefix records the word it was fetched
        /// for, and it starts with a null prefix, so the first Tab on any word queries the
        /// callback.
        /// </summary>
        AutocompleteResults Suggestions = new AutocompleteResults((List<AutoCompleteResult>)null);
        public AutocompleteFeature(IConsoleTerminal consoleTerminal, Func<string, Result<AutocompleteResults>> callback, AutocompleteMode defaultMode = AutocompleteMode.Inline)
        {
            Terminal = consoleTerminal;
            Callback = callback;
            DefaultMode = defaultMode;
        }

        /// <summary>
        /// Codes are assigned while enumerating every term, before filtering, so each Code is the
        /// term's index in the input: for terms alpha, beta, alps and prefix al, the results are
        /// alpha with Code 0 and alps with Code 2.
        /// </summary>
        public static Result<AutocompleteResults> MatchNames(string prefix, IEnumerable<string> terms, bool startswith = true, bool casesensible = false)
        {
            var r = new Result<AutocompleteResults>();
            int code = 0;
            r.Object = new AutocompleteResults(
                terms.Select(x => new AutoCompleteResult() { Code = code++, Caption = x })
               .Where(x => MatchWord(x.Caption, prefix, startswith, casesensible)).ToList());
            return r;
        }

        private InputComponent InputComponent => Terminal.InputComponent;
        public Position GetLocalPosition() => InputComponent.GetLocalPosition();
        public int GetInputIndex => this.GetLocalPosition().Left;

        public StringBuilder CurrentLine => Terminal.CurrentLine;

        public string LastSuggestion { get; set; }

        private Func<string, Result<AutocompleteResults>> Callback { get; }

        private IOut Out => Configuration.Out;

        private AutocompleteMode Status { set; get; }  // see this.DefaultMode

        /// <summary>
        /// Returns false when either string is null; otherwise startswith picks a prefix test and
        /// false picks a substring test, with casesensible passed on to the text helpers.
        /// </summary>
        public static bool MatchWord(string text, string prefix, bool startswith, bool casesensible)
        {
            if (text == null || prefix == null) return false;
            return !startswith && text.ContainsNoCase(prefix, casesensible)
                || startswith && text.StartsWithNoCase(prefix, casesensible);
        }
        
        /// <summary>
        /// Acts only on Tab; for any other key the result's Object is false and the line is not
        /// touched.
        /// </summary>
        public Result<bool> HandleInputKey(ConsoleKeyInfo keyInfo)
        {
            var result = new Result<bool>();

            if (keyInfo.Key == ConsoleKey.Tab)
            {
                string key = keyInfo.KeyChar.ToString();
                ClearRange clearrange = ClearRange.BeforePosition;

                var cursorPosition = GetInputIndex;
                var left = cursorPosition;
                // Status is reset to the configured mode on every Tab, before a suggestion is
                // chosen.
                Status = DefaultMode;
                // First, we check the original sentence
                (LastSuggestion, left) = UseAutocomplete(CurrentLine, cursorPosition, Callback);
                
                if (Suggestions.Count == 1 && LastSuggestion.Length > 0)
                    Status = AutocompleteMode.None;

                result.Object = true;
                key = LastSuggestion ?? "";
                // An empty suggestion (no callback, no word before the cursor, or no candidates)
                // leaves the line as it is; otherwise the caption goes in at left, which
                // UseAutocomplete set to the word start after removing the rest of the line.
                if (key.Length > 0)
                {
                    CurrentLine.Insert(left, key);
                    // Redraws the whole line text from the insertion point, then puts the cursor
                    // just after the inserted caption.
                    RenderChunk(left, clearrange);
                    InputComponent.MoveAt(left+ key.Length);
                }
            }
            else
                result.Object = false;

            return result;
        }

        public void RenderChunk(int cursorPosition, ClearRange clearrange = ClearRange.BeforePosition)
        {
            Terminal.InputComponent.WriteText(
                    CurrentLine.ToString(),
                    cursorPosition, clearrange);
        }

        //we need to pass the full sentence and the position of the cursor where autocompleted key is entered
        // returns (string autocompletedwith(left), int startPosition(start where the text was added))
        private (string, int) UseAutocomplete(StringBuilder sentence, int position, Func<string, Result<AutocompleteResults>> callback)
        {
            // Returns an empty suggestion with index 0 when there is no callback. When a word is
            // found, focus moves to the InfoFeature component, and its content position seeds the
            // returned index. That index is replaced by the word start only when cached candidates
            // match the word.
            string suggestion = "";
            int MaxSuggestions = 0;
            Position pos = new Position();
            string word_typed_so_far = null;
            string lastslice = null;
            int start_of_typed_word = 0;
            if (callback != null)
                (start_of_typed_word, word_typed_so_far, lastslice) =
                    TextUtils.GetWordPartBeforePosition(sentence.ToString(), position);
            if (word_typed_so_far != null)
            {
                var infocmp = Terminal.MoveFocusByFeature<InfoFeature>(true);
                pos = infocmp.ContentBoundingBox.Position();
                // A new word queries the callback and replaces the list only when the call
                // finished with at least one candidate; the same word keeps the cached list and
                // its current position.
                if (Suggestions.Prefix != word_typed_so_far) //check if previous cached results could be used 
                {
                    Suggestions.Prefix = word_typed_so_far;
                    var found = callback(word_typed_so_far);
                    if (found.Finished && found.Object != null && found.Object.Any())
                        Suggestions.Set(found.Object.ToList());
                }
                MaxSuggestions = Suggestions?.Count ?? 0;
                if (Suggestions.Prefix == word_typed_so_far && Suggestions.Any())
                {
                    // A single candidate is taken directly, whatever the mode.
                    if (this.Suggestions.Count == 1)
                    {
                        suggestion = this.Suggestions.Get().Caption;
                    }
                    else if (this.Status == AutocompleteMode.SelectionPrompt)
                    {
                        // SelectionPrompt shows the whole list as a lookup and takes the caption
                        // of the chosen entry.
                        suggestion = Out.ShowLookup("",
                                this.Suggestions.ToList(), null, null,
                                 viewType: LookupViewType.List, choices: OutChoices.OKCancel).Item1.Caption;
                    }
                    else if (this.Status == AutocompleteMode.Inline)
                    {
                        suggestion = this.Suggestions.Get().Caption;
                        // When lastslice already equals the current caption, Next advances through
                        // the list; countIterated caps this at MaxSuggestions steps, so a list in
                        // which every caption matches cannot loop forever.
                        var countIterated = MaxSuggestions;
                        // because we allready typed the text, alredy includes the 
                        // whole word, check if word has been found already, if yes, cycle suggestions in the list for next 
                        while (lastslice == suggestion && countIterated-- > 0)//if we get the same suggestion, it matches allredy entered match, so cycle
                        {
                            Suggestions.Next();
                            suggestion = this.Suggestions.Get().Caption;
                        }
                        // if user already entered the suggestion, use next one. otherwise use default 
                    }
                    
                    pos.Left = start_of_typed_word;
                    // Removes everything from the word start to the end of the line, including any
                    // text after the cursor, so the caller's insert replaces the typed word with
                    // the full caption.
                    sentence.Remove(start_of_typed_word, sentence.Length - start_of_typed_word);
                }
            }
            return (suggestion, pos.Left);
        }

        /// <summary>
        /// Autocomplete adds no panel content.
        /// </summary>
        internal override string Update(IComponent component)
        {
            return "";
        }
    }


    public class AutoCompleteResult : CodeCaptionPair
    {
        public AutoCompleteResult() { }

        public AutoCompleteResult(string caption) : base(caption)
        {

        }

        public string FullName { get; set; }
    }
    /// <summary>
    /// Navigable candidate list tagged with the prefix that produced it; UseAutocomplete compares
    /// that prefix to decide whether the list can be reused.
    /// </summary>
    public class AutocompleteResults : NavList<AutoCompleteResult>
    {
        public AutocompleteResults(string prefix) : this(prefix, null) { }

        public AutocompleteResults(string prefix, List<AutoCompleteResult>? list = null) : base(list)
        {
            Prefix = prefix;
        }

        public AutocompleteResults(List<AutoCompleteResult>? list = null) : this((string)null, list) { }

        public string Prefix { set;get; }
    }
}
