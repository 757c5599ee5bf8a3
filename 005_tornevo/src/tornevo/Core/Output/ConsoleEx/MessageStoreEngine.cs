using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.API.Storage;
using Tlk.API.Licensing;

namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// The command history of a console client, kept in a file named after the client
/// (Context.UniqueName) in the temporary folder, one JSON message per line.
/// </summary>
public class MessageStoreEngine : StoreBase<ConsoleMessage>
{
    public MessageStoreEngine(string name) : base(StoreDatasource.FileStore, name, true)
    {
    }

    public Task<Result> Load() => RestoreFromFile();

    public void Add(ConsoleMessage message) => base.Add(message);

    public Task<Result> SaveOne(ConsoleMessage message) => SaveToFile(null, message);

    /// <summary>
    /// All messages of the store of that name (this store's own name).
    /// </summary>
    public IEnumerable<ConsoleMessage> GetAll(string name) =>
        name == null || name == StoreName ? Items.ToList() : Enumerable.Empty<ConsoleMessage>();

    /// <summary>
    /// The latest completed message of each command, by command name: the settings to offer again
    /// at start.
    /// </summary>
    public Dictionary<string, ConsoleMessage> GetLatestSettings() =>
        Items.Where(x => x.CommandTypeName != null && x.Status == CommandStatus.Completed)
            .GroupBy(x => x.CommandTypeName)
            .ToDictionary(g => g.Key, g => g.OrderByDescending(x => x.CreatedAt).First());
}
