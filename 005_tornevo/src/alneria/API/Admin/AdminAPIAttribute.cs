/*
 * Marks an admin API member with a description and a short name. It resolves the short name to an
 * AdminAPIEnum value on first read, and renders a colored one-line description for console
 * listings.
 */
using ConsoleUI.Utils;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;

namespace alneria.API.Admin
{
    public class AdminAPIAttribute : CommonAttribute
    {
        private AdminAPIEnum? _adminApi = default;

        public AdminAPIEnum? AdminAPI
        {
            get
            {

                // Caches the first successful lookup. A short name with no matching enum member
                // yields null and is looked up again on every read.
                if (_adminApi is not null)
                    return _adminApi;

                if (EnumUtils.GetByName<AdminAPIEnum>(ShortDescription) is AdminAPIEnum admapi)
                {
                    _adminApi = admapi;
                    return _adminApi;
                }

                return null;
            }
        }

        public bool RequiresLogin { get; set; } = false;

        public bool InteractiveConsole { get; set; } = false;

        public AdminAPIAttribute(string desc, string shortdesc, bool requiresLogin = false) : base(desc, shortdesc)
        {
            this.RequiresLogin = requiresLogin;
        }

        public override string Describe(string separator = " ")
        {
            // The green login note appears only when RequiresLogin is set; otherwise the third
            // entry passed to ToText is null.
            return new[] { ColorUtils.Blue(this.ShortDescription) + ":", ColorUtils.Gray(this.Description), (this.RequiresLogin ? ColorUtils.Green("(Requires Login)") : null) }.ToText(separator);
        }
    }
}
