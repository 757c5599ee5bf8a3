/*
 * Splits a slash-separated fiscal message into type, device id, MAC key and checksum, reporting
 * any format problem to the user through a Result instead of throwing.
 */
using System;
using tornevo.Core.API;

public class FiscalMessage
{
    public string MessageType { get; set; }
    public string DeviceId { get; set; }
    public string MacKey { get; set; }
    public string Checksum { get; set; }

    public override string ToString()
    {
        return $"Message Type: {MessageType}\nDevice ID: {DeviceId}\nMAC Key: {MacKey}\nChecksum: {Checksum}";
    }
}

public class FiscalMessageParser
{
    public static Result<FiscalMessage> Parse(string message)
    {
        Result<FiscalMessage> result = new Result<FiscalMessage>();

        try
        {
            // Example: "T/D/x:k:c" gives type "T", device "D", key "k", checksum "c"; the part
            // before the first colon and any extra slash parts are ignored.
            string[] parts = message.Split('/');
            if (parts.Length < 3) throw new ArgumentException("Invalid message format");

            string[] keyParts = parts[2].Split(':');
            if (keyParts.Length < 3) throw new ArgumentException("Invalid MAC key format");

            result.Object = new FiscalMessage
            {
                MessageType = parts[0],
                DeviceId = parts[1],
                MacKey = keyParts[1],
                Checksum = keyParts[2]
            };
        }
        catch (Exception e)
        {
            result.AddException(new ArgumentException("Failed to parse fiscal message: " + e.Message),
                MessageVisibility.User);
            result.CheckAndShow(false);
        }

        return result;
    }
}
