/*
 * Connection state for the sign box: disconnected or connected.
 */
namespace DaltaVio.SignBox
{
    public enum BoxStatusEnum
    {
        DISCONNECTED,
        CONNECTED
    }
}
