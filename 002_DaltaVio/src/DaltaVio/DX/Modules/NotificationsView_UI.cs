using System;
using System.Collections.Generic;
using DaltaVio.DX.Modules.Reports;
using tornevo.Core;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Modules
{
    /// <summary>
    /// The desktop's notifications widget (DashboardWidgets, ControlTypeName
    /// "DaltaVio.DX.Modules.NotificationsView_UI"): the latest notifications of the owner, newest
    /// first, as the NotificationsView list describes them. The widget's reload button calls
    /// ReloadView.
    /// </summary>
    public class NotificationsView_UI : CollectionView_UI<Notification>
    {
        /// <summary>How many notifications the widget shows.</summary>
        public const int MaxNotifications = 50;

        public NotificationsView_UI()
        {
            if (DesignMode) return;
            try
            {
                Init(new NotificationsView(), ActivityEnum.None, MaxNotifications);
                Reload();
            }
            catch (Exception e)
            {
                // A widget that cannot read its list stays empty instead of breaking the desktop.
                Log.Exc(e);
            }
        }

        /// <summary>
        /// The notifications the program stores (the local ones, such as the clock check, and the
        /// public and private ones it downloads), newest first.
        /// </summary>
        internal override IEnumerable<ITimeValue> GetData(DateTime? from, DateTime? to, DataEntityEnum? datatype = null)
        {
            return Configuration.conn.ORMListObject<Notification>("", null, new[] { "noti_date_created desc" }, nocache: true, maxlimit: MaxNotifications);
        }

        public void ReloadView()
        {
            try
            {
                Reload(true);
            }
            catch (Exception e)
            {
                Log.Exc(e);
            }
        }
    }
}
