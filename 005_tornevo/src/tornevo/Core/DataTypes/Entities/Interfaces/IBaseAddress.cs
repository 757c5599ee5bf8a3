/*
 * Shared address fields: city, street and postal code, named in lower camel case.
 */
namespace tornevo.Core.DataTypes.Entities.Interfaces
{
    public interface IBaseAddress
    {
        public string city { get; set; }
        public string street { get; set; }
        public string postalCode { get; set; }
    }
}
