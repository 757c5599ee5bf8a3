/*
 * Acts as a static hub for signing boxes. It holds the connection status, the box details and a
 * log of discovery attempts. Box implementations call the internal _On methods, which re-raise the
 * public events, so subscribers attach here once rather than to each box instance. CreateSignBox
 * builds a box from a type name, and EnsureBoxname resolves a name through each type's Description
 * attribute.
 */
using tornevo.Core.SignBox.AlgoBox;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.SignBox
{
	public static class SignBox
	{
		private static BoxStatusEnum status = BoxStatusEnum.DISCONNECTED;
		public static BoxStatusEnum Status
		{
			get { return status; }
			set { status = value; }
		}

		public static ORM.Model.BoxDetails BoxDetails = new ORM.Model.BoxDetails() { box_model = "AlgoBox" };
		public static ISignBox ActiveSignBox => Configuration2.ActiveSignBox;
		/// <summary>
		/// Stays null until CreateSignBox runs, which sets it to false before any check.
		/// </summary>
		public static bool? DllInstalled = null;

		public static List<BoxAttempt> AttemptedHosts = new List<BoxAttempt>();

		public static event SignBoxEventHandler ConnectionAttempted;
		public static event EventHandler ConnectionAttempting;
		public static event SignBoxEventHandler ConnectionAttemptingStep;
		public static event EventHandler StartWorking;
		public static event EventHandler EndWorking;




		internal static void _OnConnectionAttempting(object signBox, EventArgs eventArgs)
		{
			ConnectionAttempting?.Invoke(signBox, eventArgs);
		}
		internal static void _OnConnectionAttemptingStep(object signbox, BoxAttempt boxConnectionArgs)
		{
			ConnectionAttemptingStep?.Invoke(signbox, boxConnectionArgs);
		}
		internal static void _ConnectionAttempted(object signBox, BoxAttempt e)
		{
			ConnectionAttempted?.Invoke(signBox, e);
		}
		internal static void _OnStartWorking(object signBox, EventArgs eventArgs)
		{
			StartWorking?.Invoke(signBox, eventArgs);
		}
		internal static void _OnEndWorking(object signbox, EventArgs eventArgs)
		{
			EndWorking?.Invoke(signbox, eventArgs);
		}

		/// <summary>
		/// The name is compared exactly with the type name. An AlgoBox is returned only when its
		/// DLL check passes. A SimBox is returned whatever its check reports, and any other name
		/// gives null.
		/// </summary>
		public static ISignBox CreateSignBox(string signboxname, string appdir = null)
		{
			DllInstalled = false;
			if (signboxname == typeof(AlgoBox.AlgoBox).Name)
			{
				DllInstalled = AlgoBox.AlgoBox.CheckDllInstalled();
				if (DllInstalled.GetValueOrDefault())
				{
					return new SignBox<AlgoBox.AlgoBox>(appdir);
				}
			}
			else if (signboxname == SimBox.Name)
			{
				DllInstalled = SimBox.CheckDllInstalled();
				return new SignBox<SimBox>(appdir);
			}
			return null;
		}

		/// <summary>
		/// Builds a tab-separated report with a header row and one row per attempt. CRLF in result
		/// messages becomes a space, so each attempt stays on one line, and a missing port, serial
		/// number or model prints as empty.
		/// </summary>
		public static string AttemptedHostsTextResult()
		{
			return "------ SIGN BOX DISCOVERY----------" + Environment.NewLine +
				string.Join("\t", "Timestamp", "IP", "PORT", "Connected?", "Result Message", "Serial Number", "Model") + Environment.NewLine +
				string.Join(Environment.NewLine, AttemptedHosts.Select(p => string.Join("\t", p.Timestamp.ToString("yyyy-MM-dd HH:mm:ss"), p.IP, (p.Port ?? "").ToString(),
				                                                                        p.Connected.ToString(), p.Result.ToString() + " " + p.ResultMessage.Replace("\r\n", " "), (p.SerialNumber ?? ""), (p.Model ?? ""))))
				 + Environment.NewLine + "-----------------------------------";
		}

		/// <summary>
		/// Only AlgoBox is searched, and d takes its Description or "". A null searchname returns
		/// "AlgoBox", or null when ordefault is false. A non-null name that matches nothing returns
		/// the last type's Description or "", not the default.
		/// </summary>
		internal static string EnsureBoxname(string searchname, bool ordefault = true)
		{
			var d = (string)null;
			if (searchname != null)
			{
				var l = new[] { typeof(AlgoBox.AlgoBox) };
				foreach (var t in l)
				{
					d = tornevo.Core.API.Utils.Reflection.ReflectionUtils.GetClassAttribute<System.ComponentModel.DescriptionAttribute>(t)?.Description ?? "";
					if (tornevo.Core.API.Utils.TextUtils.EqNoCase(searchname, d)) return d;
				}
			}
			return d ?? (ordefault ? "AlgoBox" : null);
		}
	}
}
