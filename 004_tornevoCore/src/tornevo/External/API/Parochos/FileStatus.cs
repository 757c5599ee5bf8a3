/*
 * File upload states with explicit values zero to two.
 */
namespace tornevo.External.API.Parochos
{
    public enum FileStatus
    {
        Pending = 0,
        Uploaded = 1,
        Error = 2
    }
}
