/*
 * Sign box connection states; DISCONNECTED is zero, the enum default.
 */
namespace tornevo.Core.SignBox
{
    public enum BoxStatusEnum
    {
        DISCONNECTED,
        CONNECTED

    }
}
