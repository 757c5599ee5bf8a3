using tornevo.Core.API.mydata.Providers;
using tornevo.Core.ORM.Model.UBL;

namespace tornevo.Core.ORM.Model.Parochos
{
	public class Budget
	{
		public Budget() { }
		/// <param name="type">Type of the budget (Regular Budget = 1, e-PDE = 2 , Other Budget = 3)</param>
		public Budget(BudgetType type, string identifier) {
			// The enum's numeric value is sent as is, so its values must stay aligned with the
			// codes 1, 2 and 3 below.
			this.type = (int)type;
			this.identifier = identifier;
		}

		/// <summary>
		/// Type of the budget (Regular Budget = 1, e-PDE = 2 , Other Budget = 3)
		/// </summary>
		[ModelBTAttributes(false, BT._11, description: "Type of the budget (Regular Budget = 1, e-PDE = 2 , Other Budget = 3)")]
        public int? type { get; set; }

		[ModelBTAttributes(false, description: "Identifier number of the budget")]
		public string identifier { get; set; }
	}
}
