/*
 * ORM entity for the FlowstepTransitions table, linking a source Flowstep and a target Flowstep by
 * their codes. Its columns map through ModelAttributes, and both steps are fetched by code when
 * foreign keys are loaded on demand.
 */
using tornevo.Core.ORM.Interfaces;
using tornevo.Core.ORM.Model.Attributes;
using System.Data;

namespace tornevo.Core.ORM.Model {
    [ClassAttributes(TableName = "FlowstepTransitions")]
    public class FlowstepTransition : ORMObject {

        /// <summary>
        /// A transition built without a row starts with Code -1.
        /// </summary>
        public FlowstepTransition() {
            this.Code = -1;
        }

        public FlowstepTransition(Dict row) : base(row) {
        }
        public FlowstepTransition(DataRow row) : base(row) {
        }

        /// <summary>
        /// Each end is fetched on its own, only when ondemand is true and its code is positive, so
        /// a transition with one end missing still loads the other.
        /// </summary>
        public override void LoadForeignKeyObjects(bool ondemand) {
            if (ondemand) {
                if (this.flst_code_fromCode > 0) {
                    this.FlowStepFromFK = Configuration.conn.ORMObject<Flowstep>(this.flst_code_fromCode);
                }
                if (this.flst_code_toCode > 0) {
                    this.FlowStepToFK = Configuration.conn.ORMObject<Flowstep>(this.flst_code_toCode);
                }
            }
        }

        #region ORM Fields and Properties 
        [ModelAttributes(Field = "fltr_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "fltr_visible", ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "fltr_desc")]
        public string fltr_desc { get; set; }

        #region Reference to Flowstep FK 
        [ModelAttributes(Field = "flst_code_from")]
        public int flst_code_fromCode { get; set; }

        public Flowstep FlowStepFromFK { get; set; }
        #endregion
        #region Reference to Flowstep FK 
        [ModelAttributes(Field = "flst_code_to")]
        public int flst_code_toCode { get; set; }

        public Flowstep FlowStepToFK { get; set; }
        #endregion


        /// <summary>
        /// These three values have protected setters, so only this class or a subclass can assign
        /// them.
        /// </summary>
        [ModelAttributes(Field = "cap_code")]
        public int cap_code { get; protected set; }

        [ModelAttributes(Field = "fltr_funcheck")]
        public string fltr_funcheck { get; protected set; }

        [ModelAttributes(Field = "fltr_funtrans")]
        public string fltr_funtrans { get; protected set; }

        #endregion

    }
}
