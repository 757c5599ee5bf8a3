/*
 * Holds the public-sector data of an invoice: contracting authority, contract and organizational
 * unit, plus an optional description and budget.
 */
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.ORM.Model.Parochos
{
	public class PublishDetails
	{
		public PublishDetails()
		{
		}

		/// <summary>
		/// Sets the four identifying fields only; contractDescription, budget and
		/// CompanyTitleName_44 keep their defaults.
		/// </summary>
		public PublishDetails(string contractingAuthorityID, string contractIdentifier, string organizationalUnitName, string organizationalUnitCode)
		{
			this.contractingAuthorityID = contractingAuthorityID;
			this.contractIdentifier = contractIdentifier;
			this.organizationalUnitName = organizationalUnitName;
			this.organizationalUnitCode = organizationalUnitCode;
		}

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, tornevo.Core.ORM.Model.UBL.BT._46, "Public Authority Identifier")]
		public string contractingAuthorityID { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, tornevo.Core.ORM.Model.UBL.BT._12, "The Identifier of the contract with the public Institution")]
		public string contractIdentifier { get; set; }

		public string contractDescription { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, tornevo.Core.ORM.Model.UBL.BT._10, "The Identifier of the contract with the public Institution")]
		public string organizationalUnitName { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, tornevo.Core.ORM.Model.UBL.BT._10, "The Identifier of the contract with the public Institution")]
		public string organizationalUnitCode { get; set; }

		public Budget budget { get; set; }

		/// <summary>
		/// Private, so it is reached only through Get_44 and Set_44; Set_44 also returns the value
		/// it stored, so a call can sit inside an expression.
		/// </summary>
		private string CompanyTitleName_44 { get; set; }

		public string Get_44() => CompanyTitleName_44;
		public string Set_44(string value) => CompanyTitleName_44 = value;
	}
}
