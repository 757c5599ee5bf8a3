/*
 * Describes one CPV code row read from CSV, with Greek and English descriptions mapped from their
 * column headers. Its caption combines the code and the Greek description.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.API.Utils;
using tornevo.Core.API;
using CsvHelper.Configuration;
using System.Text.Encodings.Web;

using System.Text.Json.Serialization;

namespace tornevo.Core.ORM.Model.External
{
    public class CPVRecord : ICaption<string>, API.Utils.IValidateRecord
    {
        public string Code { get; set; }
        public string Description_EL { get; set; }
        public string Description_EN { get; set; }

        /// <summary>
        /// E.g. code 123 with description X gives "123 - X". GetCaption returns this for any
        /// context.
        /// </summary>
        public string Caption => Code + " - " + Description_EL;

        public string GetCaption<T>(T context)
        {
            return Caption;
        }

        /// <summary>
        /// Nothing is checked: every record gets a new Result back.
        /// </summary>
        public Result Validate()
        {
            var r = new Result();
            return r;
        }
    }

    public class CPVRecordMap : ClassMap<CPVRecord>
    {
        public CPVRecordMap()
        {
            Map(m => m.Code, true).Name("Κωδικός CPV");
            Map(m => m.Description_EL, true).Name("Περιγραφή");
            Map(m => m.Description_EN, true).Name("Description");
        }
    }
}
