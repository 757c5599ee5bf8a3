/*
 * Marks methods, properties or fields with a named capability and the permission type it needs.
 * The capability name is passed to the base attribute as its symbol and read back through CapName.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using static tornevo.Core.ORM.Model.Capabilities;

namespace tornevo.Core.API.Authentication
{
    /// <summary>
    /// Indicates that method requires some capability or permission to run.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method|AttributeTargets.Property|AttributeTargets.Field)]
    public class CapabilityAttribute : CommonAttribute {

        public string CapName => Symbol;
        public CapabilityAttribute(PermissionTypeEnum permissionType, string capname, string desc = null, string shortdesc = null) : base(desc, shortdesc, capname) {
            PermissionType = permissionType;
        }
        /// <summary>
        /// Chains to the other constructor with Unspecified, then takes the permission type that
        /// GetPermissionTypeByName finds for the name, if it finds one.
        /// </summary>
        public CapabilityAttribute( string capname, string desc = null, string shortdesc = null) : this(PermissionTypeEnum.Unspecified, capname,  desc , shortdesc ) {
            
            var pt = GetPermissionTypeByName(capname);
            if (pt != null)
                PermissionType = pt.Value;



        }
        public PermissionTypeEnum PermissionType {
            get;set;
        }
    }

}
