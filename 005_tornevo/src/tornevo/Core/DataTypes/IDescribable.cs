/*
 * Loggable object that describes itself. By default it uses Greek, the Default style, and does not
 * limit output to properties with values.
 */
namespace tornevo.Core.DataTypes
{
    using tornevo.Core.API;
    using tornevo.Core.ORM.Model;

    public interface IDescribable : ILoggable
    {
        string Describe(LangEnum lang = LangEnum.el, DescriptionStyles style = DescriptionStyles.Default, bool onlyWithValue = false);
    }
}
