/*
 * Extends Individual with the account fields a user installation needs and exposes them through
 * IUserAccount and IDescription. The constructors only pass the row, the custom rows and the
 * keep-copy flag to the base. Description builds a display name from the first and last name.
 */
using tornevo.Core.API.Users;
using tornevo.Core.DataTypes.Entities.Interfaces;
using System.Data;

namespace tornevo.Core.ORM.Model
{
    public class UserInstallation : Individual, tornevo.Core.DataTypes.Entities.Interfaces.IUserAccount, IDescription
    {

        /// <summary>
        /// Starts as true and has no column mapping, so loading a row does not change it.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public UserInstallation()
        {

        }

        public UserInstallation(DataRow row, Dict[] custom) : base(row, custom)
        {

        }

        public UserInstallation(Dict row, Dict[] custom)
            : base(row, custom)
        {

        }

        public UserInstallation(DataRow row, Dict[] custom, bool keepinternalcopy)
            : base(row, custom, keepinternalcopy)
        {

        }

        public UserInstallation(Dict row, Dict[] custom, bool keepinternalcopy)
            : base(row, custom, keepinternalcopy)
        {

        }


        /// <summary>
        /// Hides the inherited member of the same name with new and maps it to usop_password as a
        /// bool flag. Code that reads through a base-typed reference gets the base member instead.
        /// </summary>
        [ModelAttributes(Field = "usop_password")]
        new public bool UserHasSecret
        {
            get;
            set;
        }

        [ModelAttributes(Field = "opt_verifiedemail")]
        public string UserEmail
        {
            get;
            set;
        }

        /// <summary>
        /// Under Construction, this is an automatic property that is not linked
        /// </summary>
        public string UserPhoneNumber
        {
            get;
            set;
        }

        [ModelAttributes(Field = "user_firstname")]
        public string UserFirstName
        {
            get;
            set;
        }

        [ModelAttributes(Field = "user_lastname")]
        public string UserLastName
        {
            get;
            set;
        }

        [ModelAttributes(Field = "users_user_id")]
        public int User_Id
        {
            get;
            set;
        }

        public string Description
        {
            get
            {
                // Always includes the space: "A" and "B" give "A B", and a null last name leaves a
                // trailing space.
                return UserFirstName + " " + UserLastName;
            }
        }
    }
}
