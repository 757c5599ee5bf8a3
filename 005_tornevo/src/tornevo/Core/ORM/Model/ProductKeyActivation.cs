/*
 * Models one activation record of a product key, filled by LimeLMMapper from the id, ip, date,
 * type and extra_data fields. DeactivateAct exposes the Code as text and is marked as a
 * delete-link widget. GetORMFieldArray supplies the fields used to show an activation.
 */
using tornevo.Core.Connectivity;
using System;
using System.Data.Common;


namespace tornevo.Core.ORM.Model
{
    public class ProductKeyActivation : ORMObject<LimeLMMapper>
    {
        #region ctors
        public ProductKeyActivation() : base()
        {
            Code = -1;
            
        }
        public ProductKeyActivation(Dict row, LimeLMMapper ormmapper) : base(row, null, ormmapper)
        {

        }
        #endregion
        #region Custom Properties
        [ModelAttributes(Field = "id")]
        public override int Code { get; set; }
       
        [ModelAttributes(Field = "ip")]
        public string Ip { get; set; }
        [ModelAttributes(Field = "date")]
        public DateTime Date { get; set; }
        [ModelAttributes(Field = "type")]
        public string Type { get; set; }
        [ModelAttributes(Field = "extra_data")]
        public string ExtraData { get; set; }
        [ModelAttributes(WidgetAttributes = WidgetAttr.DeleteLink)]
        public string DeactivateAct { get => Code.ToString(); }
        /// <summary>
        /// Returns the date, extra data, IP and deactivate link, in that order, each bound to this
        /// instance; Type is not included.
        /// </summary>
        public ORMField[] GetORMFieldArray()
        {
            ORMField[] fields =
               {
                DBMetaData.GetField<ProductKeyActivation>(x => x.Date, this)
                ,DBMetaData.GetField<ProductKeyActivation>(x => x.ExtraData, this)
                ,DBMetaData.GetField<ProductKeyActivation>(x => x.Ip, this)
                ,DBMetaData.GetField<ProductKeyActivation>(x => x.DeactivateAct, this)
            };
            return fields;
        }




        #endregion
    }
}
