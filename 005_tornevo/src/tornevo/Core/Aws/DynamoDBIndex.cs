/*
 * Describes an index of a DynamoDB table; it takes its stage from the root table and has no
 * default name. Its quoted name is the root's quoted name, a dot, then its own quoted name, e.g.
 * "orders"."byDate".
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core.Aws;
public class DynamoDBIndex : DynamoDBTable
{
    public DynamoDBIndex(DynamoDBTable rootTable) : base(rootTable.StageKind)
    {
        RootTable = rootTable;
    }

    public override string Name_Quoted => RootTable.Name_Quoted+"." + Name.Enclose(In.DoubleQ);

    public override string DefaultName => null;    
    public DynamoDBTable RootTable { get; }


}
