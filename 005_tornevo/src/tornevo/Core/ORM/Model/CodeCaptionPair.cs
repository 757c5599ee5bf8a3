/*
 * An integer code paired with a caption, plus description and selection/disabled flags for UI
 * lists. The extension turns a string array into pairs numbered from 1.
 */
using tornevo.Core.API.Utils;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    public class CodeCaptionPair : ICaption, ICaption<int>, IDescription, IDisabled, ISelected
    {
        public CodeCaptionPair()
        {
        }
        public CodeCaptionPair(string caption)
        {
            Caption = caption;
        }
        public CodeCaptionPair(int code, string caption) : this(caption)
        {
            Code = code;
        }

        public int Code { get; set; }
        public string Caption { get; set; }
        public string CaptionFormat { get; set; }
        public string Description { get; set; }
        public bool Disabled { get; set; }
        public bool Selected { get; set; }
        public virtual string SelectedCaption { get; set; }

        /// <summary>
        /// Ignores context and returns Caption unchanged.
        /// </summary>
        public string GetCaption<T>(T context)
        {
            return Caption;
        }
    }

    public static class CodeCaptionPairExtensions
    {
        /// <summary>
        /// Codes follow array position plus one: ["A","B"] gives (1,"A") and (2,"B"). A null array
        /// gives an empty list.
        /// </summary>
        public static List<CodeCaptionPair> ToCodeCaptionPairs(this string[] arr) => arr == null ? new List<CodeCaptionPair>() :
            new List<CodeCaptionPair>(arr.Select((x, i) => new CodeCaptionPair(i + 1, x)));
    }
}
