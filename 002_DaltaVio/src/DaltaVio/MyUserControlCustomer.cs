/*
 * Closes the generic MyUserControl over Customer and adds no members beyond a constructor.
 */
using System.Windows.Forms;
using DaltaVio;
using tornevo.Core;
using tornevo.Core.ORM.Model;

namespace DaltaVio
{
    public class MyUserControlCustomer : MyUserControl<Customer>
    {
		/// <summary>
		/// Only forwards to the base parameterless constructor.
		/// </summary>
		public MyUserControlCustomer() : base()
        {
        }
	}
}
