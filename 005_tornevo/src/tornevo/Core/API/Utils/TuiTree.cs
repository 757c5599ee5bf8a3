/*
 * Defines generic tree nodes, with menu and file-system variants, that hold children as ITreeNode
 * and can be walked depth-first by an async action. TreeTextVisualizer renders arbitrary objects
 * as Spectre.Console trees. It first turns them into Newtonsoft JTokens, then maps objects, arrays
 * and values to nodes or two-column property tables, skipping values it treats as empty.
 * PopulateTree and BuildTree recurse on JTokens, while PopulateTreeWithTables and PopulateArray
 * recurse on each other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Spectre.Console;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using tornevo.Core.API.Utils.Extensions;
using static tornevo.Core.API.Utils.AnsiConsoleExt.AnsiConsoleExt;
using Color = Spectre.Console.Color;
using System.Threading.Tasks;
using Size = Spectre.Console.Size;
using Console = System.Console;
using Table = Spectre.Console.Table;

namespace tornevo.Core.API.Utils
{
	/// <summary>
	/// Represents a node of the menu tree.
	/// </summary>
	public class MenuNode : TreeNode<string>
	{
		public MenuNode(string data, bool isRoot, string caption = null) : base(data, caption)
		{
			// IsRoot is only assigned here; other node types leave it false unless set afterwards.
			this.IsRoot = isRoot;
		}
	}

	public class FileSystemNode : TreeNode<FileSystemInfo>
	{
		public FileSystemNode(FileSystemInfo data, string caption = null) : base(data, caption)
		{
			// Segments are computed once from the FileSystemInfo given at construction, so
			// changing Data later does not update them.
			segment = data.GetPathSegments();
		}

		private string[] segment { get; }

		public string[] GetSegments() => segment;

		public int GetLevel(string otherpath)
		{
			// Get the relative path from otherpath to the file path
			string relativePath = Data.GetRelativeFromPath(otherpath);
			// The level is the number of segments in the path of Data relative to otherpath.
			string[] segments = FileSystem.GetPathSegments(relativePath);
			return segments.Length;
		}
	}


	public static class TreeNodeExtension
	{
		public static ITreeNode Add(this ITreeNode treenode, ITreeNode child)
		{
			// Returns the parent rather than the child, so calls chain as siblings:
			// root.Add(a).Add(b) puts both a and b directly under root.
			treenode.Children.Add(child);
			return treenode;
		}
	}


	/// <summary>
	/// Represents a node of a tree structure that holds data of type <typeparamref name="T"/>.
	/// </summary>
	/// <typeparam name="T">The type of the data contained in this tree node.</typeparam>
	public class TreeNode<T> : ITreeNode, tornevo.Core.ORM.Model.ICaption, tornevo.Core.ORM.Model.ICaption<int>
	{
		public List<ITreeNode> Children { get; set; } = new List<ITreeNode>();


		public TreeNode(T data, string caption = null)
		{
			this.Data = data;
			this.Caption = caption;
		}

		public string CaptionFormat { get ; set ; }
		public string Caption { get; set; }
		public int Code { get; set; }
		public T Data { get; set; }
		/// <summary>
		/// Computed from Children on each read, so adding a child turns a leaf into a branch with
		/// no extra bookkeeping.
		/// </summary>
		public bool IsLeaf { get => Children.Count == 0; }
		public bool IsRoot { get; set; }
		public int Level { get; set; }

		public virtual string GetCaption<T1>(T1 context)
		{
			return Caption;
		}
		/// <summary>
		/// Builds a new list each call, so adding to or removing from the result leaves Children
		/// unchanged.
		/// </summary>
		public List<ITreeNode> GetChildren() => Children.Cast<ITreeNode>().ToList();

		/// <summary>
		/// Walks the tree in pre-order: action runs on the node first, then on each child subtree.
		/// The object returned by action is passed to all of that node's children, so siblings each
		/// receive their parent's result, not each other's. A null currentNode returns an empty
		/// Result, and each child must be castable to Tree or the cast throws.
		/// </summary>
		public async Task<Result> TraverseTree<Tree, TObject>(Tree currentNode, TObject obj, Func<Tree, TObject, Task<TObject>> action) where Tree : ITreeNode
		{
			Result ret = new();
			if (currentNode != null)
			{
				obj = await action(currentNode, obj);
				foreach (Tree child in currentNode.GetChildren().Cast<Tree>())
				{
					ret.Check(await TraverseTree(child, obj, action));
					// Stops visiting remaining siblings once the merged results report errors;
					// errors are gathered only from child traversals.
					if (ret.HasErrors)
						break;
				};
			}
			return ret;
		}
	}

	public static class TreeTextVisualizer
	{
        /// <summary>
        /// Limits PopulateTree only; BuildTree and PopulateTreeWithTables have no depth limit.
        /// </summary>
        static int MAX_DEPTH = 10;

        public static string ToTreeString(object obj, string rootLabel = "Root")
        {
            // The object is drawn twice, first as a plain nested tree and then in the table-based
            // layout, each written to the console by tree.Write(). On success the returned string
            // is empty; only a failure yields text, the exception message.
            try
            {

				{
					var tree = new Tree(rootLabel);
					PopulateTree(tree, obj, 0);
					tree.Write();
				}
				{
					var tree = new Tree(rootLabel);
					PopulateTreeWithTables(tree, obj);
					tree.Write();
				}
				return "";
			}
			catch (Exception ex)
            {
                return "Error generating tree: " + ex.Message;
            }
        }

        public static void PopulateTree(IHasTreeNodes node, object obj, int depth)
        {
            // The depth check runs before the null check, so even a null at the limit produces the
            // marker node.
            if (depth >= MAX_DEPTH)
            {
                node.AddNode("[yellow]Max depth reached...[/]");
                return;
            }
            if (obj == null) return;
            // Serializing with ReferenceLoopHandling.Error throws JsonSerializationException on a
            // self-referencing loop, which is reported as a marker node instead of recursing.
            if (IsCircularReference(obj))
            {
                node.AddNode("[red]Circular reference detected[/]");
                return;
            }

            switch (obj)
            {
                case JObject jObj:
                    // Handle the Spectre Table and tree distribution for JObjects
                    if (ShouldRenderAsTable(jObj))
                    {
                        AddTableNode(node, jObj);
                    }
                    else
                    {
                        foreach (var property in jObj.Properties())
                        {
                            // Values IsDefaultOrNull treats as empty, such as 0, false, "" or {},
                            // are skipped, so their names never appear.
                            if (IsDefaultOrNull(property.Value)) continue;
                            var childNode = node.AddNode($"{property.Name}");
                            PopulateTree(childNode, property.Value, depth + 1);
                        }
                    }
                    break;

                case JArray jArray:
                    for (int i = 0; i < jArray.Count; i++)
                    {
                        if (IsDefaultOrNull(jArray[i])) continue;
                        var childNode = node.AddNode($"[{i}]");
                        PopulateTree(childNode, jArray[i], depth + 1);
                    }
                    break;

                case JValue jValue:
                    // jValue.Value is the raw value, so DateTime, bool and numbers get the typed
                    // formatting of FormatValue(object).
                    if (!IsDefaultOrNull(jValue))
                    {
                        node.AddNode(FormatValue(jValue.Value));
                    }
                    break;

                default:
                    // Handle object types generically
                    var genericToken = JToken.FromObject(obj);
                    PopulateTree(node, genericToken, depth + 1);
                    break;
            }
        }

        private static bool ShouldRenderAsTable(JObject jObj)
        {
            var count = jObj.Properties().Count(p => !IsDefaultOrNull(p.Value));
            return count > 1 && !jObj.Properties().Any(p => p.Value.Type == JTokenType.Object || p.Value.Type == JTokenType.Array);
        }

        private static void AddTableNode(IHasTreeNodes node, JObject jObj)
        {
            var table = new Table().AddColumn(new TableColumn("Property")).AddColumn(new TableColumn("Value")).HideHeaders();
            foreach (var property in jObj.Properties())
            {
                // String values are unwrapped with Value<string>() so they appear without the JSON
                // quotes that ToString() adds; other values use their JSON text.
                if (!IsDefaultOrNull(property.Value)) table.AddRow(property.Name, FormatValue(property.Value.Type == JTokenType.String ? property.Value.Value<string>() : property.Value.ToString()));
            }
            node.AddNode(table); // Add the table directly as a node
        }

        // Check for circular references
        private static bool IsCircularReference(object obj)
        {
            try
            {
                JsonConvert.SerializeObject(obj, new JsonSerializerSettings { MaxDepth = 1, ReferenceLoopHandling = ReferenceLoopHandling.Error });
                return false;
            }
            catch (JsonSerializationException)
            {
                return true;
            }
        }

        /// <summary>
        /// Unlike PopulateTree, this prints every property and item, including nulls, zeros and
        /// false, and has no depth or loop guard. Containers get a trailing "/" and primitives
        /// print as "name = value". A token that is neither an object nor an array adds nothing.
        /// </summary>
        public static void BuildTree(IHasTreeNodes node, JToken token)
        {
            switch (token)
            {
                case JObject obj:
                    foreach (var prop in obj.Properties())
                    {
                        if (prop.Value.Type == JTokenType.Object || prop.Value.Type == JTokenType.Array)
                        {
                            // Add nested object/array node
                            var nestedNode = node.AddNode($"{prop.Name}/");
                            BuildTree(nestedNode, prop.Value);
                        }
                        else
                        {
                            // Add simple property as a leaf node
                            node.AddNode($"{prop.Name} = {FormatValue(prop.Value)}");
                        }
                    }
                    break;

                case JArray array:
                    for (int i = 0; i < array.Count; i++)
                    {
                        var item = array[i];
                        if (item.Type == JTokenType.Object || item.Type == JTokenType.Array)
                        {
                            // Add array item object/array as a nested node
                            var nestedNode = node.AddNode($"[{i}]/");
                            BuildTree(nestedNode, item);
                        }
                        else
                        {
                            // Add array item as a simple leaf node
                            node.AddNode($"[{i}] = {FormatValue(item)}");
                        }
                    }
                    break;
            }
        }

        // Format values with markup
        private static string FormatValue(object? value) => value switch
        {
            DateTime d => d.TimeOfDay.TotalSeconds > 0 ? d.ToString("yyyy-MM-dd HH:mm:ss") : d.ToString("yyyy-MM-dd"),
            bool b => b ? "[green]true[/]" : "[red]false[/]",
            decimal or float or double => Convert.ToDouble(value).ToString("0.##"),
            _ => AnsiConsoleExt.AnsiConsoleExt.EnsureMarkup(value.ToString(), true)
        };

		public static void PopulateTreeWithTables(IHasTreeNodes parentNode, object obj)
		{
			if (obj == null) return;

			// Convert the object to JToken for flexible traversal
			var jToken = JToken.FromObject(obj);

			// Ensure it's a JObject, since we expect key-value pairs
			if (jToken is not JObject jObj) return;

			// Create a table to display key-value pairs for non-nested values
			var table = new Table()
				.Border(TableBorder.Rounded)
				.AddColumn(new TableColumn("Property"))
				.AddColumn(new TableColumn("Value"))
				.HideHeaders();

			foreach (var property in jObj.Properties())
			{
				// Skip null or empty values
				if (IsDefaultOrNull(property.Value)) continue;

				// A nested object gets a "..." placeholder row in this level's table plus its own
				// sub-tree. It is round-tripped through ToObject<object>() so the recursive call
				// converts it back into a JObject.
				if (property.Value.Type == JTokenType.Object)
				{
					// Add the object name as a new sub-tree node
					table.AddRow(property.Name, "[blue]...[/]");
					var subTreeNode = parentNode.AddNode($"[blue]{property.Name}[/]");
					PopulateTreeWithTables(subTreeNode, property.Value.ToObject<object>());
				}
				else if (property.Value.Type == JTokenType.Array)
				{
					// Add the array name as a new sub-tree node
					var subTreeNode = parentNode.AddNode($"[blue]{property.Name}[/]");
					// Arrays get only a sub-tree node and no placeholder row in the table.
					PopulateArray(subTreeNode, property.Value as JArray);
				}
				else
				{
					// Add simple key-value pairs as table rows
					table.AddRow(property.Name, FormatValue(property.Value));
				}
			}

			// If the table has rows, add it as a node in the parent node
			if (table.Rows.Count > 0)
			{
				// The table is added after any sub-tree nodes created in the loop, so it appears
				// below them under the same parent.
				parentNode.AddNode(table);
			}
		}

		private static string FormatValue(JToken token)
        {
            if (token == null) return "";
            // Unlike the object overload, dates here always include the time; integers fall to the
            // default branch as their token text.
            return token.Type switch
            {
                JTokenType.Date => token.Value<DateTime>().ToString("yyyy-MM-dd HH:mm:ss"),
                JTokenType.Boolean => token.Value<bool>() ? "[green]true[/]" : "[red]false[/]",
                JTokenType.Float => token.Value<double>().ToString("0.##"),
                _ => AnsiConsoleExt.AnsiConsoleExt.EnsureMarkup(token.ToString(), true)
            };
        }

        private static bool IsDefaultOrNull(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null) return true;
            // Types not listed, such as a Guid or TimeSpan token, are never treated as empty and
            // are always shown.
            return token.Type switch
            {
                JTokenType.Integer => token.Value<long>() == 0,
                JTokenType.Float => token.Value<double>() == 0,
                JTokenType.Boolean => !token.Value<bool>(),
                JTokenType.String => string.IsNullOrEmpty(token.Value<string>()),
                JTokenType.Date => token.Value<DateTime>() == default(DateTime),
                JTokenType.Array => !token.HasValues,
                JTokenType.Object => !token.HasValues,
                _ => false
            };
        }

        private static void PopulateArray(IHasTreeNodes parentNode, JArray array)
        {
            for (int i = 0; i < array.Count; i++)
            {
                // Array items are not filtered for empty values. Only objects recurse; any other
                // item, including a nested array, is printed on one line as its token text after
                // the index.
                if (array[i].Type == JTokenType.Object)
                {
                    // Handle nested objects within an array
                    var arrayItemNode = parentNode.AddNode($"[{i}]");
                    PopulateTreeWithTables(arrayItemNode, array[i].ToObject<object>());
                }
                else
                {
                    // Handle simple values within the array
                    parentNode.AddNode($"[{i}] {FormatValue(array[i])}");
                }
            }
        }

    }
}
