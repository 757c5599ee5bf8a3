/*
 * Models a user built from a row through the issues mapper. Code maps to "id", Name to "login" and
 * Type to "type". Issue builds one from its "assignee" sub-dictionary.
 */
using tornevo.Core.ORM.Github;
using System;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Users", IsApiProviderReady = false)]
    public class User : ORMObject<GithubIssuesMapper>
    {
        public User()
        {
            Code = -1;
        }
        public User(Dict row, GithubIssuesMapper ormmapper) : base(row, null, ormmapper)
        {
        }

        [ModelAttributes(Field = "id")]
        public override int Code { get; set; }
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "login")]
        public string Name { get; set; }
        [ModelAttributes(Field = "type")]
        public string Type { get; set; }
    }
}
