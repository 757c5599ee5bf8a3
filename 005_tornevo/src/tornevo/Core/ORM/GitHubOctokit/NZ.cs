using System.Runtime.Serialization;
using tornevo.Core.API.Utils;
using Octokit.GraphQL;
using Octokit.GraphQL.Model;
using YamlDotNet.Core;
using static System.Net.WebRequestMethods;

namespace tornevo.Core.ORM.GitHubOctokit
{
    public class ProjectInfo
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public int Number { get; set; }
        public List<ProjectFieldInfo> Fields { get; set; } = new();
    }

    public class ProjectFieldInfo
    {
        static readonly (ProjectV2FieldType, EnumMemberAttribute)[] map = EnumUtils.GetAllEnumAttrs<ProjectV2FieldType, EnumMemberAttribute>();
        public string Id { get; set; }
        public string Name { get; set; }
        public string DataTypeText { get; set; }
        public ProjectV2FieldType DataType
        {
            get => map.FirstOrDefault(t => t.Item2.Value == DataTypeText).Item1;
            // Kept as its EnumMember text, as the GraphQL replies write it.
            set => DataTypeText = map.FirstOrDefault(t => t.Item1 == value).Item2?.Value ?? value.ToString();
        }
    }

    public class ProjectV2ItemUtils
    {
        class UpdateVariables
        {
            public override string ToString()
            {
                return $"\"{this.ToDefaultString()}\"";
            }
        }
        class GraphQLRequestPayload
        {
            public string Query { get; set; }
            public UpdateVariables Variables { get; set; }
            public override string ToString()
            {
                return $"{{\"query\": {Query}, \"variables\": {Variables?.ToString() ?? "null"}}}";
            }
        }
        class UpdateFieldValueMutationQuery
        {
            public UpdateFieldValueInput UpdateFieldValue { get; set; }
            public override string ToString()
            {
                return $"\"mutation {{{UpdateFieldValue}}}\"";
            }

        }
        class UpdateFieldValueInput
        {
            public UpdateFieldValueInputData Input { get; set; }
            public override string ToString()
            {
                return $"updateFieldValue({Input}){{id: {{id}}}}";
            }
        }
        class UpdateFieldValueInputData
        {
            public string ProjectId { get; set; }
            public string ItemId { get; set; }
            public string FieldId { get; set; }
            public object Value { get; set; }
            public object ClientMutationId { get; set; }

            public override string ToString()
            {
                var v = Value.ToString();
                var cm = ClientMutationId == null ? "null" : $"\"{ClientMutationId}\"";
                return $"input:{{projectId:\\\"{ProjectId}\\\", itemId:\\\"{ItemId}\\\"" +
                    $", fieldId:\\\"{FieldId}\\\", value:{v}, clientMutationId:{cm}}}";
            }
        }


        public class DateValue
        {
            public string date { get; set; }
            public DateValue(string value) => date = value;
            public override string ToString() => $"{{date:\\\"{date}\\\"}}";
        }

        public class NumberValue
        {
            public double number { get; set; }
            public NumberValue(double value) => number = value;
            public override string ToString() => $"{{number:{number}}}";
        }
        public class SingleSelectValue
        {
            public string singleSelectOptionId { get; set; }
            public SingleSelectValue(string value) => singleSelectOptionId = value;
            public override string ToString() => $"{{singleSelectOptionId:\\\"{singleSelectOptionId}\\\"}}";
        }
        public class IterationValue
        {
            public string iterationId { get; set; }
            public IterationValue(string value) => iterationId = value;
            public override string ToString() => $"{{iterationId:\\\"{iterationId}\\\"}}";
        }

        public class TextValue
        {
            public string text { get; set; }
            public TextValue(string value) => text = value;
            public override string ToString() => $"{{text:\\\"{EscapeText(text)}\\\"}}";

            private static string EscapeText(string value)
            {
                return value?
                    .Replace("\\", "\\\\\\\\")
                    .Replace("\"", "\\\\\\\"")
                    .Replace("\r", "\\\\r")
                    .Replace("\n", "\\\\n");
            }
        }
        class GraphQLMutationRoot
        {
            public UpdateFieldValueInput UpdateFieldValue { get; set; }

        }

        class FieldValueInput
        {
            public string ProjectId { get; set; }
            public string ItemId { get; set; }
            public string FieldId { get; set; }
            public object Value { get; set; }
            public string ClientMutationId { get; set; }
        }



        public static string GetUpdateFieldValueQuery(string projectNodeId,string itemId,ProjectFieldInfo field, string value)
        {
            var updateFieldValue = new UpdateFieldValueMutationQuery()
            {
                UpdateFieldValue = new UpdateFieldValueInput()
                {
                    Input = new UpdateFieldValueInputData()
                    {
                        ProjectId = projectNodeId,
                        ItemId = itemId,
                        FieldId = field.Id,
                        Value = CreateValueObject(field.DataType, value),
                        ClientMutationId = null
                    }
                }
            };
            var payload = new GraphQLRequestPayload()
            {
                Query = updateFieldValue.ToString(),
                Variables = null
            };

            return payload.ToString();
        }

        private static object CreateValueObject(ProjectV2FieldType fieldType, string value)
        {
            switch (fieldType)
            {
                case ProjectV2FieldType.Date:
                    return new DateValue(value);
                case ProjectV2FieldType.Number:
                    if (double.TryParse(value, out double number))
                        return new NumberValue(number);
                    else
                        throw new ArgumentException("Invalid number: " + value);
                case ProjectV2FieldType.SingleSelect:
                    return new SingleSelectValue(value);
                case ProjectV2FieldType.Iteration:
                    return new IterationValue(value);
                default: // Assume Text Field
                    return new TextValue(value);
            }
        }
    }

}
