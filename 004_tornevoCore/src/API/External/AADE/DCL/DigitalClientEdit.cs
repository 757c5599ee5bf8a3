using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient;
using tornevo.Core.Services.AADE.DigitalClient.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.API.External.AADE.DCL
{
    /// <summary>
    /// Provides edit methods for the handling creation and updation of Digital Client records.
    /// </summary>
    public class DigitalClientEdit : APIClass
    {
        #region Methods
        /// <summary>
        /// Returns the data row with the given dlcId.
        /// </summary>
        /// <typeparam name="T">The type of the data row.</typeparam>
        /// <param name="dclId">The dclId of the row to get.</param>
        /// <returns>The data row.</returns>
        public static Result<T> GetByDclId<T>(long dclId) where T : ORMObject, new()
        {
            var result = new Result<T>();
            try
            {
                // Fetches a single row by the transmission id, not by the local code.
                result.Object = conn.ORMObject<T>($"dcls_id = {dclId}", null, null, null, true, true, true, -1);
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }
            return result;
        }

        /// <summary>
        /// Returns the data row with the given code.
        /// </summary>
        /// <typeparam name="T">The type of the data row.</typeparam>
        /// <param name="code">The code of the row to get.</param>
        /// <returns>The data row.</returns>
        public static Result<T> GetByCode<T>(int code) where T : DigitalClientBase, new()
        {
            var result = new Result<T>();
            try
            {
                result.Object = conn.ORMObject<T>(code, null);
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }
            return result;
        }

        /// <summary>
        /// Searches for records matching the provided criteria.
        /// </summary>
        /// <typeparam name="T">The type of records to search.</typeparam>
        /// <param name="criteria">The search criteria.</param>
        /// <returns>Array of matching records.</returns>
        public static Result<T[]> Search<T>(DigitalClientSearchCriteria criteria) where T : DigitalClientBase, new()
        {
            var result = new Result<T[]>();
            try
            {
                if (criteria == null)
                {
                    result.AddError("Empty criteria provided.");
                }
                else
                {
                    // Only visible rows are searched; every filter below is ANDed onto this base.
                    string sql = "dcls_visible = 1 ";

                    // Add filters dynamically
                    if (criteria.MinDclId.HasValue)
                        sql += $" AND dcls_id >= {criteria.MinDclId.Value}";
                    if (criteria.MaxDclId.HasValue)
                        sql += $" AND dcls_id <= {criteria.MaxDclId.Value}";
                    // Text criteria have single quotes doubled so they stay inside the SQL
                    // literal.
                    if (!string.IsNullOrEmpty(criteria.EntityVatNumber))
                        sql += $" AND dcls_entityvatnumber = '{criteria.EntityVatNumber.Replace("'", "''")}'";
                    if (criteria.ClientServiceType.HasValue)
                        sql += $" AND dcls_clientservicetype = {(int)criteria.ClientServiceType.Value}";
                    // A partial match on either the domestic or the foreign registration column;
                    // the OR is parenthesised so it does not escape the AND chain.
                    if (!string.IsNullOrEmpty(criteria.VehicleRegistrationNumber))
                        sql += $" AND (dcls_vehicle_reg_number LIKE " +
                               $"'%{criteria.VehicleRegistrationNumber.Replace("'", "''")}%' OR " +
                               $"dcls_foreign_vehicle_reg LIKE " +
                               $"'%{criteria.VehicleRegistrationNumber.Replace("'", "''")}%')";
                    if (criteria.Branch.HasValue)
                        sql += $" AND dcls_branch = {criteria.Branch.Value}";
                    // Dates are written in a sortable fixed format, and both bounds are inclusive.
                    if (criteria.CreatedFrom.HasValue)
                        sql += $" AND dcls_created >= " +
                                $"'{criteria.CreatedFrom.Value:yyyy-MM-dd HH:mm:ss}'";
                    if (criteria.CreatedTo.HasValue)
                        sql += $" AND dcls_created <= " +
                                $"'{criteria.CreatedTo.Value:yyyy-MM-dd HH:mm:ss}'";
                    if (criteria.CurrentPhase.HasValue)
                        sql += $" AND dcls_current_phase = {(int)criteria.CurrentPhase}";
                    if (criteria.IsSyncedWithAADE.HasValue)
                        sql += $" AND dcls_is_synced = {(criteria.IsSyncedWithAADE.Value ? 1 : 0)}";
                    // IsCancelled true selects rows with no cancellation id, and false selects
                    // rows that have one.
                    if (criteria.IsCancelled.HasValue)
                        sql += $" AND dcls_cancellationid is " + (criteria.IsCancelled.Value ? "null " : "not null ");

                    // Order by most recent first
                    var orderBy = new List<string> { "dcls_created DESC" };

                    // Newest first, capped by MaxRecords.
                    result.Object = conn.ORMListObject<T>(sql, null, orderby: orderBy.ToArray(), maxlimit: criteria.MaxRecords).ToArray();
                }
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }

            return result;
        }

        /// <summary>
        /// Gets records that haven't been synchronized with AADE.
        /// </summary>
        /// <typeparam name="T">The type of records to retrieve.</typeparam>
        /// <returns>Array of unsynchronized records.</returns>
        public static Result<T[]> GetUnsynchronizedRecords<T>() where T : DigitalClientBase, new()
        {
            var result = new Result<T[]>();

            try
            {
                // Oldest first, so unsent records are sent in creation order. Visibility is not
                // checked here.
                result.Object = conn.ORMListObject<T>("dcls_is_synced = 0",orderby: ["dcls_created ASC"]).ToArray();
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }

            return result;
        }

        /// <summary>
        /// Marks a record as synchronized with AADE and stores the DCL transmission identifier.
        /// </summary>
        /// <param name="code">The record code.</param>
        /// <param name="dclId">The DCL transmission identifier.</param>
        public static Core.DataChange MarkAsSynchronized(int code, long dclId)
        {
            var result = new Core.DataChange();

            try
            {
                var getResult = GetByCode<DigitalClientCreate>(code);
                if (result.Check(getResult).HasErrors)
                    return result;

                var dclRecord = getResult.Object;

                // A lookup that succeeds but finds nothing is reported as an error, so a missing
                // code never counts as synchronised.
                if (dclRecord == null)
                {
                    result.AddError($"Record with code {code} not found");
                    return result;
                }

                // The id and the flag are set together, so a synced row always carries its
                // transmission id.
                dclRecord.IdDcl = dclId;
                dclRecord.IsSyncedWithAADE = true;

                var saveResult = dclRecord.SaveChanges();
                if (result.Check(saveResult).HasErrors)
                    return result;
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }

            return result;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Updates an existing DigitalClientUpdate record or creates a new one if the code is 0.
        /// </summary>
        /// <param name="localRecord">The record to save.</param>
        internal static Result<DigitalClientUpdate> Update(DigitalClientUpdate localRecord)
        {
            return Save(localRecord);
        }

        /// <summary>
        /// Saves the local record.
        /// </summary>
        /// <param name="localRecord">The record to save.</param>
        internal static Result<T> Save<T>(T localRecord) where T : DigitalClientBase, new()
        {
            var result = new Result<T>();

            // Read-only mode and trial checks run before any write; either one failing returns
            // without saving.
            if (!result.Check(CommonAPI_core.CheckForReadonlyMode(localRecord)))
                return result;

            if (!result.Check(Registration.UserRegInfo.IsTrialResult()))
                return result;

            try
            {
                var saveResult = localRecord.SaveChanges();
                if (result.Check(saveResult).HasErrors)
                    return result;


                // The row is re-read using the code returned by the save, which also covers new
                // records whose code was 0.
                int cd = saveResult.AffectedCode;
                var getResult = DigitalClientEdit.GetByCode<T>(cd);

                // CheckValue also fails when the read-back object is missing; the read-back
                // record is the result's object (the callers send it on to AADE).
                if (result.CheckValue(getResult, true).HasErrors)
                    return result;
            }
            catch (Exception ex)
            {
                result.AddException(ex, "Error saving Digical client record.");
            }

            return result;
        }

        #endregion
    }
}
