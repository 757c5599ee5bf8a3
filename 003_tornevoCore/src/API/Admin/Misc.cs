/*
 * Builds in-memory flows, their steps and the transitions between steps in static lists, giving
 * each entry a code from its own counter and then linking entries to each other through those
 * codes.
 */
using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.API.Admin;

class Misc : APIClass {
	/// <summary>
	/// Each seed is pre-incremented before use, so codes start at 1 and rise by one per entry.
	/// </summary>
	static private int FlowsSeed = 0;
	static private int FlowstepsSeed = 0;
	static private int FlowstepTransitionsSeed = 0;
	static public List<Flow> Flows = [];
	static public List<Flowstep> Flowsteps = [];
	static public List<FlowstepTransition> FlowstepTransitions = [];

	/// <summary>
	/// Each call appends new entries with fresh codes; nothing is cleared first.
	/// </summary>
	static internal void FlowInit() {
		Flows.Add(new Flow { Code = ++FlowsSeed, flow_name = "FLOW_UPLOAD_USERDATA", flow_desc = "Upload user data (db, logs)" });

		// Steps find their flow by name, so the flow must already be added; First throws when
		// nothing matches.
		Flowsteps.AddRange([
			new Flowstep { Code = ++FlowstepsSeed, flow_code = Flows.First(x=>x.flow_name=="FLOW_UPLOAD_USERDATA").Code, Name = "STEP_UPLOAD_USERDATA_INITIAL", flst_desc="Initial" },
			new Flowstep { Code = ++FlowstepsSeed, flow_code = Flows.First(x=>x.flow_name=="FLOW_UPLOAD_USERDATA").Code, Name = "STEP_UPLOAD_USERDATA_DATA_READY", flst_desc="Data are ready for upload" },
			new Flowstep { Code = ++FlowstepsSeed, flow_code = Flows.First(x=>x.flow_name=="FLOW_UPLOAD_USERDATA").Code, Name = "STEP_UPLOAD_USERDATA_DATA_UPLOADED", flst_desc="Data have been uploaded" },
		]);
		FlowstepTransitions.AddRange([
			// upload of user data
			new FlowstepTransition { Code = ++FlowstepTransitionsSeed, fltr_desc = "Prepare data for upload", flst_code_fromCode = Flowsteps.First(x => x.Name == "STEP_UPLOAD_USERDATA_INITIAL").Code, flst_code_toCode = Flowsteps.First(x => x.Name == "STEP_UPLOAD_USERDATA_DATA_READY").Code },
			new FlowstepTransition { Code = ++FlowstepTransitionsSeed, fltr_desc = "Prepare data for upload", flst_code_fromCode = Flowsteps.First(x => x.Name == "STEP_UPLOAD_USERDATA_INITIAL").Code, flst_code_toCode = Flowsteps.First(x => x.Name == "STEP_UPLOAD_USERDATA_DATA_READY").Code },
		]);
		// Links are set only after all three lists are filled, by matching the stored codes.
		Flows.ForEach(x => {
			x.Flowsteps = Flowsteps.Where(y => y.flow_code == x.Code).ToList();
		});
		Flowsteps.ForEach((x) => {
			x.FlowFK = Flows.First(y => y.Code == x.flow_code);
		});
		FlowstepTransitions.ForEach(x => {
			x.FlowStepFromFK = Flowsteps.First(y => y.Code == x.flst_code_fromCode);
			x.FlowStepToFK = Flowsteps.First(y => y.Code == x.flst_code_toCode);
		});
	}
}
