/*
 * Attributes that tag a member with a version string and an optional description. The description
 * is handed to DescriptionAttribute, so code that reads DescriptionAttribute also finds it. The
 * two subclasses add nothing but their own types, so readers can tell source upgrades from
 * data-database upgrades.
 */
using System;

namespace alneria.API.DBTasks.Upgrade
{
    public class UpgradeAttribute : System.ComponentModel.DescriptionAttribute
    {
        public string Version { get; set; }

        public UpgradeAttribute(string version, string description = null)
            : base(description)
        {
            this.Version = version;
        }
    }

    public class UpgradeSourceAttribute : UpgradeAttribute
    {
        public UpgradeSourceAttribute(string version, string description = null)
            : base(version, description)
        {
        }
    }

    public class UpgradeDataDbAttribute : UpgradeAttribute
    {
        public UpgradeDataDbAttribute(string version, string description = null)
            : base(version, description)
        {
        }
    }
}
