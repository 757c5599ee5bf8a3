/*
 * Holds the connection settings for a LimeLM product-key service and turns the dictionaries that
 * service returns into ProductKey objects, each holding a reference back to this mapper.
 */
using tornevo.Core.API;
using tornevo.Core.API.ProductKeys;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.ORM
{
    public class LimeLMMapper : JsonMapper
    {
        public string api_key = null;
        public string base_url = null;
        public int product_id = 0;
        public int version_id = 0;

        public LimeLMMapper(string base_url, string api_key, int product_id, int version_id)
        {
            this.base_url = base_url;
            this.api_key = api_key;
            this.product_id = product_id;
            this.version_id = version_id;
        }

        /// <summary>
        /// Builds a default LimeLMRequest, and the value it returns is the AdvancedSearch_Dict
        /// result.
        /// </summary>
        public Result<Dict[]> GetDict()
        {
            // create the connector
            var con = new tornevo.Core.API.ProductKeys.LimeLM(api_key, 316, 376);
            // build the request
            var req = new LimeLMRequest();
            var ret = con.AdvancedSearch_Dict(req);
            var ret2 = con.Activity_Dict(req);
            return ret;
        }
        
        public List<ProductKey> ProductKeys { get; set; }

        /// <summary>
        /// Makes one ProductKey per dictionary and keeps the input order. It does not fill the
        /// ProductKeys property.
        /// </summary>
        public List<ProductKey> ListProductKeys(Dict[] dict_ar)
        {
            return dict_ar.Select(x => new ProductKey(x, this)).ToList();
        }

    }
    
}
