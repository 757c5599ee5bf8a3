/*
 * Model classes for issues, labels and milestones, filled from the JSON dictionaries that
 * GithubIssuesMapper fetches. The ORMObject base fills the attributed properties from matching
 * keys, and Issue.LoadChildren builds the nested Label, User and Milestone objects from the raw
 * row dictionary. Issue.CustomerIds reads a JSON fragment embedded in the issue body.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Issues", IsApiProviderReady = false)]
    public class Issue : ORMObject<GithubIssuesMapper>
    {
        #region PROPERTIES

        /// <summary>
        /// Code and Number are both bound to "number", so an issue's Code is its issue number.
        /// </summary>
        [ModelAttributes(Field = "number")]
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
        /// Uses the raw body when it is present and falls back to the HTML body.
        /// </summary>
        public string Body => BodyRaw ?? BodyHtml;

        [ModelAttributes(Field = "state")]
        public issue_state State { get; set; }

        [ModelAttributes()]
        public List<Label> Labels { get; set; }

        [ModelAttributes()]
        public User Assignee { get; set; }

        [ModelAttributes()]
        public Milestone Milestone { get; set; }

        public string[] CustomerIds
        {
            get
            {
                // Takes the text that TextUtils.LineContains gives for "cid", then the first
                // brace-delimited match, which must deserialize to a dictionary with a "cid" key
                // holding a string array. For example, {"cid":["A1","B2"]} yields ["A1","B2"].
                // Invalid JSON or a missing "cid" key throws; no match returns null.
                var str = TextUtils.LineContains(Body, "cid");
                if (!string.IsNullOrWhiteSpace(str) &&
                    TextUtils.MatchesInBrackets(str, ('{', '}')) is Match[] mtchs &&
                    mtchs.Length > 0)
                {
                    str = mtchs[0].Value;
                    var ids = JsonConvert.DeserializeObject<Dictionary<string, string[]>>(str);
                    return ids["cid"];
                }

                return null;
            }
        }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public Issue() : base() { Code = -1; }

        public Issue(Dict row, GithubIssuesMapper ormmapper) : base(row, null, ormmapper)
        {
        }

        public override void LoadChildren(bool ondemand)
        {
            // Labels arrive as a List<object> of Dict entries and are built through
            // ORMapper.CreateInstance, while the assignee and the milestone are built with their
            // constructors.
            if (row_dict.ContainsKey("labels") && row_dict["labels"] != null)
            {
                Labels = (row_dict["labels"] as List<object>)
                .Select(x => ORMapper.CreateInstance<Label>(x as Dict)).ToList();
            }
            // The `is Dict` check skips a null or non-object assignee and leaves Assignee null;
            // the milestone is handled the same way.
            if (row_dict.ContainsKey("assignee") && row_dict["assignee"] is Dict)
            {
                Assignee = new User(row_dict["assignee"] as Dict, ORMapper);
            }
            if (row_dict.ContainsKey("milestone") && row_dict["milestone"] is Dict)
            {
                Milestone = new Milestone(row_dict["milestone"] as Dict, ORMapper);
            }
        }
        #endregion CONSTRUCTORS
    }

    [ClassAttributes(TableName = "Labels", IsApiProviderReady = false)]
    public class Label : ORMObject<GithubIssuesMapper>
    {
        #region PROPERTIES

        /// <summary>
        /// Code comes from the long Id by a cast, so an id above int.MaxValue wraps around unless
        /// checked arithmetic is on.
        /// </summary>
        public override int Code => (int)Id;

        public override bool Visible { get; set; }

        [ModelAttributes(Field = "id")]
        public long Id { get; set; }

        [ModelAttributes(Field = "name")]
        public string Name { get; set; }

        [ModelAttributes(Field = "color")]
        public string Color { get; set; }

        public string FriendlyName
        {
            get
            {
                // Prefix matching is case-sensitive: "bug-critical" gets the fixed bug text, and
                // any other name is returned unchanged. A null Name throws.
                if (Name.StartsWith("suggestion")) return "ΝΕΑ ΛΕΙΤΟΥΡΓΙΚΟΤΗΤΑ";
                else if (Name.StartsWith("bug")) return "ΔΙΟΡΘΩΣΗ";
                else return Name;
            }
        }

        /// <summary>
        /// A prefixed name collapses to its bare prefix, so "suggestion-ui" becomes "suggestion".
        /// </summary>
        public string Category
        {
            get
            {
                if (Name.StartsWith("suggestion")) return "suggestion";
                else if (Name.StartsWith("bug")) return "bug";
                else return Name;
            }
        }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public Label() : base() { Code = -1; }

        public Label(Dict row, GithubIssuesMapper ormmapper) : base(row, null, ormmapper)
        {
        }

        #endregion CONSTRUCTORS
    }

    [ClassAttributes(TableName = "Milestones", IsApiProviderReady = false)]
    public class Milestone : ORMObject<GithubIssuesMapper>
    {
        #region PROPERTIES

        [ModelAttributes(Field = "number")]
        public override int Code { get; set; }

        public override bool Visible { get; set; }

        [ModelAttributes(Field = "number")]
        public int Number { get; set; }

        [ModelAttributes(Field = "title")]
        public string Title { get; set; }

        [ModelAttributes(Field = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Here the state is kept as a raw string, while Issue maps its state to the issue_state
        /// enum.
        /// </summary>
        [ModelAttributes(Field = "state")]
        public string State { get; set; }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public Milestone() : base() { Code = -1; }

        public Milestone(Dict row, GithubIssuesMapper ormmapper) : base(row, null, ormmapper)
        {
        }
        #endregion CONSTRUCTORS
    }
}
