/*
 * Adds a column name to FieldView, and Common_UserFavourite sets that name to its shared static
 * value "UserFavourite" on construction.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using alneria.Connectivity;

namespace tornevo.Core.ORM.ListViews
{
	public abstract class CommonFieldView : FieldView
	{
		public string ColumnName { get; set; }
		protected CommonFieldView() { }
	}

	public class Common_UserFavourite : CommonFieldView
	{
		public static string CommonColumnName = "UserFavourite";


		public Common_UserFavourite() : base()
		{
			ColumnName = CommonColumnName;
		}
	}
}
