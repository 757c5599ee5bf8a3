/*
 * Holds a LimeLM response made of a status and a list of product keys. LoadChildren builds
 * ProductKeys from the nested "pkeys" → "pkey" list, creating each key through the mapper's
 * CreateInstance.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;



namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "LimeLMResult",
        IsApiProviderReady = false
        )
    ]
    
    public class ProductKeysResult : ORMObject<LimeLMMapper>
    {
        #region ctors
        public ProductKeysResult() : base()
        {
            Code = -1;
        }
        public ProductKeysResult(Dict row, LimeLMMapper ormmapper) : base(row, null, ormmapper)
        {

        }
        #endregion
        public override void LoadChildren(bool ondemand)
        {
            // When "pkeys" is missing or null, ProductKeys keeps its current value. Each list
            // entry is handed on as a Dict.
            if (row_dict.ContainsKey("pkeys") && row_dict["pkeys"] != null)
            {
                List<object> pkeysrows = (row_dict["pkeys"] as Dict)["pkey"] as List<object>;
                ProductKeys = pkeysrows.Select(x => this.ORMapper.CreateInstance<ProductKey>(x as Dict)).ToList();
            }
        }

        [ModelAttributes(Field = "id")]
        public override int Code { get; set; }

        public  override bool Visible { get; set; }
        [ModelAttributes(Field = "stat")]
        public string Status { get; set; }

        [ModelAttributes()]
        public List<ProductKey> ProductKeys { get; set; }


      
        
    }
}
