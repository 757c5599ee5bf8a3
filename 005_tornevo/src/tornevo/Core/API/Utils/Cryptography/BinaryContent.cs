/*
 * Holds one piece of binary data together with its Base64 or hex text form and a decoded character
 * string, and converts between them on request. ToBinary fills BinaryData from EncodedDataText,
 * ToEncodedText goes the other way, and ToTextValue decodes BinaryData into TextValue, running
 * ToBinary first when no bytes are held yet. Each method catches its own exceptions and reports
 * them in the returned Result instead of throwing.
 */
using System.Text;
using tornevo.Core.API.Utils.Encoders;

namespace tornevo.Core.API.Utils.Cryptography;

public class BinaryContent
{
    public BinaryContent(TextEncoding textEncoding, byte[]? binaryData = null, string? textData = null)
    {
        BinaryData = binaryData;
        EncodedDataText = textData;
        TextEncoding = textEncoding;
    }

    public Result ToTextValue(Encoding? charEnconding = null)
    {
        Result result = default!;
        Result r = new Result();
        charEnconding ??= Encoding.UTF8;
        try
        {
            // The assignment to result runs only when BinaryData is null, because of
            // short-circuiting; if that conversion's Result is not Finished, its messages are
            // merged in and TextValue is left unchanged.
            if (BinaryData == null && (result = ToBinary()) != null && !result.Finished)
            {
                r.Merge(result);
                return r;
            }

            TextValue = charEnconding.GetString(BinaryData!);
        }
        catch (Exception ex)
        {
            r.AddException(ex);
        }

        return r;
    }
    
    /// <summary>
    /// Convert binary data to the text representation using the chosen encoding
    /// </summary>
    /// <returns></returns>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public Result ToEncodedText()
    {
        Result r = new Result();
        try
        {
            EncodedDataText = TextEncoding.ConvertBinaryToText(BinaryData);
        }
        catch (Exception ex)
        {
            r.AddException(ex);
        }
        return r;
    }



    /// <summary>
    /// Convert text data to binary using the chosen encoding
    /// </summary>
    /// <returns></returns>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public Result ToBinary()
    {
        Result r = new Result();
        try
        {
            // An unsupported TextEncoding or malformed text makes the conversion throw, and that
            // exception ends up in the Result.
            BinaryData = TextEncoding.ConvertTextToBinary(EncodedDataText!);
        }
        catch (Exception ex)
        {
            r.AddException(ex);
        }
        return r;
    }

    public TextEncoding TextEncoding { get; set; }   
    public byte[]? BinaryData { get; set; }
    public string? EncodedDataText { get; set; }
    
    public string? TextValue { get; set; }           
}
