using tornevo.Core.API.Utils.Encoders;

namespace tornevo.Core.API.Utils.Cryptography;

public static class TextEncodingUtils
{
    /// <summary>
    /// Hex output is uppercase with no separators; for example, bytes 0x0A and 0xFF give "0AFF".
    /// </summary>
    public static string ConvertBinaryToText(this TextEncoding encoding, byte[] binaryData)
    {
        switch (encoding)
        {
            case TextEncoding.Base64:
                return Convert.ToBase64String(binaryData);
            case TextEncoding.HEX:
                return Convert.ToHexString(binaryData);
            default:
                throw new ArgumentException("Unsupported BinaryToTextEncoding");
        }
    }
    
    /// <summary>
    /// Convert.FromHexString accepts either case but throws on odd lengths or characters that are
    /// not hex digits.
    /// </summary>
    public static byte[] ConvertTextToBinary(this TextEncoding encoding, string textData)
    {
        switch (encoding)
        {
            case TextEncoding.Base64:
                return Convert.FromBase64String(textData);
            case TextEncoding.HEX:
                return Convert.FromHexString(textData);
            default:
                throw new ArgumentException("Unsupported BinaryToTextEncoding");
        }
    }

    

// Convert a Base64 string to a hexadecimal string
    public static string Base64StringToHexString(string base64String)
    {
        // Convert the base64 string back to bytes
        byte[] bytes = Convert.FromBase64String(base64String);

        // Convert the bytes to a hexadecimal string
        return Convert.ToHexString(bytes);
    }

// Convert a byte array to a hexadecimal string
    public static string ByteArrayToHexString(byte[] ba)
    {
        // Gives the same uppercase output as Convert.ToHexString.
        return BitConverter.ToString(ba).Replace("-", "");
    }

// Convert a byte array to a hexadecimal string
    public static string ByteArrayToHexString2(byte[] ba)
    {
        // Formats bytes as lowercase and then converts them to uppercase, so the output matches
        // ByteArrayToHexString.
        var sb = new System.Text.StringBuilder(ba.Length * 2);
        foreach (var b in ba)
            sb.AppendFormat("{0:x2}", b);

        return sb.ToString().ToUpper();
    }

// Convert a hexadecimal string to a Base64 string
    public static string HexStringToBase64String(string hexString)
    {
        // Convert the hex string to bytes
        byte[] bytes = Convert.FromHexString(hexString);
        

        // Convert the bytes to a base64 string
        return Convert.ToBase64String(bytes);
    }

// Convert a hexadecimal string to a byte array
    public static byte[] StringToByteArray(string hex)
    {
        int hexLen = hex.Length;
        // With an odd length the last pass reads past the end of the string and throws
        // ArgumentOutOfRangeException.
        byte[] bytes = new byte[hexLen / 2];
        for (int i = 0; i < hexLen; i += 2)
            bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);

        return bytes;
    }
}
