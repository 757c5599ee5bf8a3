namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Specifies the seq options for file naming.
    /// </summary>
    public enum FileSeq
    {
        /// <summary>
        /// Force no seq.
        /// </summary>
        Without = 0,
        /// <summary>
        /// Force new available seq preserving first file.
        /// </summary>
        NextAvailable,
        /// <summary>
        /// Force new seq preserving the last file name.
        /// </summary>
        LastExisting,
        /// <summary>
        /// Force new seq.
        /// </summary>
        Next,
        /// <summary>
        /// Force current existing seq after info already been found
        /// </summary>
        Current,
    }
}
