/*
 * Marks upgrade methods with a version string, an UpgradeKind and an optional description kept as
 * the DescriptionAttribute text; the three subclasses only preset the kind to OncePerDb,
 * SingleFile_UserDb or GlobalData.
 */
using System;
using System.ComponentModel;

namespace alneria.API.DBTasks.Upgrade
{
    public class UpgradeDbAttribute : DescriptionAttribute
    {
        public UpgradeKind Kind { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// Replaces the description after construction by writing the inherited DescriptionValue,
        /// which Description then returns.
        /// </summary>
        public void SetDesctiption(string description)
        {
            DescriptionValue=description;
        }

        /// <summary>
        /// Kind falls back to UpgradeKind.None when not given.
        /// </summary>
        public UpgradeDbAttribute(string version, UpgradeKind upgradekind = UpgradeKind.None, string description = null) : base(description)
        {
            Version = version;
            Kind = upgradekind;
        }
    }

    public class UpgradeOncePerDb : UpgradeDbAttribute
    {
        public UpgradeOncePerDb(string dbVersion, string description = null) : base(dbVersion, UpgradeKind.OncePerDb, description) { }
    }

    public class UpgradeMasterSingleDb : UpgradeDbAttribute
    {
        public UpgradeMasterSingleDb(string dbVersion, string description = null) : base(dbVersion, UpgradeKind.SingleFile_UserDb, description) { }
    }

    public class UpgradeGlobalDataAttribute : UpgradeDbAttribute
    {
        public UpgradeGlobalDataAttribute(string dbVersion, string description = null) : base(dbVersion, UpgradeKind.GlobalData, description) { }
    }
}
