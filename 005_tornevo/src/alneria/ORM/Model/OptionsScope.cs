/*
 * Names three scopes: User, Global and UserInstallation.
 */
namespace alneria.ORM.Model
{
    public enum OptionsScope { User, Global, UserInstallation }
}
