using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DCL;

namespace tornevo.Core.Services.AADE.DigitalClient.Data
{
    /// <summary>
    /// Interface for Digital Client Repository that contains all CRUD and persistence operations
    /// </summary>
    public interface IDigitalClientRepository
    {
        #region CRUD Operations

        /// <summary>
        /// Saves a new Digital Client record
        /// </summary>
        /// <param name="record">The record to save</param>
        /// <returns>The saved record</returns>
        Result<DigitalClientCreate> Save(DigitalClientCreate record);

        /// <summary>
        /// Updates an existing Digital Client record
        /// </summary>
        /// <param name="record">The record to update</param>
        /// <returns>The updated record</returns>
        Result<DigitalClientCreate> Update(DigitalClientCreate record);

        /// <summary>
        /// Gets a Digital Client by DCL ID
        /// </summary>
        /// <param name="dclId">The DCL ID</param>
        /// <returns>The Digital Client record</returns>
        DigitalClientCreate GetByDclId(long dclId);

        /// <summary>
        /// Gets a Digital Client by code
        /// </summary>
        /// <param name="code">The unique code</param>
        /// <returns>The Digital Client record</returns>
        DigitalClientCreate GetByCode(int code);

        /// <summary>
        /// Searches for Digital Client records based on criteria
        /// </summary>
        /// <param name="criteria">Search criteria</param>
        /// <returns>Array of matching records</returns>
        DigitalClientCreate[] Search(DigitalClientSearchCriteria criteria);

        /// <summary>
        /// Deletes a Digital Client record
        /// </summary>
        /// <param name="code">The code of the record to delete</param>
        /// <returns>Result of the deletion operation</returns>
        Result Delete(int code);

        #endregion

        #region Synchronization Operations

        /// <summary>
        /// Gets all unsynchronized records
        /// </summary>
        /// <returns>Array of unsynchronized records</returns>
        DigitalClientCreate[] GetUnsynchronizedRecords();

        /// <summary>
        /// Marks a record as synchronized
        /// </summary>
        /// <param name="code">The code of the record</param>
        /// <param name="dclId">The DCL ID assigned by AADE</param>
        /// <returns>Result of the operation</returns>
        Result MarkAsSynchronized(int code, long dclId);

        #endregion
    }
}
