/*
 * The full address adds a country and a street number to the base fields; the consignment address
 * adds a number.
 */
namespace tornevo.Core.DataTypes.Entities.Interfaces
{
    public interface IAddress : IBaseAddress
    {
        public string country { get; set; }
        public string streetNumber { get; set; }
    }

    public interface IAddressConsignment : IBaseAddress
    {
        public string number { get; set; }
    }
}
