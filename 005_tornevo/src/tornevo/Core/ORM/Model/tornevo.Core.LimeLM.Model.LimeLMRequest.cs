/*
 * Request model whose ModelAttributes give each attributed property an external field name, which
 * need not match the property name: AFM maps to "owner" and AuthorizedRecipient to
 * "auth_recipient". The properties without attributes carry request options that have no field
 * name.
 */
namespace tornevo.Core.ORM.Model
{
    using System;

    public class LimeLMRequest : ORMObject
    {
        [ModelAttributes(Field= "lastname")] 
        public string Lastname { get; set; }
        [ModelAttributes(Field= "owner")] 
        public string AFM { get; set; }
        [ModelAttributes(Field= "secondary_owner_afm")] 
        public string SecondaryOwnerAFM { get; set; }
        [ModelAttributes(Field= "auth_recipient")] 
        public string AuthorizedRecipient { get; set; }
        [ModelAttributes(Field= "secondary_owner")] 
        public string SecondaryOwner { get; set; }
        /// <summary>
        /// Has no ModelAttributes field name, unlike SecondaryOwner just above it, which holds a
        /// single string under "secondary_owner".
        /// </summary>
        public string[] SecondaryOwnerAll { get; set; }
        [ModelAttributes(Field= "email")] 
        public string Email { get; set; }
        [ModelAttributes(Field= "payment")] 
        public bool Payment { get; set; }
        [ModelAttributes(Field= "expires")] 
        public DateTime Expires { get; set; }
        /// <summary>
        /// Nullable, so leaving the value unset stays distinct from an explicit zero.
        /// </summary>
        public int? ExpiresDelta { get; set; }
        public int? ActsDelta { get; set; }
        [ModelAttributes(Field= "mods")] 
        public int? Mods { get; set; }
        [ModelAttributes(Field= "operator_owner")] 
        public string OperatorOwner { get; set; }
        public string OperatorOwnerRemove { get; set; }
        [ModelAttributes(Field= "notes")] 
        public string Notes { get; set; }
        [ModelAttributes(Field= "verifiedemail")] 
        public string Verifiedemail { get; set; }
        public int ActivationId { get; set; }
        /// <summary>
        /// Nullable bool, so null stays distinct from an explicit false; the same holds for
        /// IncludeHTMLContent.
        /// </summary>
        public bool? UpdateIAMUser { get; set; }
        [ModelAttributes(Field= "remote")] 
        public string[] Remote { get; set; }
        [ModelAttributes(Field= "remote_user_id")] 
        public int? RemoteUserId { get; set; }
        /// <summary>
        /// A plain enum rather than a nullable one, so it defaults to the enum's zero value when
        /// not set.
        /// </summary>
        public RemoteStatusEnum RemoteStatus { get; set; }
        public bool? IncludeHTMLContent { get; set; }
    }
}
