/*
 * Holds a customer balance row for reports on top of Individual, mapping the current and previous
 * balance and the country name. As an ITimeValue it gives the current time and the inherited
 * Amount.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Security.Principal;


using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Reports
{
	public class CustomerBalancesDataObject : Individual, ITimeValue
	{
		public CustomerBalancesDataObject()
		{ }

		public CustomerBalancesDataObject(DataRow row) : base(row, null)
		{ }

		public CustomerBalancesDataObject(Dict row) : base(row)
		{ }

		public DateTime TimeStamp
			=> Configuration.Now;

		/// <summary>
		/// The value is the inherited Amount, not the mapped CustomerBalancesAmount.
		/// </summary>
		public decimal Value
			=> Amount;

		[ModelAttributes(Field = "tcud_amount_current")]
		public decimal CustomerBalancesAmount { get; set; }

		[ModelAttributes(Field = "tcud_amount_previous")]
		public decimal CustomerBalancesAmountPrevious { get; set; }

		[ModelAttributes(Field = "cntr_name")]
		public string CountryName { get; set; }
	}
}
