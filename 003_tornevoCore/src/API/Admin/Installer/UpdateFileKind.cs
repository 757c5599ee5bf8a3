/*
 * Names the kinds of updates configuration file; each member's CommonAttribute holds an English
 * and a Greek description and a .txt file name.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.Admin.Installer
{
    public enum UpdateFileKind
    {
        [CommonAttribute("Common updates configuration file", "Βασικό Αρχείο ρυθμίσεων ενημερώσεων", "updates_i-spirit.txt")]
        Old,
        [CommonAttribute("Updates configuration file for testing purposes", "Αρχείο ρυθμίσεων ενημερώσεων για δοκιμές", "updates_i-spirit_testing.txt")]
        Testing,
        /// <summary>
        /// With no explicit values, Old is 0, Testing 1 and New 2.
        /// </summary>
        [CommonAttribute("New updates configuration file (silent installations)", "Νέο αρχείο ρυθμίσεων ενημερώσεων (σιωπηλές εγκαταστάσεις)", "updates_i-spirit_ver2.txt")]
        New
    }
}
