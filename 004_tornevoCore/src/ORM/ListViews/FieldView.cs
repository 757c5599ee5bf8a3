/*
 * Holds per-column display settings that list views key by column name: formatting, summaries,
 * visibility, grouping, sizing, editing and optional setup callbacks. An optional ModifyCondition
 * event lets a column compute its state from a render context, and a default immutable state
 * applies when no handler is attached.
 */
#region using

using System;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using DevExpress.Data;
using DevExpress.Utils;
using alneria.Connectivity;


#endregion

namespace tornevo.Core.ORM.ListViews
{
	public class FieldView
	{

		public FieldView()
		{
			LineCount = 1;
		}

		#region dvc

		public event StateCondition? ModifyCondition;

		public bool HasModifyCondition()
		{
			return this.ModifyCondition != null;
		}

		/// <summary>
		/// With several handlers attached, invoking the event returns only the last handler's
		/// result.
		/// </summary>
		public Result<global::State> EvaluateModifyCondition(RenderContext context)
		{
			if (this.HasModifyCondition() && ModifyCondition != null)
			{
				return ModifyCondition(context);
			}
			else
			{
				var r = new Result<global::State>();
				r.Object = global::State.DefaultImmutable;
				return r;
			}
		}

		#endregion dvc



		public FormatInfo FormatInfo { get; set; }
		public (SummaryItemType, string?)? GroupRow { get; set; }
		public (SummaryItemType, string?)? GroupFooter { get; set; }
		public bool PivotInvisible { get; set; }
		public bool GridInvisible { get; set; }
		public bool EditFormInvisible { get; set; }
		/// <summary>
		/// Read-only mirror of GridInvisible, so a column hidden in the grid is also hidden from
		/// the column chooser.
		/// </summary>
		public bool ColumnChooserInvisible => GridInvisible;
		public bool HideColumn { get; set; }
		/// <summary>
		/// Field Index which must be grouped on Grid View
		/// </summary>
		public int? GridGroupIndex { get; set; }
		/// <summary>
		/// True only for a set, non-negative index: null or -1 gives false, 0 gives true.
		/// </summary>
		public bool GridGroup => GridGroupIndex != null && GridGroupIndex >= 0;
		public HAlign HAligh { get; set; }
		public ExcludeColumnEnum ExcludeColumn { get; set; }
		public bool HideExpandButton { get; set; }
		public int LineCount { get; set; }
		public bool Sort { get; set; }
		public (bool, Func<object, object, RunningTotalCalc>, Func<object, object, decimal?>)? RunningTotal { get; set; }
		public bool SortDescending { get; set; }
		public bool Editable { get; set; }
		public DisableEnum DisableFilter { get; set; }
		public RowPositionEnum? ApplyValueAllRows { get; set; }

		/// <summary>
		/// Allow multiple lines (enter is new line)
		/// </summary>
		public bool Multiline { get; set; }
		public bool AllowHtml { get; set; }
		public string? UnboundHtmlPattern { get; set; }

		public (Type, string)? UnboundData { get; set; }
		public bool SetMaxWidth { get; set; }

		public int FixedWidth { get; set; }
		public bool BestFit { get; set; }


		public object? RepositoryItem { get; set; }
		public object? GroupRow_RepositoryItem { get; set; }
		public Action<object?, string?, FieldView>? SetupColumn { get; set; }
	}
}
