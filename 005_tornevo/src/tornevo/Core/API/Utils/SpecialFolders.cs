/*
 * Names special folders by a placeholder token; only the temp path is listed.
 */
namespace tornevo.Core.API.Utils
{
    using tornevo.Core.ORM.Model.Attributes;

    public enum SpecialFolders
    {
        [Common("#temp_path")]
        temp_path,
    }
}
