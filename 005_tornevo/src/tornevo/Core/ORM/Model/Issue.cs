/*
 * Models an issue read from a row dictionary through a GithubIssuesMapper. LoadChildren copies
 * "number" into Code and builds the nested Labels, Assignee and Milestone objects from
 * sub-dictionaries in the same row. Body prefers the raw text over the HTML text. CustomerIds
 * reads a small JSON object from the body and returns its "cid" array.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Github;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Issues", IsApiProviderReady = false)]
    public class Issue : ORMObject<GithubIssuesMapper>
    {
        /// <summary>
        /// Code starts at -1; for row-built issues it is set later by LoadChildren.
        /// </summary>
        public Issue()
        {
            Code = -1;
        }
        public Issue(Dict row, GithubIssuesMapper ormmapper) : base(row, null, ormmapper)
        {
        }

        /// <summary>
        /// Each entry is checked for presence and type first. An absent or mistyped entry leaves
        /// its property untouched, so the references stay null. "labels" is read as a list of
        /// dictionaries, and each one becomes a Label through the mapper's CreateInstance.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            if (row_dict.ContainsKey("number") && row_dict["number"] is int)
            {
                Code = (int)row_dict["number"];
            }
            if (row_dict.ContainsKey("labels") && row_dict["labels"] != null)
            {
                this.Labels = (row_dict["labels"] as List<object>).Select(x => ORMapper.CreateInstance<Label>(x as Dict)).ToList();
            }
            if (row_dict.ContainsKey("assignee") && row_dict["assignee"] is Dict)
            {
                this.Assignee = new User(row_dict["assignee"] as Dict, ORMapper);
            }
            if (row_dict.ContainsKey("milestone") && row_dict["milestone"] is Dict)
            {
                this.Milestone = new Milestone(row_dict["milestone"] as Dict, ORMapper);
            }
        }

        /// <summary>
        /// Unlike Milestone and User, Code has no field attribute here; its value comes from
        /// "number" in LoadChildren.
        /// </summary>
        public override int Code { get; set; }
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "number")]
        public int Number { get; set; }
        [ModelAttributes(Field = "title")]
        public string Title { get; set; }
        [ModelAttributes(Field = "body")]
        public string BodyRaw { get; set; }
        [ModelAttributes(Field = "body_html")]
        public string BodyHtml { get; set; }
        /// <summary>
        /// A raw body that is an empty string still wins, because only null falls through to
        /// BodyHtml.
        /// </summary>
        public string Body => BodyRaw ?? BodyHtml;
        [ModelAttributes(Field = "state")]
        public issue_state State { get; set; }
        [ModelAttributes]
        public List<Label> Labels { get; set; }   
        [ModelAttributes]
        public User Assignee { get; set; }
        [ModelAttributes]
        public Milestone Milestone { get; set; }

        /// <summary>
        /// Returns null when there is no body, no "cid" text, or no {...} match. If the first brace
        /// match is {"cid":["12","34"]}, the result is ["12","34"].
        /// </summary>
        public string[] CustomerIds
        {
            get
            {
                if (Body == null) return null;
                string jsonText = TextUtils.LineContains(Body, "cid");
                System.Text.RegularExpressions.Match[] matches = null;
                if (!string.IsNullOrWhiteSpace(jsonText) && (matches = jsonText.MatchesInBrackets(('{', '}'), null)) != null && matches.Length > 0)
                {
                    jsonText = matches[0].Value;
                    Dictionary<string, string[]> o = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string[]>>(jsonText);
                    return o["cid"];
                }
                else return null;
            }
        }
    }
}
