// Stand-in for Octokit.GraphQL (GitHub's GraphQL client; not served here): the query builder
// members the program uses. GitHub can't be reached from here: Connection.Run fails with an
// HttpRequestException saying so, so no query is ever executed.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Octokit.GraphQL.Core;
using Octokit.GraphQL.Model;

namespace Octokit.GraphQL.Core
{
    /// <summary>A value a query selects; Connection.Run executes it.</summary>
    public interface IQueryableValue<T> { }

    /// <summary>A list a query selects; inside a selection its items can be selected further.</summary>
    public interface IQueryableList<T> : IEnumerable<T>
    {
        IQueryableList<TResult> Select<TResult>(Func<T, TResult> selector);
    }

    internal sealed class SelectedValue<T> : IQueryableValue<T> { }

    internal sealed class QueryableList<T> : IQueryableList<T>
    {
        public IQueryableList<TResult> Select<TResult>(Func<T, TResult> selector) => new QueryableList<TResult>();
        public IEnumerator<T> GetEnumerator() => Enumerable.Empty<T>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>An object of the GitHub schema that a query can select from.</summary>
    public abstract class QueryableValue<TSelf> where TSelf : QueryableValue<TSelf>
    {
        public IQueryableValue<TResult> Select<TResult>(Func<TSelf, TResult> selector) => new SelectedValue<TResult>();
    }
}

namespace Octokit.GraphQL
{
    public class ProductHeaderValue
    {
        public ProductHeaderValue(string name, string version = null) { Name = name; Version = version; }
        public string Name { get; }
        public string Version { get; }
    }

    public readonly struct ID
    {
        public ID(string value) { Value = value; }
        public string Value { get; }
        public override string ToString() => Value;
    }

    public class Connection
    {
        /// <summary>
        /// The token is dropped in this stub, unlike the real Connection, which sends it with each
        /// request as the credential for GitHub's API.
        /// </summary>
        public Connection(ProductHeaderValue productInformation, string token)
        {
            ProductInformation = productInformation;
        }

        public ProductHeaderValue ProductInformation { get; }

        static HttpRequestException Unreachable() => new HttpRequestException("GitHub's GraphQL API can't be reached from here.");

        public Task<T> Run<T>(IQueryableValue<T> query) => Task.FromException<T>(Unreachable());
        public Task<IEnumerable<T>> Run<T>(IQueryableList<T> query) => Task.FromException<IEnumerable<T>>(Unreachable());
        public Task<string> Run(string query) => Task.FromException<string>(Unreachable());
    }

    public class Query : QueryableValue<Query>
    {
        /// <summary>
        /// The login is ignored here, so every call gives the same empty User, whereas the real
        /// Query puts the login into the query it builds as the user to look up.
        /// </summary>
        public User User(string login) => new User();
    }

    public class Mutation : QueryableValue<Mutation>
    {
        public AddProjectV2ItemByIdPayload AddProjectV2ItemById(AddProjectV2ItemByIdInput input) => new AddProjectV2ItemByIdPayload();
    }
}

namespace Octokit.GraphQL.Model
{
    public enum ProjectV2FieldType
    {
        [EnumMember(Value = "DATE")] Date,
        [EnumMember(Value = "ITERATION")] Iteration,
        [EnumMember(Value = "NUMBER")] Number,
        [EnumMember(Value = "SINGLE_SELECT")] SingleSelect,
        [EnumMember(Value = "TEXT")] Text,
    }

    public class AddProjectV2ItemByIdInput
    {
        public ID ProjectId { get; set; }
        public ID ContentId { get; set; }
    }

    public class AddProjectV2ItemByIdPayload : QueryableValue<AddProjectV2ItemByIdPayload>
    {
        public ProjectV2Item Item { get; }
    }

    public class ProjectV2Item : QueryableValue<ProjectV2Item>
    {
        public ID Id { get; }
    }

    public class User : QueryableValue<User>
    {
        public ProjectV2 ProjectV2(int number) => new ProjectV2();
        public ProjectV2Connection ProjectsV2(int? first = null, string after = null, int? last = null, string before = null) => new ProjectV2Connection();
    }

    public class ProjectV2 : QueryableValue<ProjectV2>
    {
        public ID Id { get; }
        public string Title { get; }
        public int Number { get; }
        public ProjectV2FieldConnection Fields(int? first = null, string after = null, string before = null, int? last = null) => new ProjectV2FieldConnection();
    }

    public class ProjectV2Connection : QueryableValue<ProjectV2Connection>
    {
        public IQueryableList<ProjectV2> Nodes { get; } = new QueryableList<ProjectV2>();
    }

    public class ProjectV2Field : QueryableValue<ProjectV2Field>
    {
        public ID Id { get; }
        public string Name { get; }
        public ProjectV2FieldType DataType { get; }
    }

    public class ProjectV2FieldConnection : QueryableValue<ProjectV2FieldConnection>
    {
        public IQueryableList<ProjectV2Field> Nodes { get; } = new QueryableList<ProjectV2Field>();
    }
}
