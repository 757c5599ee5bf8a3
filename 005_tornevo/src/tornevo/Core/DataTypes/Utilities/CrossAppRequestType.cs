/*
 * Kinds of request sent to another app. In each Common attribute an English description is paired
 * with a code string that equals the member name, so the code matches the enum's ToString text.
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.DataTypes.Utilities;

public enum CrossAppRequestType
{
    [Common(@"Vehicle License Plate identification request", @"VEHICLE_LICENSE_PLATE")]
    VEHICLE_LICENSE_PLATE = 0,

    [Common(@"Barcode reading request", @"BARCODE_READING")]
    BARCODE_READING = 1,

    [Common(@"Text extraction request", @"TEXT_EXTRACTION")]
    TEXT_EXTRACTION = 2
}
