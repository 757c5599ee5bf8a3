/*
 * Password character rule: DigitsOnly (0, the default) or AllChars (1).
 */
using System.Text.Json.Serialization;

namespace tornevo.Core.API.Users;

public enum PasswordConfigEnum
{
    DigitsOnly,
    AllChars
}
