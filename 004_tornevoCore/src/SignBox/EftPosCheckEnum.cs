/*
 * Two EFT POS check modes; Echoing is zero, so it is the default.
 */
namespace tornevo.Core.SignBox
{
    public enum EftPosCheckEnum
    {
        Echoing,
        Init

    }
}
