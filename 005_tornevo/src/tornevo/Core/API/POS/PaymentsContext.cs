using System.Linq;
using System.Collections.Generic;
using Tlk.API.Licensing;

namespace tornevo.Core.API.POS
{
	/// <summary>
	/// To be consumed as DevExpress DataSource    
	/// </summary>
    public class PaymentsContext
    {
        public PaymentsContext()
        {
            this.Managers = new List<IPosTransactionManagerCore>();
        }


		/// <summary>
		/// Collects POSDevices from all registered Managers.
		/// 
		/// </summary>
		public List<IPOSTerminalBase> POSDevices
		{
			// Built fresh on every read, so additions to the returned list never reach the
			// managers; managers with a null PosTerminals are skipped.
			get => 
				this.	Managers	
						.Where(x => x.PosTerminals is not null)
						.SelectMany(x => x.PosTerminals!)
						.ToList();
		}


		/// <summary>
		/// Holds instances of all registered POS Providers.
		/// If you need to alter managers list dynamically, use <see cref="GetManagersOfNsp{T}"/> and <see cref="SetManagers{T}(IEnumerable{T})"/>
		/// instead.
		/// <br/>
		/// - <see cref="GetManagersOfNsp{T}"/> calls the getter of this property.<br/>
		/// - <see cref="SetManagers{T}(IEnumerable{T})"/> calls the setter of this property.<br/>
		/// </summary>
		private IEnumerable<IPosTransactionManagerCore> Managers { get; set; }



		/// <summary>
		/// Getter of <see cref="Managers"/>
		/// </summary>
		public IEnumerable<T> GetManagersOfNsp<T>() where T : IPosTransactionManagerCore => Managers.Cast<T>();


		/// <summary>
		/// Setter of <see cref="Managers"/>
		/// </summary>
		public void SetManagers<T>(IEnumerable<T> managers) where T : IPosTransactionManagerCore => Managers = managers.Cast<IPosTransactionManagerCore>();




		public List<AppCredentials> AppCredentials { get; set; } = null!;
    }
}
