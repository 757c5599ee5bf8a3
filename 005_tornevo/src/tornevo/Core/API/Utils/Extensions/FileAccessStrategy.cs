namespace tornevo.Core.API.Utils.Extensions
{
    /// <summary>
    /// Defines how file access should be handled when a file might be locked by another process.
    /// </summary>
    public enum FileAccessStrategy
    {
        /// <summary>
        /// Checks once whether the file is locked.
        /// </summary>
        CheckOnce,

        /// <summary>
        /// Waits indefinitely until the file becomes available for access.
        /// This strategy will block the calling thread until the file can be accessed.
        /// </summary>
        WaitForAccess
    }
}
