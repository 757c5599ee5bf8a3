/*
 * Fetches JSON through GenericWebRequest and turns it into ORM objects or a Dict. Each method can
 * first narrow the response text to the first capture group of a regular expression, then passes
 * it to JsonHelper.Deserialize. Each mapped object is built through T's constructor that takes the
 * deserialized data and the mapper.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using System.Net.Http;
using System.Dynamic;
using System.Text.RegularExpressions;

namespace tornevo.Core.WebRequests
{
    static class Json
    {
        internal static Result<IEnumerable<T>> ORMListObject<T,K>(RequestDetails req,  K mapper, string regex = null) 
            where T : ORMObject<K>, new()
            where K : ORMapper
        {
            var results = new Result<IEnumerable<T>>();
            var resultJson = GenericWebRequest.ExecuteResult(req);
            results.MergeItems(resultJson);
            // If the merged result is not marked finished, it is returned at once with no object
            // set.
            if(!results.Finished)
                return results;

            var strr = (string)null;
            if (regex != null)
                strr = Regex.Match(resultJson.Object, regex).Groups[1].Value;
            else strr = resultJson.Object;

            var dictL = (resultJson.Object != null ? (JsonHelper.Deserialize(strr) as List<dynamic>).Cast<Dict>() : null);

            // Select is lazy, so the T instances are created only when the caller enumerates. A
            // fresh set is built on every new enumeration, so item identity is not stable across
            // passes.
            IEnumerable<T> objs = dictL.Select(p => Activator.CreateInstance(typeof(T), p, mapper) as T);
            results.Object = objs;
            return results;
        }
        internal static Result<T> ORMObject<T,K>(RequestDetails req,  K mapper, string regex = null)
            where T : ORMObject<K>, new()
            where K : ORMapper
        {
            var results = new Result<T>();

            var resultJson = ToDict(req, regex);

            T a = Activator.CreateInstance(typeof(T), resultJson, mapper) as T;

            results.Object = a;
            return results;
        }

        internal static Result<Dict> ToDict(RequestDetails req, string regex)
        {
            var results = new Result<Dict>();
            var resultJson = GenericWebRequest.ExecuteResult(req);
            results.MergeItems(resultJson);
            if (!results.Finished)
                return results;

            var strr = (string)null;
            if (regex != null)
                strr = Regex.Match(resultJson.Object, regex).Groups[1].Value;
            else strr = resultJson.Object;

            // Deserialization runs only when there is text. JSON that does not deserialize to a
            // Dict leaves Object null through the as cast.
            if(strr!=null)
                results.Object = (JsonHelper.Deserialize(strr) as Dict);
            return results;
        }
    }
}
