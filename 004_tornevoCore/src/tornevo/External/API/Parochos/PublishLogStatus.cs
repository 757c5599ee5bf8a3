namespace tornevo.External.API.Parochos
{
    /// <summary>
    /// Two-letter members are short status codes; the numbers are the stored values.
    /// </summary>
    public enum PublishLogStatus
    {
        Pending = 0,
        AB = 1, // Waiting myDATA
        AP = 2, // ResultFinished
        RE = 3, // Recycled
        IP = 4, // Processing
        
        UQ= 5, // Unique 
        CA = 6, // Cancelled
        PD = 7 // Pending for publish
    }
}
