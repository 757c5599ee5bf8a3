/*
 * Connects the JSON mapper to the LimeLM product key service. It searches keys as Dict records and
 * wraps each record in a ProductKey that refers back to this mapper.
 */
using tornevo.Core.API;
using tornevo.Core.API.ProductKeys;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.ORM
{
    public class LimeLMMapper : JsonMapper
    {
        /// <summary>
        /// These settings are handed to the LimeLM client on each GetDict call. base_url is stored
        /// but not passed to it.
        /// </summary>
        public string api_key = null;
        public string base_url = null;
        public int product_id = 0;
        public int version_id = 0;

        public LimeLMMapper() { }
        public LimeLMMapper(string base_url, string api_key, int product_id, int version_id) : base()
        {
            this.base_url = base_url;
            this.api_key = api_key;
            this.product_id = product_id;
            this.version_id = version_id;
        }
        /// <summary>
        /// Runs an advanced search with an empty request, which sets no filters. The result is
        /// returned whether or not it finished.
        /// </summary>
        public Result<Dict[]> GetDict()
        {
            var api = new LimeLM(api_key, product_id, version_id, null, false);

            var request = new LimeLMRequest();

            var res = api.AdvancedSearch_Dict(request, true, true);

            if (!res.Finished) return res;

            return res;


        }
        public List<ProductKey> ProductKeys { get; set; }
        /// <summary>
        /// Each record becomes a ProductKey that refers to this mapper. A null array throws.
        /// </summary>
        public Result<List<ProductKey>> ListProductKeys(Dict[] dict_ar)
        {
            var r = new Result<List<ProductKey>>();

             r.Object =(dict_ar.Select(x => new ProductKey(x, this)).ToList());
            return r;
        }
    }
}
