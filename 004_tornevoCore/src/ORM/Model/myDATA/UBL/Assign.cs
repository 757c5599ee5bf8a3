/*
 * Builds UBL element objects for business terms and records each assignment for debugging. The BT
 * extension methods turn empty strings into null and create the element through the constructor
 * that fits the argument list. For a BT with a description, they also append a UBLElement with its
 * XML path and value to btlogs. Paths come from the result type's XmlRoot or else from the
 * business-term table that LoadMetadata reads into UBLBuilder. State is static and shared: Init
 * must run before the first logged assignment of each document, and Finish reads what was
 * collected.
 */
using System.Collections.Generic;
using DevExpress.Utils;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.UBL;
using tornevo.Core.API.UBL;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.API.Utils;
using System;
using System.IO;
using System.Linq;
using Spectre.Console;
using Text = Spectre.Console.Text;
using System.Xml.Serialization;

namespace tornevo.Core.ORM.Model.myDATA.UBL
{
    /// <summary>
    /// Assign Business Terms code, conditionally to their contents
    /// </summary>
    public static class Assign
    {
        /// <summary>
        /// Log file in the application temp folder; Finish only empties it, and only when it
        /// already exists.
        /// </summary>
        static string logfile => Path.Combine(Configuration.app_temp_dir, "assign_bt.log");

        /// <summary>
        /// Business Terms logging used to debug the system
        /// </summary>
        public static List<UBLElement> btlogs { get; set; }

        /// <summary>
        /// Initialize once at the start of each document
        /// </summary>
        internal static void Init()
        {
            btlogs = new List<UBLElement>();
        }

        /// <summary>
        /// True only when the configured output is an ANSI console; Finish prints the grid only in
        /// that case.
        /// </summary>
        static bool Ansi => Configuration.Out is AnsiConsoleOut;

        public static UBLBuilder UBLBuilder { get; internal set; }
        /// <summary>
        /// Not null-safe, unlike UBLMetadata: reading it with no UBLBuilder set throws. UBLBuilder
        /// must therefore be assigned before LoadMetadata runs or an assignment falls back to the
        /// table path.
        /// </summary>
        public static UBLElement[] UBLElements => UBLBuilder.UBLElements;

