namespace tornevo.Core.ORM.Model.myDATA
{
	/// <summary>
	/// Zero is None, so an unset field means the amount is left unchanged. The gap before Custom
	/// leaves room for more fixed rules.
	/// </summary>
	public enum AmountChangeEnum
	{
		/// <summary>
		/// No change to the amount
		/// </summary>
		None = 0,

		/// <summary>
		/// Negate of the amount
		/// </summary>
		Negate = 1,

		/// <summary>
		/// Set the value to 0
		/// </summary>
		Nullify = 2,

		/// <summary>
		/// Set the amount fromula ourselves
		/// </summary>
		Custom = 10
	}
}
