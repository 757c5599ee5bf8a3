namespace tornevo.Core.API.Utils
{
    using Encoding = System.Text.Encoding;

    // Enumeration representing common actions to perform on files.
    public enum FileCommonActionEnum
    {
        /// <summary>
        /// None is 0, the default when no action is given.
        /// </summary>
        None,       // No action specified
        Delete,     // Delete the file
        RenameToBak, // Rename the file by appending '.bak' to its name
        MoveToZip  // Move the file into a zip archive
    }
}
