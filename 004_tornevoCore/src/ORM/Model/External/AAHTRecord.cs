/*
 * Describes one row of a CSV list of AAHT codes and maps its Greek column headers onto properties
 * with CsvHelper. Validate replaces double quotes with single quotes in three text fields, then
 * checks the VAT number with the Greek AFM validator. The computed Caption, Description and Code
 * join key fields for display and into a combined key. GetMappedValues exposes the header mapping
 * as a property name to column header dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CsvHelper.Configuration;
using Amazon.Runtime;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model.External
{

    public class AAHTRecord : API.Utils.IValidateRecord
    {
        public string AHTCode { get; set; }
        public string AHTVATNumber { get; set; }
        public string AHTName { get; set; }
        public string Agency { get; set; }
        public string AgencyType { get; set; }
        public string Supervisor { get; set; }
        public string Ministry { get; set; }
        public string ClearingServiceCode { get; set; }
        public string ClearingService { get; set; }
        public DateTime? AHTCodeStartDate { get; set; }
        public DateTime? AHTCodeEndDate { get; set; }
        public DateTime? ClearingServiceConnectionStart { get; set; }
        public DateTime? ClearingServiceConnectionEnd { get; set; }


        /// <summary>
        /// Code, name and clearing service, in that order. Caption joins them with " - ", while
        /// Description first drops repeated parts, so an equal name and service show once.
        /// </summary>
        public string[] DescriptionParts => new string[] { AHTCode, AHTName, ClearingService };
        public string Caption => DescriptionParts.ToText(" - ", removeempty: true);
        public string Description => DescriptionParts.Distinct().ToText(" - ", removeempty: true, uniqueOnly: true);
        /// <summary>
        /// Nulls interpolate as empty text, e.g. code A1, VAT 123 and no clearing-service code give
        /// "A1-123-".
        /// </summary>
        public string Code => $"{AHTCode}-{AHTVATNumber}-{ClearingServiceCode}";


        public Result Validate()
        {
            var res = new Result();
            
            // These three fields must be non-null, since Contains is called on each directly.
            if (AHTName.Contains('\"')) AHTName = AHTName.Replace('\"', '\'');
            if (Agency.Contains('\"')) Agency = Agency.Replace('\"', '\'');
            if (ClearingService.Contains('\"')) ClearingService = ClearingService.Replace('\"', '\'');
         
            // The outcome of the AFM check on the VAT number is recorded in res through Check.
            if (!res.Check(API.CustomersCore.ValidateGreekAFM(AHTVATNumber))) return res;
            return res;
        }
    }

    public class AAHTRecordMap : ClassMap<AAHTRecord>
    {
        /// <summary>
        /// Builds a fresh map and returns each mapped property name paired with its first header
        /// name, e.g. AHTCode with the Greek header for the AAHT code.
        /// </summary>
        public static Dictionary<string, string> GetMappedValues()
        {
            var res = new Dictionary<string, string>();
            AAHTRecordMap me = new AAHTRecordMap();
            foreach (var m in me.MemberMaps)
            {
                string key = m.Data.Member.Name;
                string value = m.Data.Names[0];
                res[key] = value;
            }
            return res;
        }

        public AAHTRecordMap()
        {
            // In CsvHelper, the second argument to Map reuses an existing member map if there is
            // one. Name sets the exact header text the column must carry.
            Map(m => m.AHTCode, true).Name("Κωδικός ΑΑΗΤ");
            Map(m => m.AHTVATNumber, true).Name("ΑΦΜ ΑΑΗΤ");
            Map(m => m.AHTName, true).Name("Ονομασία ΑΑΗΤ");
            Map(m => m.Agency, true).Name("Φορέας");
            Map(m => m.AgencyType, true).Name("Τύπος Φορέα");
            Map(m => m.Supervisor, true).Name("Εποπτεύων");
            Map(m => m.Ministry, true).Name("Υπουργείο");
            Map(m => m.ClearingServiceCode, true).Name("Κωδικός Υπηρεσίας Εκκαθάρισης");
            Map(m => m.ClearingService, true).Name("Υπηρεσία Εκκαθάρισης");
            Map(m => m.AHTCodeStartDate, true).Name("Ημ/νία Έναρξης Κωδικού ΑΑΗΤ");
            Map(m => m.AHTCodeEndDate, true).Name("Ημ/νία Λήξης Κωδικού ΑΑΗΤ");
            Map(m => m.ClearingServiceConnectionStart, true).Name("Έναρξη σύνδεσης Υπ. Εκκαθάρισης με ΑΑΗΤ");
            Map(m => m.ClearingServiceConnectionEnd, true).Name("Λήξη σύνδεσης Υπ. Εκκαθάρισης με ΑΑΗΤ");
        }
    }
}
