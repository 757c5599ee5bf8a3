namespace tornevo.Core.ORM.Model.myDATA;


internal class Common
{
    /// <summary>
    /// Set property to true, if this prop exists
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="propertyName"></param>
    internal static void SetFieldSpecified(object obj, string propertyName, bool if_nullvalue_then_false = false)
    {
        // Only types with a matching "<name>Specified" property are touched. When called from a
        // xxxSpecified setter, it looks for "xxxSpecifiedSpecified", finds none and does nothing.
        var prop = obj.GetType().GetProperty($"{propertyName}Specified");
        if (prop != null) {
            bool specified = true;
            if (if_nullvalue_then_false)
            {
                var prop2 = obj.GetType().GetProperty(propertyName);
                if (prop2 != null) specified = prop2.GetValue(obj) != null;
            }
            prop.SetValue(obj, specified);
        }
    }
}
