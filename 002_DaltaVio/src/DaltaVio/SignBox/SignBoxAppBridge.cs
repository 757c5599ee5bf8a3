using DevExpress.XtraEditors;
using System;
using System.Data.SqlServerCe;
using System.Runtime.Caching;
using System.Security.Cryptography.X509Certificates;

namespace DaltaVio.SignBox
{
	#region [  Argument Classes  ]

	/// <summary>
	/// The range of a requested Z report print, by date and by number.
	/// </summary>
	public class ZRequest {
		/// <summary>
		/// Ημερομηνία Ζητούμενης Εκτύπωσης
		/// </summary>
		public DateTime DateStart { get; set; }

		/// <summary>
		/// Ημερομηνία Ζητούμενης Εκτύπωσης
		/// </summary>
		public DateTime DateEnd { get; set; }

		public int NumberStart { get; set; }

		public int NumberEnd { get; set; }

		/// <summary>
		/// Static, so the value is shared by all instances instead of belonging to one request.
		/// </summary>
		public static bool SendFiles { get; set; }
	}

	/// <summary>
	/// Passed with connection events to report the checked port, whether the box connected, and any
	/// error.
	/// </summary>
	public class BoxConnectionArgs : EventArgs
    {
		/// <summary>
		/// Εάν συνδέθηκε το BOX
		/// </summary>
		public bool ConnectionSuccess { get; set; }

        /// <summary>
        /// Port που ελέγχεται
        /// </summary>
        public string CheckingPort { get; set; }

        /// <summary>
        /// Σφάλμα BOX
        /// </summary>
        public string BoxError { get; set; }
	}
    #endregion
}
