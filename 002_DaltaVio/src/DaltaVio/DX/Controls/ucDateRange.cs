/*
 * Keeps one nullable date range (Start, End) in step across up to three inputs: two built-in date
 * editors, two optional toolbar date items and an optional external range control whose slider
 * positions are whole-day offsets from an initial span. Each editor or toolbar handler writes
 * Start or End, pushes the range to the slider through UpdateRangeControl and raises DatesChanged.
 * A slider move writes the range back to the toolbar items only. Only UpdateData sets
 * initialrange, and it does so only when given data. It must have run before UpdateRangeControl,
 * TotalRangeDays or the GetDateTimeValue getters read initialrange.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;
using tornevo.Core.ORM.Model;
using DaltaVio.DX.Modules.Dashboard;
using System.Linq.Expressions;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core;
using System.Windows;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.Utils.Menu;
using DevExpress.XtraPivotGrid;

namespace DaltaVio.DX.Controls
{
    public partial class ucDateRange : XtraUserControl
    {
        /// <summary>
        /// DatesChanged is raised after each accepted change from an editor, a toolbar item or the
        /// slider. It carries the current Start and End, and either may be null.
        /// </summary>
        public delegate void DatesRangeHandler(object sender, DatesRangeArgs arg);
        public event DatesRangeHandler DatesChanged;

        private RangeControl rangecontrol;
        /// <summary>
        /// This is the full span the slider covers. Slider positions count whole days from the date
        /// part of its Start.
        /// </summary>
        private DateTimeRange initialrange;
        private class DateTimeRange
        {
            public DateTimeRange(DateTime start, DateTime end)
            {
                Start = start;
                End = end;
            }
            public DateTime Start { get; set; }
            public DateTime End { get; set; }
        }
        private DateTime? start, end;
        
        /// <summary>
        /// This one mask serves as both the edit mask and the display format for the two built-in
        /// editors and for any toolbar items assigned later.
        /// </summary>
        private string DateMask = "dd/MM/yyyy";
        private BarEditItem barStart = null, barEnd = null;

        CustomRangeControlClient rangeControlClient = null;
        public ucDateRange()
        {
            InitializeComponent();
            Start = null;
            End = null;
            // The client is created here but is attached to a range control only when the
            // RangeControl property is set.
            rangeControlClient = new CustomRangeControlClient(System.Drawing.Color.FromArgb(0x5B, 0x9B, 0xD5));
            rangeControlClient.MonthYear = true;
            deStart.EditValueChanged += new EventHandler(deStart_EditValueChanged);
            deEnd.EditValueChanged += new EventHandler(deEnd_EditValueChanged);

            deStart.Properties.Mask.EditMask = DateMask;
            deStart.Properties.DisplayFormat.FormatString = DateMask;
            deEnd.Properties.Mask.EditMask = DateMask;
            deEnd.Properties.DisplayFormat.FormatString = DateMask;
            deStart.Properties.VistaCalendarViewStyle = VistaCalendarViewStyle.YearView;
            deEnd.Properties.VistaCalendarViewStyle = VistaCalendarViewStyle.YearView;
            // Only the end editor gets this handler, so a month picked there is moved to that
            // month's last second, while a month picked in the start editor stays as picked.
            deEnd.Closed += EndDatetime_Closed;
            // Outside design mode the editors start hidden, and their change handlers ignore edits
            // while hidden.
            if (!this.DesignMode)
            {
                DateEditorsVisible = false;                
            }
        }

        /// <summary>
        /// This acts only on a normal popup close in year view. Example: a value of 15 February in
        /// a leap year becomes 1 February, then 1 March, minus one second gives 29 February
        /// 23:59:59. Setting EditValue here raises the editor's EditValueChanged again.
        /// </summary>
        public static void EndDatetime_Closed(object sender, ClosedEventArgs e)
        {
            if (e.CloseMode == PopupCloseMode.Normal)
            {
                if ((sender as DateEdit).Properties.VistaCalendarViewStyle == VistaCalendarViewStyle.YearView)
                {
                    object edit = (sender as DateEdit).EditValue;
                    if (edit is DateTime)
                    {
                        DateTime t = (DateTime)edit;
                        var de = sender as DateEdit;
                        var nd = new DateTime(t.Year, t.Month, 1);
                        nd = nd.AddMonths(1);
                        de.EditValue = nd.AddSeconds(-1);
                    }
                }
            }
        }

        /// <summary>
        /// The getter is true only when both items are Always. The setter acts only when the
        /// reported state differs from the one asked for. If the two items differ, setting false
        /// leaves them unchanged, because the getter already reports false.
        /// </summary>
        public bool DateEditorsVisible
        {
            get
            {
                return lciStart.Visibility == lciEnd.Visibility && lciStart.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            set
            {
                if (value && !DateEditorsVisible)
                {
                    lciStart.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    lciEnd.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                }
                else
                    if (!value && DateEditorsVisible)
                    {
                        lciStart.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                        lciEnd.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    }
            }

        }
      
        /// <summary>
        /// These fall back to the initial range's bounds when Start or End is null, so UpdateData
        /// must already have been given data.
        /// </summary>
        public DateTime GetDateTimeValueStart
        {
            get { return Start ?? initialrange.Start; }
        }
        
        public DateTime GetDateTimeValueEnd
        {
            get { return End ?? initialrange.End; }
        }
                                
        public DateEdit DEnd
        {
            get { return deEnd; }
        }

        /// <summary>
        /// This returns DateTime.MinValue when the editor is empty or holds a non-DateTime value.
        /// The End version returns MaxValue instead.
        /// </summary>
        public DateTime DateEditStart
        {
            get { return (deStart != null && deStart.EditValue is DateTime) ? (DateTime)deStart.EditValue : DateTime.MinValue; }
            set { deStart.EditValue = value; }
         }
        public DateTime DateEditEnd
        {
            get { return (deEnd != null && deEnd.EditValue is DateTime) ? (DateTime)deEnd.EditValue : DateTime.MaxValue; }
            set { deEnd.EditValue = value; }
        }
        public object Module { get; set; }
        public List<ITimeValue> TimeValues { get; set; }
        /// <summary>
        /// Setting null stores null and stops there. Otherwise the client is attached, the -= then
        /// += pair keeps a single RangeChanged subscription even when the property is set
        /// repeatedly, and the initial range is rebuilt from TimeValues, so set TimeValues first.
        /// </summary>
        public RangeControl RangeControl
        {
            get
            {
                return rangecontrol;
            }
            set
            {
                rangecontrol = value; 
                if(rangecontrol == null) return;

                rangecontrol.Client = this.rangeControlClient;

                rangecontrol.RangeChanged -= rangeControl1_RangeChanged;
                rangecontrol.RangeChanged += rangeControl1_RangeChanged;
      
                UpdateData(this.TimeValues);
            }
        }

        public static void PrepareDefaultRangeControl(RangeControl rc)
        {
            rc.ShowToolTips = false;
            rc.ShowZoomScrollBar = false;
            rc.VisibleRangeMaximumScaleFactor = 1.0;
        }
        /// <summary>
        /// The item's Edit is cast to RepositoryItemDateEdit. The Delete button is added only if
        /// none exists, and handlers are detached before being attached so they are not doubled.
        /// The item keeps its own value when it has one; otherwise it shows Start.
        /// </summary>
        public BarEditItem BarStart
        {
            get { return barStart; }
            set
            {
                barStart = value;
                if (value == null) return;
                var r = barStart.Edit as RepositoryItemDateEdit;
                r.Mask.EditMask = DateMask;
                if (!r.Buttons.Cast<EditorButton>().Any(p => p.Kind == ButtonPredefines.Delete))
                    r.Buttons.Add(new EditorButton("clear", ButtonPredefines.Delete));
                r.ButtonClick -= clearButtonClick;
                r.ButtonClick += clearButtonClick;
                r.DisplayFormat.FormatString = DateMask;                
                barStart.EditValue = value.EditValue ?? Start;
                barStart.EditValueChanged -= barStart_EditValueChanged;
                barStart.EditValueChanged += barStart_EditValueChanged;
            }
        }
        public BarEditItem BarEnd
        {
            get { return barEnd; }
            set
            {
                barEnd = value;
                if (value == null) return;
                var r = barEnd.Edit as RepositoryItemDateEdit;
                r.Mask.EditMask = DateMask;
                if (!r.Buttons.Cast<EditorButton>().Any(p => p.Kind == ButtonPredefines.Delete))
                    r.Buttons.Add(new EditorButton("clear", ButtonPredefines.Delete));
                r.ButtonClick -= clearButtonClick;
                r.ButtonClick += clearButtonClick;
                r.DisplayFormat.FormatString = DateMask;
                barEnd.EditValue = value.EditValue ?? End;

                barEnd.EditValueChanged -= barEnd_EditValueChanged;
                barEnd.EditValueChanged += barEnd_EditValueChanged;
            }
        }

        /// <summary>
        /// This empties the editor whose button raised ButtonClick, whatever the button's kind.
        /// </summary>
        private void clearButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ((sender as PopupBaseEdit)).EditValue = null;
        }

        /// <summary>
        /// This counts whole days between the date parts. For a span from day 1 00:00 to day 10
        /// 23:59:59 it gives 9, which is the slider's maximum position.
        /// </summary>
        public int TotalRangeDays { get { return (int)initialrange.End.Date.Subtract(initialrange.Start.Date).TotalDays; } }

        /// <summary>
        /// The bounds are those of SqlDateTime, which is narrower than DateTime's range.
        /// </summary>
        private static bool IsValid(DateTime dateTimeValue)
        {
            return (dateTimeValue >= SqlDateTime.MinValue.Value && dateTimeValue <= SqlDateTime.MaxValue.Value);
        }
        /// <summary>
        /// This also builds a SqlDateTime and turns a SqlTypeException into false.
        /// </summary>
        private static bool IsValidSqlDateTimeNative(DateTime someval)
        {
            var isValid = false;
            try
            {
                if (IsValid(someval))
                {
                    var sdt = new SqlDateTime(someval);
                    isValid = true;
                }
            }
            catch (SqlTypeException)
            {
            }
            return isValid;
        }

        void barStart_EditValueChanged(object sender, EventArgs e)
        {
            // Changes are ignored unless this control's Module is the navigator's current module.
            if (_Program.mainFormNew.modulesNavigator.CurrentModule != Module) return;


            // An out-of-range date is put back to the previous Start before it is read, so Start
            // never takes it.
            if (barStart.EditValue is DateTime && !IsValidSqlDateTimeNative((DateTime)barStart.EditValue))
            {
                barStart.EditValue = Start;
            }

            Start = (DateTime?)barStart.EditValue;
            UpdateRangeControl();
            if (DatesChanged != null) DatesChanged(this, new DatesRangeArgs(Start, End));
        }

        void barEnd_EditValueChanged(object sender, EventArgs e)
        {
            if (_Program.mainFormNew.modulesNavigator.CurrentModule != Module) return;


            if (barEnd.EditValue is DateTime && !IsValidSqlDateTimeNative((DateTime)barEnd.EditValue))
            {
                barEnd.EditValue = End;
            }

            End = (DateTime?)barEnd.EditValue;
            UpdateRangeControl();
            if (DatesChanged != null) DatesChanged(this, new DatesRangeArgs(Start, End));
        }

        /// <summary>
        /// Dates before the SqlDateTime minimum are clamped in End, but the editor keeps the typed
        /// value and no upper bound is checked.
        /// </summary>
        void deEnd_EditValueChanged(object sender, EventArgs e)
        {
            if (!this.DateEditorsVisible) return;
            End = (DateTime?)deEnd.EditValue;
            if (End != null && End.Value.Ticks < SqlDateTime.MinValue.Value.Ticks)
            {
                End = SqlDateTime.MinValue.Value;
            }

            UpdateRangeControl();
            if (DatesChanged != null) DatesChanged(this, new DatesRangeArgs(Start, End));

        }

        void deStart_EditValueChanged(object sender, EventArgs e)
        {
            if (!this.DateEditorsVisible) return;

            Start = (DateTime?)deStart.EditValue;


            if (Start != null && Start.Value.Ticks < SqlDateTime.MinValue.Value.Ticks)
            {
                Start = SqlDateTime.MinValue.Value;
            }

            UpdateRangeControl();
            if (DatesChanged != null) DatesChanged(this, new DatesRangeArgs(Start, End));
        }

        /// <summary>
        /// The user moved the slider: its ends are whole days from the initial start (see
        /// UpdateRangeControl), so Start is the first day picked and End the last second of the
        /// last day picked; the toolbar items follow and DatesChanged is raised.
        /// </summary>
        void rangeControl1_RangeChanged(object sender, RangeControlRangeEventArgs e)
        {
            var range = e.Range ?? RangeControl?.SelectedRange;
            if (range == null || initialrange == null) return;
            int min, max;
            try
            {
                // A missing endpoint defaults to the full span (0 or TotalRangeDays). If the
                // conversion fails, the event is dropped with no change.
                min = Convert.ToInt32(range.Minimum ?? 0);
                max = Convert.ToInt32(range.Maximum ?? TotalRangeDays);
            }
            catch (Exception) { return; }
            if (max < min) { var t = min; min = max; max = t; }
            Start = initialrange.Start.Date.AddDays(min);
            // Example: min 2 and max 4 give Start at initial date + 2 days 00:00 and End at
            // initial date + 5 days minus 1 second, which is the last second of the day at offset
            // 4.
            End = initialrange.Start.Date.AddDays(max + 1).AddSeconds(-1);
            // The handlers are detached while writing so the bar handlers don't re-run, re-clamp
            // or raise DatesChanged a second time. The built-in date editors are not updated here.
            if (barStart != null) { barStart.EditValueChanged -= barStart_EditValueChanged; barStart.EditValue = Start; barStart.EditValueChanged += barStart_EditValueChanged; }
            if (barEnd != null) { barEnd.EditValueChanged -= barEnd_EditValueChanged; barEnd.EditValue = End; barEnd.EditValueChanged += barEnd_EditValueChanged; }
            if (DatesChanged != null) DatesChanged(this, new DatesRangeArgs(Start, End));
        }

        /// <summary>
        /// This maps Start and End to slider positions. Example: with an initial span from day 1 to
        /// day 10 23:59:59 (9 days), Start on day 3 gives 2. End on day 6 23:59:59 is 4 days before
        /// the span's end, giving 9 - 4 = 5, which the slider handler maps back to day 6 23:59:59.
        /// Fractional days are truncated by the int casts.
        /// </summary>
        void UpdateRangeControl()
        {

            // This is skipped when there is no slider or it is hidden. RangeChanged is detached
            // while writing so these writes don't loop back into rangeControl1_RangeChanged.
            if (rangecontrol == null || !rangecontrol.Visible) return;

            RangeControl.RangeChanged -= rangeControl1_RangeChanged;
            RangeControl.SelectedRange.Minimum = (int)(Start ?? initialrange.Start).Subtract(initialrange.Start).TotalDays;
            RangeControl.SelectedRange.Maximum = (int)TotalRangeDays - (int)initialrange.End.Subtract(End ?? initialrange.End).TotalDays;
            RangeControl.RangeChanged += rangeControl1_RangeChanged;
        }

        /// <summary>
        /// These are plain stores. Setting them updates neither the editors, the toolbar items nor
        /// the slider, and SyncBarItems pushes them to the toolbar items.
        /// </summary>
        public DateTime? Start
        {
            get { return start; }
            set { start = value; }
        }

        public DateTime? End
        {
            get { return end; }
            set { end = value; }
        }

        /// <summary>
        /// The client turns the data into points. With no points, the span is today from its start
        /// to its last second, taken from Configuration.Now. Otherwise the span is taken from the
        /// first point's StartOfPeriod and the last point's EndOfPeriod, in the order returned. The
        /// slider position is not moved here.
        /// </summary>
        internal void UpdateData(IEnumerable<ITimeValue> data)
        {
            if (data == null) return;
            var points = rangeControlClient.UpdateData(data);

            DateTime start = Time.StartOfDate(tornevo.Core.Configuration.Now),
                     end = Time.LastSecOfDate(new DateTime?(tornevo.Core.Configuration.Now));
            if (points.Any())
            {

                start = points.FirstOrDefault().StartOfPeriod;
                end = points.LastOrDefault().EndOfPeriod;
            }
            this.initialrange = new DateTimeRange(start, end);

        }
        /// <summary>
        /// The handlers stay attached here, so each write can reach the bar handlers. Those
        /// handlers re-check validity and raise DatesChanged when this control's module is current.
        /// </summary>
        public void SyncBarItems()
        {
            if (barStart != null) barStart.EditValue = Start;
            if (barEnd != null) barEnd.EditValue = End;
        }
    }

    /// <summary>
    /// These event arguments carry the range as it stood when the event was raised. A null bound
    /// means that end of the range is open.
    /// </summary>
    public class DatesRangeArgs : EventArgs
    {
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }

        public DatesRangeArgs(DateTime? start, DateTime? end)
        {
            Start = start;
            End = end;
        }
    }


}
