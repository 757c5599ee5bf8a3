/*
 * Base for tests that reset global Configuration on construction: full debug output, the console
 * as output and a file-backed credentials store for the testing stage.
 */
using System.Collections.Generic;

using Tlk.API.Licensing;

using tornevo.Core.API;
using tornevo.Core.API.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Logging;

namespace tornevo.Core.Tests;

public abstract class TestBase
{
	/// <summary>
	/// These read Configuration on every access, so they follow any later change to it.
	/// </summary>
	public static AnsiConsoleOut               Out                    => Configuration.ConsoleOut;
	protected static AppCredentialsStore        CredsStore             => Configuration.AppCredentialsStore;
	protected static IEnumerable<IPosTransactionManagerCore> Managers => Configuration.PaymentsContext.GetManagersOfNsp<IPosTransactionManagerCore>();


	protected TestBase()
	{
		Configuration.DebugLevel = DebugLevel.DebugAll;
		Configuration.Out        = Configuration.ConsoleOut;
		Configuration.SetAppCredentialsStore(new AppCredentialsStore(StoreDatasource.FileStore, StageEnum.Testing), false);
	}
}
