/*
 * XmlEnum sets the text XmlSerializer writes and reads for each member, such as "parkingcarwash"
 * for ParkingCarWash. The numeric values are 0, 1 and 2.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    public enum ServiceTypeEnum
    {
        [System.Xml.Serialization.XmlEnum("rental")]
        Rental,

        [System.Xml.Serialization.XmlEnum("parkingcarwash")]
        ParkingCarWash,

        [System.Xml.Serialization.XmlEnum("garage")]
        Garage
    }
}
