/*
 * Describes the invoice issuer's tax number, branch and address, built from loose values, a
 * BaseAddress or a myDATA PartyType; every non-default constructor ends in the seven-argument one.
 * When the API endpoint is in the testing stage, that constructor replaces the tax number with a
 * fixed value, whatever was passed.
 */
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.ORM.Model.Parochos
{
	public class Issuer : tornevo.Core.DataTypes.Entities.Interfaces.IAddress, tornevo.Core.DataTypes.Entities.Interfaces.IBaseAddress
	{
		public Issuer()
		{
		}

		public Issuer(string vatNumber, int branch, tornevo.Core.ORM.Model.BaseAddress address) : this(vatNumber, branch, address.country, address.city, address.street, address.streetNumber, address.postalCode)
		{
		}

		/// <summary>
		/// Fills the fields from the party, with the country turned into its XmlEnum code; then,
		/// when an address exists, SetAddress overwrites street, number, city and postal code,
		/// putting placeholder text in any that are null.
		/// </summary>
		public Issuer(PartyType issuer) : this(issuer.vatNumber, issuer.branch, Utils.ConvertToString(issuer.country), issuer.address?.city, issuer.address?.street, issuer.address?.number, issuer.address?.postalCode)
		{
			var address = issuer.address;
			if (address != null)
			{
				Utils.SetAddress(this, address);
			}
		}

		public Issuer(string vatNumber, int branch, string country, string city, string street, string streetNumber, string postalCode)
		{
			this.vatNumber = vatNumber;
			this.country = country;
			this.branch = branch;
			this.city = city;
			this.street = street;
			this.streetNumber = streetNumber;
			this.postalCode = postalCode;
			// Runs after the assignments, so the override wins; a null EndpointInfo counts as not
			// testing.
			if (Configuration.APIClient.EndpointInfo?.Stage == tornevo.Core.API.StageEnum.Testing)
			{
				this.vatNumber = "000000050";
			}
		}

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(true, tornevo.Core.ORM.Model.UBL.BT._31, "Issuer's TIN")]
		public string vatNumber { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, "Issuer's Company Branch N/A as registered in Tax Authorities' platform")]
		public System.Nullable<int> branch { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(true, tornevo.Core.ORM.Model.UBL.BT._40, "Issuer's country ISO 3166-1 alpha-2")]
		public string country { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, tornevo.Core.ORM.Model.UBL.BT._37, "Issuer's city")]
		public string city { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, tornevo.Core.ORM.Model.UBL.BT._35, "Issuer's address street")]
		public string street { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, tornevo.Core.ORM.Model.UBL.BT._35, "Issuer's address street number")]
		public string streetNumber { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, tornevo.Core.ORM.Model.UBL.BT._38, "Issuer's address postal code")]
		public string postalCode { get; set; }
	}
}
