/*
 * ORM entity for one row of the Flowsteps table, with each property mapped to a column by
 * ModelAttributes. The Flow the step belongs to is fetched through its flow_code when foreign keys
 * are loaded on demand.
 */
using tornevo.Core.ORM.Interfaces;
using tornevo.Core.ORM.Model.Attributes;
using System.Data;

namespace tornevo.Core.ORM.Model {

    [ClassAttributes(TableName = "Flowsteps")]
    public class Flowstep : ORMObject {
        public FlowsEnum FlowEnum { get; set; }
        public FlowStepsEnum FlowStepEnum { get; set; }

        /// <summary>
        /// A step built without a row starts with Code -1 instead of taking one from data.
        /// </summary>
        public Flowstep() {
            this.Code = -1;
        }

        public Flowstep(Dict row) : base(row) {
        }
        public Flowstep(DataRow row) : base(row) {
        }

        /// <summary>
        /// Fetches FlowFK only when ondemand is true and flow_code is positive; otherwise FlowFK
        /// keeps whatever value it had.
        /// </summary>
        public override void LoadForeignKeyObjects(bool ondemand) {
            if (ondemand) {
                if (this.flow_code > 0) {
                    this.FlowFK = Configuration.conn.ORMObject<Flow>(this.flow_code);
                }
            }
        }

        #region ORM Fields and Properties 
        [ModelAttributes(Field = "flst_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "flst_visible", ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get; set; }

        #region Reference to Flow FK 
        [ModelAttributes(Field = "flow_code")]
        public int flow_code { get; set; }

        public Flow FlowFK { get; set; }
        #endregion


        [ModelAttributes(Field = "flst_name")]
        public string Name { get; set; }

        [ModelAttributes(Field = "flst_desc")]
        public string flst_desc { get; set; }

        /// <summary>
        /// Has a protected setter, so outside classes can read it but cannot assign it.
        /// </summary>
        [ModelAttributes(Field = "flst_initial")]
        public bool flst_initial { get; protected set; }

        #endregion

    }
}
