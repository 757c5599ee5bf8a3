/*
 * Contract for something drawn as a barcode: its Size, the value to encode and the caption text
 * shown with it.
 */
namespace tornevo.Core.DataTypes.Utilities;
using System.Drawing;

public interface IBarcodeProps
{
    Size Size { get; set; }
    string GetBarcodeValue();
    string GetCaptionText();
}
