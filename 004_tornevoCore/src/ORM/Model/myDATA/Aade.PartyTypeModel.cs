/*
 * Adapts a PartyType for display and editing. The name and address fields are exposed as flat
 * strings, and a missing address is shown as "-" until one is written.
 */
using tornevo.Core.Model;

namespace tornevo.Core.ORM.Model.myDATA
{
    public class PartyTypeObject
    {
        PartyType party { get; set; }

        public PartyTypeObject(PartyType partytype)
        {
            party = partytype;
        }

        public string vatNumber => party.vatNumber;

        public string branch => Utils.Branch(party.branch);

        public string name { get => party.name; set => party.name = value; }

        AddressType address => party.address;

        /// <summary>
        /// Lazily creates the address so that any address setter can run on a party without one.
        /// </summary>
        void CreateIfEmpty()
        {
            if (party.address == null)
            {
                party.address = new AddressType();
            }
        }

        public string address_street
        {
            // The first address write creates an empty AddressType. After that, fields never set
            // read as their stored values, not "-".
            get => address != null ? address.street : "-"; set { this.CreateIfEmpty(); address.street = value; }
        }

        public string address_number
        {
            get => address != null ? address.number : "-"; set { this.CreateIfEmpty(); address.number = value; }
        }

        public string address_postalCode
        {
            get => address != null ? address.postalCode : "-";
            set { this.CreateIfEmpty(); address.postalCode = value; }
        }

        public string address_city
        {
            get => address != null ? address.city : "-"; set { this.CreateIfEmpty(); address.city = value; }
        }

        /// <summary>
        /// Country is stored on the party itself, not on the address, so setting it does not create
        /// an address.
        /// </summary>
        public CountryType address_country { get => party.country; set { party.country = value; } }
    }
}
