using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.API.External.AADE.DCL
{
    /// <summary>
    /// Provides methods for creating and retrieving DigitalClientCorrelation records.
    /// </summary>
    public class DCLCorrelationEdit : APIClass
    {
        /// <summary>
        /// Creates a new correlation record between SendData and AADE response.
        /// </summary>
        /// <param name="correlation">The correlation record to create.</param>
        /// <returns>A Result containing the created record.</returns>
        public static Result<DigitalClientCorrelation> Create(DigitalClientCorrelation correlation)
        {
            // The saved record is read back so the returned object reflects what the database
            // stored, not the in-memory copy.
            var result = new Result<DigitalClientCorrelation>();

            try
            {
                // Set creation timestamp
                correlation.CreatedAt = Configuration.Now;
                correlation.Visible = true;

                // Save the correlation record
                var saveResult = correlation.SaveChanges();

                // A failed save stops here, so no read-back is attempted.
                if (result.Check(saveResult).HasErrors)
                {
                    result.AddError("Failed to save correlation record");
                    return result;
                }

                // Get the saved record
                var getResult = DigitalClientEdit.GetByCode<DigitalClientCorrelation>(correlation.Code);
                if (result.Check(getResult).HasErrors)
                {
                    result.AddError("Failed to retrieve saved correlation record");
                    return result;
                }

                result.Object = getResult.Object;
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }

            return result;
        }

        /// <summary>
        /// Gets all correlation records for a specific DCL local record.
        /// </summary>
        /// <param name="dclId">The DCL local record ID.</param>
        /// <returns>A Result containing array of correlation records.</returns>
        public static Result<DigitalClientCorrelationResult[]> GetAllByDCLId(long dclId)
        {
            // Returns every row for the given id, with no visibility filter and no ordering; an
            // unknown id yields an empty array.
            var result = new Result<DigitalClientCorrelationResult[]>();

            try
            {
                string sql;
                // The id is a long, so interpolating it cannot break out of the quoted literal.
                sql = $"dcls_id = '{dclId}' ";

                IEnumerable<DigitalClientCorrelation> recs;
                recs = conn.ORMListObject<DigitalClientCorrelation>(sql);
                result.Object = recs.Select(x => new DigitalClientCorrelationResult(x)).ToArray();
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }

            return result;
        }

        /// <summary>
        /// Updates an existing correlation record.
        /// </summary>
        /// <param name="localRecord">The local DCL record from AADE</param>
        public static Result<DigitalClientCorrelation> UpdateWithAADEResponse(DigitalClientCorrelation localRecord)
        {
            // Saves the caller's record as-is; unlike Create, it does not touch the timestamp or
            // visibility.
            var result = new Result<DigitalClientCorrelation>();

            try
            {
                var saveResult = localRecord.SaveChanges();
                if (result.Check(saveResult).HasErrors)
                {
                    result.AddError("Failed to update correlation with AADE response");
                    return result;
                }

                // Get updated record
                var getResult = DigitalClientEdit.GetByCode<DigitalClientCorrelation>(localRecord.Code);
                // A failed read-back returns the errors without an extra message, and the Object
                // stays unset.
                if (result.Check(getResult).HasErrors)
                    return result;

                result.Object = getResult.Object;
            }
            catch (Exception ex)
            {
                result.AddException(ex);
            }

            return result;
        }

    }
}
