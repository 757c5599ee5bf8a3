/*
 * Reads JSON arrays from every file that matches a wildcard into Dict records. It then builds ORM
 * objects of type T from those records through T's constructor that takes a record and a mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using Newtonsoft;
using Newtonsoft.Json;
using System.IO;

namespace tornevo.Core.ORM
{
    public class JsonMapper : ORMapper
    {
        public Result Result { get; set; }

        public JsonMapper()
        {
        }

        public static Dict[] JSONToArrDict(string fullfilename_with_pattern)
        {
            var dict_ar = new List<Dict>();

            var pattern_filename = Path.GetFileName(fullfilename_with_pattern);
            var folder = Path.GetDirectoryName(fullfilename_with_pattern);
            var files = Directory.GetFiles(folder == "" ? "./" : folder, pattern_filename);

            foreach (var file in files)
            {
                var js = File.ReadAllText(file);

                var js_dict_array = js.Length > 0 ? JsonConvert.DeserializeObject<Dict[]>(js) : null;

                if (js_dict_array != null)
                    dict_ar.AddRange(js_dict_array);
            }

            return dict_ar.ToArray();
        }          

        public static Result<IEnumerable<T>> ORMListObject<T, K>(string jsonfilename, K mapper) where T : ORMObject<K>, new() where K : ORMapper
        {
            var r = new Result<IEnumerable<T>>();
            var dict_ar = JSONToArrDict(jsonfilename);

            // When no records match, indexing [0] throws before the list is built.
            var test = Activator.CreateInstance(typeof(T), new object[] { dict_ar[0], mapper }) as T;

            // This query runs lazily, so each enumeration of the result creates a new set of
            // objects.
            var list = dict_ar.Select(p => Activator.CreateInstance(typeof(T), new object[] { p, mapper }) as T);

            r.Object = list;

            return r;
        }


        /// <summary>
        /// Reads one JSON object from the file and builds a single T from it together with the
        /// mapper.
        /// </summary>
        internal static Result<T> ORMObject<T, K>(string jsonfilename, K mapper) where T : ORMObject<K>, new() where K : ORMapper
        {
            var r = new Result<T>();
            var js = new Result<string>();
            js.Object = File.ReadAllText(jsonfilename);

            var dict = js != null ? JsonConvert.DeserializeObject<Dict>(js.Object) : null;

            var test = Activator.CreateInstance(typeof(T), new object[] { dict, mapper }) as T;

            r.Object = test;

            return r;

        }

    }
}
