/*
 * Maps rows of the Installations table, each recording an installation's code, date, version text
 * and visibility flag, and is marked as not ready for the API provider. The inst_dbversion column
 * is read into MinimumVersion instead of a property named after the column.
 */
using System;
using System.Data.Common;
using System.Data;


namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Installations", IsApiProviderReady = false)]
    public class Installation : ORMObject
    {
        #region ctors
        public Installation() : base()
        {
            Code = -1;
        }
        public Installation(Dict row) : base(row)
        {

        }
        public Installation(DataRow row) : base(row)
        {

        }
        #endregion
        #region Properties
        [ModelAttributes(Field = "inst_code")]
        public override int Code { get; set; }
        [ModelAttributes(Field = "inst_date")]
        public DateTime inst_date { get; set; }
        [ModelAttributes(Field = "inst_version")]
        public string inst_version { get; set; }
        [ModelAttributes(Field = "inst_visible")]
        public override bool Visible { get; set; }
        [ModelAttributes(Field = "inst_dbversion")]
        public string MinimumVersion { get; set; }
        #endregion
    }
}
