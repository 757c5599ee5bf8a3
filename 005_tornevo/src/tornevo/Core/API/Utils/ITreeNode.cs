/*
 * Tree node contract with a level, a root flag and a child list, plus an async traversal that
 * takes a start node, an object and an action returning an updated object. Also declares a record
 * validation contract that returns Result.
 */
namespace tornevo.Core.API.Utils
{
    using tornevo.Core.ORM.Model;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface ITreeNode : ICaption, ICaption<int>
    {
        bool IsLeaf { get; }
        bool IsRoot { get; set; }
        int Level { get; set; }
        List<ITreeNode> Children { get; }

        List<ITreeNode> GetChildren();

        Task<Result> TraverseTree<Tree, TObject>(Tree currentNode, TObject obj, Func<Tree, TObject, Task<TObject>> action)
            where Tree : ITreeNode;
    }

    public interface IValidateRecord
    {
        Result Validate();
    }
}