        public static UBLMetadata UBLMetadata => UBLBuilder?.UBLMetadata;
        /// <summary>
        /// Does nothing when no assignments were logged. With writeToFile, it truncates an existing
        /// log file to empty. With printToConsole on an ANSI console, it lays the log out as a grid
        /// of business term, element and value, records it, and passes the exported text to the
        /// console logger under the "UBL" tag.
        /// </summary>
        internal static void Finish(bool writeToFile = true, bool printToConsole = false)
        {
            if (btlogs.Any())
            {
                if (writeToFile)
                    if (File.Exists(logfile)) File.WriteAllText(logfile, string.Empty);
                if (printToConsole)
                {
                    if (Ansi)
                    {
                        using (var recorder = AnsiConsole.Console.CreateRecorder())
                        {
                            var grid = new Grid
                            {
                                Expand = true
                            };
                            grid.AddColumns(3);
                            // The middle column, holding the element path, is fixed at 100 cells
                            // wide.
                            grid.Columns[1].Width = 100;
                            grid.AddRow(new Text("Bussiness Term", new Style(Color.Red, Color.Black)).LeftJustified(),
                                   new Text("Element", new Style(Color.Green, Color.Black)).Centered(),
                                   new Text("Value", new Style(Color.Blue, Color.Black)).RightJustified());
                            foreach (var line in btlogs)
                            {
                                // Null cells become empty strings, and a row whose ToArray3 result
                                // is null is skipped rather than added.
                                var linetoWrite = line.ToArray3()?.Select(x => x ?? "").ToArray();
                                if (linetoWrite!=null) grid.AddRow(linetoWrite);
                            }
                            recorder.Write(grid);
                            Configuration.ConsoleOut.LogInfo(recorder.ExportText(), "UBL");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Assign value
        /// </summary>
        public static decimal Set(this BT bt, decimal value) => bt.Set<decimal>(value);

        /// <summary>
        /// Logs with no argument list, so the logged value is the result's default string form. An
        /// empty string becomes null before the cast, e.g. Set(bt, "") returns null.
        /// </summary>
        public static T Set<T>(this BT bt, T value)
        {
            var tval = (T)ValidateValue(value);
            LogAssign(bt, tval, null);
            return tval;
        }

        /// <summary>
        /// Assigns the same value under every BT in the array, logging once per BT. The result is
        /// the last one's, or default(T) for an empty array.
        /// </summary>
        public static T Set<T>(this BT[] bt, T value)
        {
            T tval = default;
            foreach (var x in bt)
            {
                tval = x.Set(value);
            }
            return tval;
        }

        /// <summary>
        /// Assign monetary amount
        /// </summary>
        public static T NewAmount<T>(decimal amount, string currencyID = null, params object[] values) where T : new()
        {
            return NewAmount<T>(BT.None, amount, currencyID, values);
        }
        /// <summary>
        /// The argument list is the amount, then the currency (DefaultCurrencyID when currencyID is
        /// null), then values, joined with Union, which drops repeats. E.g. NewAmount&lt;T&gt;(bt,
        /// 5m, "EUR", "EUR") passes just (5m, "EUR"), and the constructor is chosen from those
        /// argument types.
        /// </summary>
        public static T NewAmount<T>(this BT bt, decimal amount, string currencyID = null, params object[] values) where T : new()
        {
            return bt.New<T>(new object[] { amount, currencyID ?? DefaultCurrencyID }.Union(values).ToArray());
        }
        /// <summary>
        /// Assign decimal numeric value
        /// </summary>
        public static T NewNumeric<T>(this BT bt, decimal decvalue, params object[] values) where T : new()
        {
            // Union applies here too, so any value equal to decvalue or to an earlier value is
            // dropped from the constructor arguments.
            return bt.New<T>(new object[] { decvalue }.Union(values).ToArray());
        }
        /// <summary>
        /// Return as is the value of an element
        /// </summary>
        public static T New<T>(this BT bt, params object[] values) where T : new()
        {
            return bt.AssignBT<T>(values);
        }
        public static T New<T>(params object[] values) where T : new()
        {
            return New<T>(BT.None, values);
        }

        /// <summary>
        /// Returns default(T) without logging when values is null. Empty strings are replaced by
        /// null in place, so a caller-supplied array changes as well. With no arguments, or every
        /// argument null, no instance is created but the default result is still logged. Otherwise
        /// Activator.CreateInstance picks the constructor whose parameters fit the argument types,
        /// and it throws when none fits.
        /// </summary>
        public static T AssignBT<T>(this BT bt, params object[] values) where T : new()
        {
            if (values == null) return default;
            for (int x = 0; x < values.Length; x++) values[x] = ValidateValue(values[x]);
            var tval = values.Any(x => x != null) ? (T)Activator.CreateInstance(typeof(T), values) : default;
            LogAssign(bt, tval, values);
            return tval;
        }

        private static void LogAssign<T>(BT bt, T result, params object[] values)
        {
            string docElementName;
            string elementNameSpace;
            // Only business terms other than BT.None that carry a description attribute are
            // logged. The nested New overloads rely on this so that only the innermost element is
            // logged.
            if ((bt != BT.None) && (EnumUtils.GetAttrDesc(bt) != null))
            {
                // The path is first taken from the result type's XmlRoot element name with its
                // namespace prefix, e.g. a root named ID in a namespace mapped to cbc gives
                // "cbc:ID". It stays null when there is no XmlRoot, no element name, or a
                // namespace missing from the map.
                string[] path = null;
                var type = result?.GetType();
                if (type != null)
                {
                    var xmlRoot = ReflectionUtils.GetClassAttribute<XmlRootAttribute>(type);
                    if (xmlRoot != null)
                    {
                        docElementName = xmlRoot.ElementName;
                        if (docElementName != null)
                        {
                            if (xmlRoot.Namespace != null && namespaces.ContainsKey(xmlRoot.Namespace))
                            {
                                elementNameSpace = namespaces[xmlRoot.Namespace];
                                if (elementNameSpace != null) path = new string[] { $"{elementNameSpace}:{docElementName}" };
                            }
                        }
                    }
                }

                // Fallback: the path of the first loaded business-term entry for this BT, which
                // requires UBLElements to have been loaded by LoadMetadata.
                if (path == null)
                {
                    var pathstring = UBLBuilder.UBLElements.FirstOrDefault(x => x.BusTerm.BT == bt)?.SinglePath;
                    if (pathstring != null) path = pathstring;
                }

                // With an argument list, the logged value is its items' strings joined by commas,
                // e.g. (5m, "EUR") logs "5,EUR". Without one, it is the result's default string.
                var value = values == null ? result?.ToDefaultString() : (values.Select(x => x?.ToString()).ToText(",") ?? "");

                var line = new UBLElement(BusTerm.FromBT(bt), path, value);
                btlogs.Add(line);
            }
        }

        private static object ValidateValue(object value)
        {
            // Maps an empty string to null and returns every other value unchanged.
            return (value is string s && string.IsNullOrEmpty(s))?null:value;
        }

        public static T1 New<T1, T2>(this BT bt, params object[] values) where T1 : new() where T2 : new()
        {
            // Builds T2 from values under bt, then T1 from that single T2 instance under BT.None,
            // so only the inner element is logged.
            return New<T1>(BT.None, new object[] { New<T2>(bt, values) });
        }

        public static T1 New<T1, T2, T3>(this BT bt, params object[] values) where T1 : new() where T2 : new() where T3 : new()
        {
            // Same nesting over three levels: T3 is built and logged under bt, then wrapped in an
            // unlogged T2 and an unlogged T1.
            return New<T1>(BT.None, new object[] { New<T2>(BT.None, new object[] { New<T3>(bt, values) }) });
        }

        /// <summary>
        /// Wraps item in a one-element array of T.
        /// </summary>
        public static T[] ToArray<T>(this T item, BT bt = BT.None) where T : new()
        {
            System.Type type = typeof(T);
            int size = 1;
            var array = Array.CreateInstance(type, size);
            array.SetValue(item, 0);
            return array.Cast<T>().ToArray();
        }

        public static void LoadMetadata()
        {
            // Loads the table once; later calls keep the elements already held by UBLBuilder.
            if (UBLElements == null) UBLBuilder.UBLElements = LoadBusTerms(UBLMetadata.GetAssetsFolderFullPath("busterms.txt"));
        }

        /// <summary>
        /// Each line is split on whitespace into business term id, cardinality and dotted path, so
        /// columns need exactly one whitespace character between them. The last path segment
        /// becomes UBLTag and the rest SinglePath, e.g. "BT-1 1..1 Invoice.ID" gives SinglePath
        /// [Invoice] and tag ID. A line whose first column yields no business term becomes a null
        /// entry.
        /// </summary>
        public static UBLElement[] LoadBusTerms(string filename)
        {
            // The asynchronous read is waited on synchronously, so the call blocks until the whole
            // file is read.
            var res = File.ReadAllLinesAsync(filename).GetAwaiter().GetResult().Select(x =>
            {
                string[] cols = x.Split();
                var busTerm = BusTerm.OneFromText(cols[0], "BT-XXX");
                if (busTerm != null)
                {
                    var PathParts = cols[2].Split(".");
                    return new UBLElement()
                    {
                        BusTerm = busTerm,
                        Cardinality = cols[1],
                        SinglePath = PathParts.SkipLast(1).ToArray(),
                        UBLTag = PathParts.Last()
                    };
                }
                else return null;
            }).ToArray();
            return res;
        }

        /// <summary>
        /// Namespace to prefix map, used to build XML paths for logging
        /// </summary>
        public static Dictionary<string, string> namespaces = StandardBusinessDocument.GetNamespaces().ToArray().ToDictionary(x => x.Namespace, x => x.Name);

        /// <summary>
        /// Element namespace to prefix map
        /// </summary>
        public static Dictionary<string, string> elementnamespaces = StandardBusinessDocument.GetElementNamespaces().ToArray().ToDictionary(x => x.Namespace, x => x.Name);

        /// <summary>
        /// Used as default currency ID, if amount has no currency specified
        /// </summary>
        public static string DefaultCurrencyID = "EUR";

        /// <summary>
        /// Used as default endpoint scheme ID
        /// </summary>
        public static string EndpointSchemeID = "9933";




    }
}
