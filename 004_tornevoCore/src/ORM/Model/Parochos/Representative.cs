/*
 * Holds an optional representative's tax number and title, each tied by its attribute to UBL
 * business terms, the tax number to two of them.
 */
namespace tornevo.Core.ORM.Model.Parochos
{
	public class Representative
	{
		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, new tornevo.Core.ORM.Model.UBL.BT[] { tornevo.Core.ORM.Model.UBL.BT._1, tornevo.Core.ORM.Model.UBL.BT._63 }, "Representative's TIN")]
		public string vatNumber { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, tornevo.Core.ORM.Model.UBL.BT._62, "Representative's Title")]
		public string name { get; set; }
	}
}
