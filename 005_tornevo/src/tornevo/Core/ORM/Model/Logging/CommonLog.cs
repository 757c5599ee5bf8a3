/*
 * Holds the debug-level checks and the attributes that describe log output. IsLevel compares a
 * level with Configuration.DebugLevel; for a DialogType, the level comes from its
 * CriticalityAttribute. LogLinePropertyAttribute marks where a property's value sits in a split
 * log line, as used by the line kinds in AwsLambdaLog.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model.Logging
{
    public static class DebugExtensions
    {
        /// <summary>
        /// True when the configured level is at or above the given one in the enum's order, so a
        /// level placed higher in the enum needs a higher configured level.
        /// </summary>
        public static bool IsLevel(this DebugLevel debug) =>
            Configuration.DebugLevel >= debug;

        /// <summary>
        /// Reads the level from the CriticalityAttribute on the DialogType value and then compares
        /// it in the same way.
        /// </summary>
        public static bool IsLevel(this DialogType dialog) =>
            Configuration.DebugLevel >= dialog.GetEnumAttr<CriticalityAttribute, DialogType>().Level;
    }

    /// <summary>
    /// A kind of log line; each kind has its own static Label and matches lines starting with it.
    /// </summary>
    public interface ILogLineTypeBase
    {
        bool MatchCondition(string[] p);
    }
    public class LogAttribute : CommonAttribute
    {
        /// <summary>
        /// The base attribute receives the criticality's enum name.
        /// </summary>
        public LogAttribute(DialogType criticality, bool isfinal, string caption) : base(criticality.ToString())
        {
            this.Criticality = criticality;
            this.Isfinal = isfinal;
            this.Caption = caption;
        }

        public DialogType Criticality { get; }
        public bool Isfinal { get; }
        public string Caption { get; }
    }

    public class CriticalityAttribute : Attribute
    {
        public CriticalityAttribute(DebugLevel level)
        {
            this.Level = level;
        }

        public DebugLevel Level { get; }
    }

    public class LogLineFormatAttribute : Attribute
    {
        public LogLineFormatAttribute(Func<string[], bool> matchingCondition)
        {
            MatchingCondition = matchingCondition;
        }
        public Func<string[], bool> MatchingCondition { get; }
    }

    public class LogLinePropertyAttribute : Attribute
    {
        public string Name { get; }
        public int Position { get; }
        public string Key { get; }
        public string Delimiter { get; }
        public bool IsKeyValue { get; }

        /// <summary>
        /// With the default arguments, a property is read by position, has no key and uses ":" as
        /// its delimiter.
        /// </summary>
        public LogLinePropertyAttribute(string name, int position, string key = "", string delimiter = ":", bool isKeyValue = false)
        {
            this.Name = name;
            this.Position = position;
            this.Key = key;
            this.Delimiter = delimiter;
            this.IsKeyValue = isKeyValue;
        }
    }


}
