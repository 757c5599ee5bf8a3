/*
 * Maps a few optional read options onto an ADO.NET CommandBehavior. The three shared presets fill
 * the private fields, and GetCommandBehavior turns whichever option is set into a flag added on
 * top of SingleResult.
 */
using System.Data;

namespace alneria.Connectivity;

public struct ConnSqlCommandBehavior
{
	private bool? onlymetadata;

	private bool? onlyfirstrow;

	private bool? expectlargedata;

	private bool? multipleresultsets;

	public static ConnSqlCommandBehavior Default = new ConnSqlCommandBehavior(null, null, null, false);

	public static ConnSqlCommandBehavior OnlyOne = new ConnSqlCommandBehavior(true, null, null, false);

	public static ConnSqlCommandBehavior ExpectLargeData = new ConnSqlCommandBehavior(null, true, null, false);

	private static CommandBehavior DefaultFlag = CommandBehavior.SingleResult;

	/// <summary>
	/// The arguments come in the order first row, large data, metadata, so OnlyOne sets
	/// onlyfirstrow and ExpectLargeData sets expectlargedata.
	/// </summary>
	private ConnSqlCommandBehavior(bool? onlyfirstrow, bool? expectlargedata, bool? onlymetadata, bool multipleresultsets = false)
	{
		this.onlyfirstrow = onlyfirstrow;
		this.expectlargedata = expectlargedata;
		this.onlymetadata = onlymetadata;
		this.multipleresultsets = multipleresultsets;
	}

	public CommandBehavior GetCommandBehavior()
	{
		CommandBehavior commandBehavior = DefaultFlag;
		// At most one extra flag is added: metadata is checked first, then first row, then large
		// data. A null option counts as false, so Default yields SingleResult alone.
		if (onlymetadata.GetValueOrDefault())
		{
			return commandBehavior | CommandBehavior.KeyInfo;
		}
		if (onlyfirstrow.GetValueOrDefault())
		{
			return commandBehavior | CommandBehavior.SingleRow;
		}
		if (expectlargedata.GetValueOrDefault())
		{
			return commandBehavior | CommandBehavior.SequentialAccess;
		}
		return commandBehavior;
	}
}
