
/*
 * Holds a ready-made pair of create and drop index statements and returns them unchanged, with
 * ToString giving the create statement.
 */
namespace tornevo.Core.Tools;

public class TableIndexStatements : ITableIndexStatements
{
    private string CreateIndex { get; }
    private string DropIndex { get; }

    public TableIndexStatements(string createIndex, string dropIndex)
    {
        CreateIndex = createIndex;
        DropIndex = dropIndex;
    }

    public string CreateIndexStatement => CreateIndex;
    public string DropIndexStatement => DropIndex;

    public override string ToString()
    {
        return CreateIndexStatement;
    }
}
