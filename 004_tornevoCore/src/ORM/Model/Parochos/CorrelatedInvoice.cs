using tornevo.Core.ORM.Model.UBL;

namespace tornevo.Core.ORM.Model.Parochos
{
	public class CorrelatedInvoice
	{
		/// <summary>
		/// Either value may be null; the external id is absent when no original invoice is linked.
		/// </summary>
		public CorrelatedInvoice(long? mark, string extSystemId) {
			this.mark = mark;
			this.extSystemId = extSystemId;
		}

		/// <summary>
		/// Original Invoice id as defined in your ERP System
		/// </summary>
		[ModelBTAttributes(mandatory: false, description: "Original Invoice id as defined in your ERP System")]
		public string extSystemId { get; set; }

		/// <summary>
		/// Original Invoice transmission M.AR.K
		/// </summary>
		[ModelBTAttributes(mandatory: false, description: "Original Invoice transmission M.AR.K")]
		public long? mark { get; set; }
	}
}
