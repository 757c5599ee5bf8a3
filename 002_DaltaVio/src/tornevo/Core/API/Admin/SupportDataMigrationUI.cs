/*
 * Prepares a data-migration flow from the given object and, if preparation reports no errors,
 * opens the flow's progress view as a dialog.
 */
using static tornevo.Core.Configuration;
using static tornevo.Core.API.Admin.SupportDataMigration;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Menu;
using tornevo.Core.API;
using System;
using System.Windows.Forms;
using tornevo.Core.ORM.Model;
using DevExpress.Utils.Extensions;
using Spectre.Console;
using tornevo.Core.API.Admin;
using DevExpress.XtraEditors;
using tornevo.Core.DataTypes.Infrastructure.Database;

namespace tornevo.Core.API.Admin
{
    class SupportDataMigrationUI : SupportDataMigrationFlow
    {
        static public Result<FlowProgressUIBase<TLK_DataMigration>> ShowPanelFlow(ref TLK_DataMigration initialObject)
        {
            var result = new Result<FlowProgressUIBase<TLK_DataMigration>>();
            var prepareFlow = new Result<SupportDataMigration.FlowDataMigration>();
            // The ref parameter lets PrepareFlow replace initialObject, and the replaced object is
            // the one passed on to the progress view.
            prepareFlow = PrepareFlow(ref initialObject);
            // Check copies the preparation's errors into result, so a failed preparation returns
            // them without showing anything. On success, result carries only its error state and
            // no object.
            if (result.Check(prepareFlow).HasErrors) return result;
            FlowDataMigration flow = prepareFlow.Object;
            FlowProgressUI<TLK_DataMigration>.ShowProgressForFlow(flow: flow, initialObject, null, true, UIViewType.DLG);
            return result;
        }
    }
}
