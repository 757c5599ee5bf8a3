/*
 * Adds bit no-VAT flag columns to InvoiceItems and Items, plus a list-of-values entry for the
 * NOT_VAT_295 expenses classification type. Each step's outcome is folded into one Result, so all
 * three steps run before any failure is raised as a single exception.
 */
using tornevo.Core.ORM.Model;
using System;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System.Linq;
using tornevo.Core.API;
using alneria.API.DBTasks;
using alneria.API.DBTasks.Upgrade;
using tornevo.Core;
using alneria.Connectivity;
using System.Data.Common;
using System.Data;
using static tornevo.Core.ORM.Model.myDATA.ExpensesClassificationTypeClassificationType;

namespace tornevo.Core
{
  public class Upgrade_2_04_46 : Upgrade
  {
    #region UPGRADES
    #region OncePerCompany
    [UpgradeOncePerDb("2.04.46")]
    public static void Upgrade_OncePerDb_2_04_46(string cstring)
    {
      Result result = new Result();
      var addResult = conn.AddDbTableColumn("InvoiceItems", "invt_novat195", db.GetTypeDecl(SqlDbType.Bit, true), cstring);
      result.Check(addResult);

      addResult = conn.AddDbTableColumn("Items", "item_novat195", db.GetTypeDecl(SqlDbType.Bit, true), cstring);
      result.Check(addResult);

      // One tuple per LOV row: list code from the enum's description, value from the enum member
      // name, Greek and English text, no decimal value and integer value 423.
      var items = new (string LOV_Code, string LOV_Value, string value_GR, string value_EN, decimal? value_number, int? value_integer)[]
      {
        (EnumUtils.Description(MyDataListTypesEnum.ExpensesClassType, false), ExpensesClassificationTypeClassificationType.NOT_VAT_295.ToString(),  "Μη συμμετοχή στο ΦΠΑ (έξοδα - εισροές Φ2)", "Non-participation in VAT (expenses – inputs F2)", null, 423),
      };
      // Skip leaves an existing matching record as it is, so a rerun adds nothing.
      var lovAddResult = Deployment.UpdateLOVRecords(items, Deployment.IfRecordExistsEnum.Skip, cstring);
      result.Check(lovAddResult);

      if (result.HasErrors) throw new Exception(result.ErrorsToString, result.GetAnyException());
    }
    #endregion
    #endregion
  }
  
}
