/*
 * Recognises grid columns whose field name starts with "_custom" and reads the number after that
 * prefix, returning -1 for any other column or name.
 */
using DevExpress.XtraGrid.Columns;
using System;

namespace DaltaVio.DX.Controls {
  public static class DXGrid {
    public static System.Boolean IsCustomField(this GridColumn gc) {
      // A column with a null FieldName is not treated as custom.
      return gc.FieldName != null && gc.FieldName.StartsWith("_custom");
    }

    public static int GetCustomFieldNumber(this GridColumn gc) {
      if (!gc.IsCustomField()) 
        return -1;
      return GetCustomFieldNumber(gc.FieldName);
    }
    public static int GetCustomFieldNumber(string fieldname) {
      if (!fieldname.StartsWith("_custom")) 
        return -1;
      // For example, "_custom12" becomes "12" and gives 12. A remainder that is not a number makes
      // int.Parse throw.
      return int.Parse(fieldname.Replace("_custom", ""));
    }

  }
}
