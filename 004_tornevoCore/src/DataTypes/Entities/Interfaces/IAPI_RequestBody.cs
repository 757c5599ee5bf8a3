namespace tornevo.Core.DataTypes.Entities.Interfaces
{
    /// <summary>
    /// Marks a class that is sent as the body of an API request.
    /// </summary>
    public interface IAPI_RequestBody
    {
    }
}
