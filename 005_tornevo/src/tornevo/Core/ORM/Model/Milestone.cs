/*
 * Models a milestone built from a row through the issues mapper. Issue creates one from its
 * "milestone" sub-dictionary, and both Code and Number map to the row's "number" field.
 */
using tornevo.Core.ORM.Github;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Milestones", IsApiProviderReady = false)]
    public class Milestone : ORMObject<GithubIssuesMapper>
    {
        public Milestone()
        {
            Code = -1;
        }
        public Milestone(Dict row, GithubIssuesMapper ormmapper) : base(row, null, ormmapper)
        {
        }

        /// <summary>
        /// Code and Number share the same source field, so both hold the milestone number.
        /// </summary>
        [ModelAttributes(Field = "number")]
        public override int Code { get; set; }
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "number")]
        public int Number { get; set; }
        [ModelAttributes(Field = "title")]
        public string Title { get; set; }
        [ModelAttributes(Field = "description")]
        public string Description { get; set; }
        [ModelAttributes(Field = "state")]
        public string State { get; set; }
    }
}
