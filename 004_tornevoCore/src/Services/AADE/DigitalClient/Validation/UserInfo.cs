/*
 * Holds the user's VAT number, role and id, plus values derived from configuration: the
 * speciality, the default digital client service type it maps to, and the accessible branch list.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.PersistentData;

namespace tornevo.Core.Services.AADE.DigitalClient.Validation
{
    public class UserInfo
    {
        public ClientServiceType? DefaultServiceType => Speciality?.ToDigitalClientServiceType();
        public string EntityVatNumber { get; set; }
        /// <summary>
        /// Rebuilt on each read as a one-element array; it holds 0 when options or owner is
        /// missing.
        /// </summary>
        public int[] AccessibleBranches => new int[] { Configuration2.options?.Owner?.BranchId ?? 0 };
        public string Role { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// Null when no spec_code is configured, which in turn makes DefaultServiceType null.
        /// </summary>
        public Speciality Speciality => Configuration.spec_code.HasValue ? ObjectLists.GetSpeciality(Configuration.spec_code.Value) : null;

    }
}
