/*
 * Message channels Email (0, the default), SMS (1) and Viber (2).
 */
namespace tornevo.Core.API.mydata.Providers;
public enum MessageType
{
    Email,
    SMS,
    Viber
}
