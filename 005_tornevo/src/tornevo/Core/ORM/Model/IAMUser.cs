/*
 * Represents a user read from a report of user credentials. Such users are either parsed from a
 * CSV-like row by column position or loaded from stored JSON through IAMUserMapper. SetHeader must
 * run with the header row before the List<string> constructor, because that constructor reads
 * columns through the static indexes it sets. A product key is attached in one of two ways:
 * SetProductKey matches its Owner to UserName, or LoadChildren resolves a stored ProductKeyId
 * through the mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
    public class IAMUser : ORMObject<JsonMapper>
    {
        #region ctors
        public IAMUser() : base()
        {
            Code = -1;
        }
        public IAMUser(Dict row, JsonMapper ormmapper) : base(row, null, ormmapper)
        {

        }
        #endregion
        #region loaded
        /// <summary>
        /// These column positions are shared by every instance. They stay -1 until SetHeader runs,
        /// and IndexOf also leaves -1 for any column the header lacks.
        /// </summary>
        private static int _user = -1;
        private static int _access_key_1_last_used_date = -1;
        private static int _access_key_2_last_used_date = -1;
        private static int _user_creation_time = -1;

        public static void SetHeader(List<string> header)
        {
            _user = header.IndexOf("user");
            _access_key_1_last_used_date = header.IndexOf("access_key_1_last_used_date");
            _access_key_2_last_used_date = header.IndexOf("access_key_2_last_used_date");
            _user_creation_time = header.IndexOf("user_creation_time");
        }
        /// <summary>
        /// Takes the first key whose Owner equals UserName. When none matches, the current
        /// ProductKey and ProductKeyId are left as they are.
        /// </summary>
        public void SetProductKey(List<ProductKey> pkeys)
        {
            ProductKey pk = pkeys.FirstOrDefault(x => x.Owner == this.UserName);
            if (pk!=null)
            {
                this.ProductKey = pk;
                this.ProductKeyId = pk.Code;
            }
            
        }
        #endregion
        #region Model
        /// <summary>
        /// Joins the name, the creation date with its age, the last use (or "Never used" when
        /// LastUsed is DateTime.MinValue) and the key description, separated by spaces.
        /// </summary>
        public override string ShortDescription
        {
            get => new[] { UserName,
                            $"{ConsoleUI.Utils.ColorUtils.Blue("Created: ")}{CreationTime.ToString("yyyy-MM-dd")}({TotalDaysCreationTime} days ago)",
                            $"{ConsoleUI.Utils.ColorUtils.Blue("LastUsed: ")}{ (LastUsed == DateTime.MinValue?"Never used":$"{LastUsed}({TotalDaysLastUsed} days ago)")}",
                            this
                            .ProductKey?.Describe() }.ToText( " ");
        }

        public IAMUser(List<string> data, ProductKey pkey = null )
        {
            UserName = data[_user];
            string re_used1 = data[_access_key_1_last_used_date];
            // "N/A" marks an unused access key; the date then stays DateTime.MinValue.
            if (re_used1 != "N/A")
                this.LastUsed_1 = DateTime.Parse(re_used1);
            string re_used2 = data[_access_key_2_last_used_date];
            if (re_used2 != "N/A")
                this.LastUsed_2 = DateTime.Parse(re_used2);
            // Takes the later of the two key dates, so LastUsed stays MinValue only when both keys
            // show N/A.
            this.LastUsed = LastUsed_1 > LastUsed_2 ? LastUsed_1 : LastUsed_2;
            CreationTime = DateTime.Parse(data[_user_creation_time]);
            ProductKey = pkey;

        }
        [ModelAttributes("UserName")]
        public string UserName { get; set; }
        [ModelAttributes("LastUsed")]
        public DateTime LastUsed { get; set; }
        public DateTime LastUsed_1 { get; set; }
        public DateTime LastUsed_2 { get; set; }
        [ModelAttributes("CreationTime")]
        public DateTime CreationTime { get; set; }
        public int TotalDaysCreationTime { get => CreationTime.TotalDaysUntilNow(); }
        /// <summary>
        /// Convert.ToInt32 rounds the fractional day count to the nearest integer.
        /// </summary>
        public int TotalDaysLastUsedFromCreationItem { get => Convert.ToInt32((LastUsed - CreationTime).TotalDays); }
        public int TotalDaysLastUsed { get => LastUsed.TotalDaysUntilNow(); }
        /// <summary>
        /// Integer division truncates before the conversion, so 59 days gives 1 month and 89 days
        /// gives 0 quarters.
        /// </summary>
        public int TotalMonthsLastUsed { get => Convert.ToInt32(this.TotalDaysLastUsed / 30); }
        public int TotalQuartersLastUsed { get => Convert.ToInt32(this.TotalDaysLastUsed / 90); }
        /// <summary>
        /// Maps months to quarters as (month + 2) / 3: May gives 7 / 3 = 2 and December gives 14 /
        /// 3 = 4, producing "{year}_2" or "{year}_4".
        /// </summary>
        public string YearQuarterLastUsed { get => $"{this.LastUsed.Year}_{Convert.ToInt32((this.LastUsed.Month + 2) / 3)}"; }
        #endregion

        #region Maper
        /// <summary>
        /// Is null when the object was built with a mapper of any other type.
        /// </summary>
        public IAMUserMapper IAMUserMapper { get => this.ORMapper as IAMUserMapper; }
        // Runtime filled Children

        public override void LoadChildren(bool ondemand)
        {
            // The stored id is used only when it arrives as a long. An id the mapper does not know
            // leaves ProductKey unset, and ProductKeyId itself is not assigned here.
            if (row_dict.ContainsKey("ProductKeyId") && row_dict["ProductKeyId"] is long)
            {
                int pkeyid = Convert.ToInt32((long)row_dict["ProductKeyId"]);
                if (this.IAMUserMapper.ProductKeys.ContainsKey(pkeyid))
                {
                    this.ProductKey = this.IAMUserMapper.ProductKeys[pkeyid];
                }
            }
        }

        // Loaded Runtime information 
        public ProductKey ProductKey { get; set; }
        // Loaded from Database information 
        // One-2-One
        public long ProductKeyId { get; set; }
        #endregion
    }

}
