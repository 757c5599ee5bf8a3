using tornevo.Core.API;
using System.Text;
using System.Text.RegularExpressions;

namespace tornevo.Core.Connectivity.Analysis;

/// <summary>
/// Pulls the SELECT text out of a logged procedure call, where it is expected as the fourth
/// argument and its ? placeholders are filled from the fifth argument onward.
/// </summary>
public class SqlParameterExtractor
{
    /// <summary>
    /// Extracts the 4th parameter from a procedure call and optionally replaces placeholders with remaining parameters
    /// </summary>
    /// <param name="procedureCall">The procedure call string</param>
    /// <param name="replacePlaceholders">Whether to replace ? placeholders with remaining parameters</param>
    /// <returns>Result containing the extracted SQL or error message</returns>
    public static Result<string> ExtractSelectParameter(string procedureCall, bool replacePlaceholders = false)
    {
        var result = new Result<string>();

        try
        {
            if (string.IsNullOrWhiteSpace(procedureCall))
            {
                result.AddError("Procedure call cannot be null or empty");
                return result;
            }

            Log.WriteLineDebug("Starting SQL parameter extraction", true);

            // Find opening parenthesis
            int openParenIndex = procedureCall.IndexOf('(');
            // IndexOf takes the first '(' so any parentheses inside the arguments stay in
            // paramsString.
            if (openParenIndex == -1)
            {
                result.AddError("No opening parenthesis found in procedure call");
                return result;
            }

            // Extract parameters string (everything inside parentheses)
            string paramsString = procedureCall.Substring(openParenIndex + 1);

            // Find closing parenthesis (from the end)
            int closeParenIndex = paramsString.LastIndexOf(')');
            // LastIndexOf is searched after the opening one, so nested calls such as now() inside
            // the arguments do not cut the list short.
            if (closeParenIndex == -1)
            {
                result.AddError("No closing parenthesis found in procedure call");
                return result;
            }

            // Remove closing parenthesis and get parameters
            paramsString = paramsString.Substring(0, closeParenIndex);

            // Parse parameters considering quotes and nested structures
            var parametersResult = ParseParameters(paramsString);
            if (parametersResult.HasErrors)
            {
                result.AddError("Failed to parse parameters");
                result.AddError(parametersResult.ErrorsToString);
                return result;
            }

            var allParameters = parametersResult.Object;

            // The SQL sits at index 3, so three leading arguments must precede it.
            if (allParameters.Count < 4)
            {
                result.AddError($"Expected at least 4 parameters, but found {allParameters.Count}");
                return result;
            }

            // Extract 4th parameter (index 3) - the SQL parameter
            string sqlParameter = allParameters[3];

            // Clean up the parameter (remove surrounding quotes if present)
            string cleanedSql = CleanSqlParameter(sqlParameter);

            // Verify it starts with 'select' (case insensitive)
            if (!cleanedSql.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase))
            {
                // Only SELECT statements are accepted; anything else is reported as an error
                // rather than returned.
                result.AddError("Fourth parameter does not start with 'select'");
                return result;
            }

            // Replace placeholders if requested
            if (replacePlaceholders)
            {
                var replacementResult = ReplacePlaceholders(cleanedSql, allParameters);
                if (replacementResult.HasErrors)
                {
                    result.AddError("Failed to replace placeholders");
                    result.AddError(replacementResult.ErrorsToString);
                    return result;
                }
                cleanedSql = replacementResult.Object;
            }

            // Runs on every result, whether or not placeholders were replaced, and after they
            // were, so substituted values are also covered.
            ReplaceTimestampPattern(ref cleanedSql);

            result.Object = cleanedSql;
            Log.WriteLineDebug("SQL parameter extracted successfully", true);
            return result;
        }
        catch (Exception ex)
        {
            result.AddException(ex);
            Log.WriteLineDebug("Exception during SQL extraction: " + ex.Message, true);
            return result;
        }
    }

    /// <summary>
    /// Collapses doubled quotes inside timestamp(...), e.g. timestamp(''2024'') becomes
    /// timestamp('2024'); returns how many such spots were changed.
    /// </summary>
    public static int ReplaceTimestampPattern(ref string sqlQuery)
    {
        if (string.IsNullOrEmpty(sqlQuery))
            return 0;

        // Matches case-insensitively, with optional whitespace around the parentheses and the
        // doubled quotes.
        string pattern = @"timestamp\s*\(\s*''\s*([^']*)\s*''\s*\)";
        string replacement = "timestamp('$1')";

        // Создаем регулярное выражение
        Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);

        // Считаем совпадения
        MatchCollection matches = regex.Matches(sqlQuery);
        int count = matches.Count;

        // Заменяем
        sqlQuery = regex.Replace(sqlQuery, replacement);

        return count;
    }

    /// <summary>
    /// Replaces ? placeholders in SQL with parameters from allParameters (starting from index 4)
    /// </summary>
    /// <param name="sql">SQL string with ? placeholders</param>
    /// <param name="allParameters">All parameters from the procedure call</param>
    /// <returns>SQL with placeholders replaced</returns>
    private static Result<string> ReplacePlaceholders(string sql, List<string> allParameters)
    {
        var result = new Result<string>();

        try
        {
            if (string.IsNullOrEmpty(sql))
            {
                result.AddError("SQL cannot be null or empty");
                return result;
            }

            // Parameters available for replacement start from index 4
            var replacementParams = allParameters.Skip(4).ToList();

            // Count placeholders in SQL
            int placeholderCount = CountPlaceholders(sql);

            Log.WriteLineDebug($"Found {placeholderCount} placeholders in SQL", true);
            Log.WriteLineDebug($"Available replacement parameters: {replacementParams.Count}", true);

            // No placeholders means the SQL comes back unchanged even when spare arguments exist.
            if (placeholderCount == 0)
            {
                Log.WriteLineDebug("No placeholders found, returning original SQL", true);
                result.Object = sql;
                return result;
            }

            // Extra arguments beyond the placeholder count are allowed and simply ignored; too few
            // is an error.
            if (replacementParams.Count < placeholderCount)
            {
                result.AddError($"Not enough parameters for replacement. " +
                               $"Found {placeholderCount} placeholders but only {replacementParams.Count} replacement parameters");
                return result;
            }

            // Replace placeholders sequentially
            string finalSql = ReplacePlaceholdersSequentially(sql, replacementParams);

            result.Object = finalSql;
            Log.WriteLineDebug($"Successfully replaced {placeholderCount} placeholders", true);

            return result;
        }
        catch (Exception ex)
        {
            result.AddException(ex);
            return result;
        }
    }

    /// <summary>
    /// Counts ? placeholders in SQL, ignoring those inside quotes
    /// </summary>
    /// <param name="sql">SQL string</param>
    /// <returns>Number of placeholders</returns>
    private static int CountPlaceholders(string sql)
    {
        // Quote tracking mirrors ReplacePlaceholdersSequentially so the count matches what will
        // actually be replaced.
        int count = 0;
        bool inSingleQuotes = false;
        bool inDoubleQuotes = false;

        for (int i = 0; i < sql.Length; i++)
        {
            char currentChar = sql[i];
            char nextChar = (i + 1 < sql.Length) ? sql[i + 1] : '\0';

            switch (currentChar)
            {
                case '\'':
                    // A doubled quote inside a quoted run is an escape and does not end the run;
                    // one quote type inside the other is plain text.
                    if (nextChar == '\'' && inSingleQuotes)
                    {
                        // Escaped single quote inside single quotes
                        i++; // Skip the next quote
                    }
                    else if (!inDoubleQuotes)
                    {
                        inSingleQuotes = !inSingleQuotes;
                    }
                    break;

                case '"':
                    if (nextChar == '"' && inDoubleQuotes)
                    {
                        // Escaped double quote inside double quotes
                        i++; // Skip the next quote
                    }
                    else if (!inSingleQuotes)
                    {
                        inDoubleQuotes = !inDoubleQuotes;
                    }
                    break;

                case '?':
                    if (!inSingleQuotes && !inDoubleQuotes)
                    {
                        count++;
                    }
                    break;
            }
        }

        return count;
    }

    /// <summary>
    /// Replaces ? placeholders with parameters sequentially, preserving quotes
    /// </summary>
    /// <param name="sql">SQL string with placeholders</param>
    /// <param name="replacementParams">Parameters to substitute</param>
    /// <returns>SQL with replaced placeholders</returns>
    private static string ReplacePlaceholdersSequentially(string sql, List<string> replacementParams)
    {
        var result = new StringBuilder();
        // Placeholders take parameters strictly left to right: the first active ? gets index 0 of
        // replacementParams.
        int paramIndex = 0;
        bool inSingleQuotes = false;
        bool inDoubleQuotes = false;

        for (int i = 0; i < sql.Length; i++)
        {
            char currentChar = sql[i];
            char nextChar = (i + 1 < sql.Length) ? sql[i + 1] : '\0';

            switch (currentChar)
            {
                case '\'':
                    if (nextChar == '\'' && inSingleQuotes)
                    {
                        // Escaped single quote inside single quotes
                        result.Append("''");
                        i++; // Skip the next quote
                    }
                    else if (!inDoubleQuotes)
                    {
                        inSingleQuotes = !inSingleQuotes;
                        result.Append(currentChar);
                    }
                    else
                    {
                        result.Append(currentChar);
                    }
                    break;

                case '"':
                    if (nextChar == '"' && inDoubleQuotes)
                    {
                        // Escaped double quote inside double quotes
                        result.Append("\"\"");
                        i++; // Skip the next quote
                    }
                    else if (!inSingleQuotes)
                    {
                        inDoubleQuotes = !inDoubleQuotes;
                        result.Append(currentChar);
                    }
                    else
                    {
                        result.Append(currentChar);
                    }
                    break;

                case '?':
                    // A ? inside quotes is literal text and consumes no parameter.
                    if (!inSingleQuotes && !inDoubleQuotes)
                    {
                        // This is an active placeholder - replace it
                        if (paramIndex < replacementParams.Count)
                        {
                            string replacement = FormatParameterValue(replacementParams[paramIndex]);
                            result.Append(replacement);
                            paramIndex++;
                        }
                        else
                        {
                            // No more parameters, keep placeholder
                            result.Append(currentChar);
                        }
                    }
                    else
                    {
                        // Inside quotes, keep as is
                        result.Append(currentChar);
                    }
                    break;

                default:
                    result.Append(currentChar);
                    break;
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// Format parameter value for SQL insertion (handles quotes, NULLs, etc.)
    /// </summary>
    /// <param name="paramValue">Parameter value to format</param>
    /// <returns>Formatted parameter value</returns>
    private static string FormatParameterValue(string paramValue)
    {
        // Null or empty arguments become the SQL keyword NULL, not an empty string literal.
        if (string.IsNullOrEmpty(paramValue))
            return "NULL";

        string trimmed = paramValue.Trim();

        // If it's already NULL, return as is
        if (string.Equals(trimmed, "NULL", StringComparison.OrdinalIgnoreCase))
            return "NULL";

        // If it's numeric, return as is
        if (IsNumericValue(trimmed))
            return trimmed;

        // If it's already quoted, return as is
        if (trimmed.StartsWith("'") && trimmed.EndsWith("'") && trimmed.Length > 1)
        {
            return trimmed;
        }

        // If it's a function call, return as is
        if (trimmed.Contains("(") && trimmed.Contains(")"))
            return trimmed;

        // Otherwise, wrap in single quotes and escape any existing quotes
        string escaped = trimmed.Replace("'", "''");
        return "'" + escaped + "'";
    }

    /// <summary>
    /// Check if value is numeric
    /// </summary>
    /// <param name="value">Value to check</param>
    /// <returns>True if numeric</returns>
    private static bool IsNumericValue(string value)
    {
        if (string.IsNullOrEmpty(value))
            return false;

        // Check for integer or decimal
        return decimal.TryParse(value, out _);
    }

    /// <summary>
    /// Parses parameters from a parameter string, respecting quotes and nested structures
    /// </summary>
    /// <param name="parametersString">The parameters string without outer parentheses</param>
    /// <returns>List of parameter strings</returns>
    private static Result<List<string>> ParseParameters(string parametersString)
    {
        var result = new Result<List<string>>();
        var parameters = new List<string>();

        try
        {
            var currentParam = new StringBuilder();
            bool inSingleQuotes = false;
            bool inDoubleQuotes = false;
            // Commas count as separators only at depth 0 and outside quotes, so a(1,2) stays one
            // argument.
            int parenDepth = 0;

            for (int i = 0; i < parametersString.Length; i++)
            {
                char currentChar = parametersString[i];
                char nextChar = (i + 1 < parametersString.Length) ? parametersString[i + 1] : '\0';

                switch (currentChar)
                {
                    case '\'':
                        // Doubled quotes are copied through as-is so the argument keeps its
                        // original escaping for CleanSqlParameter to undo.
                        if (nextChar == '\'' && inSingleQuotes)
                        {
                            // Escaped single quote inside single quotes
                            currentParam.Append("''");
                            i++; // Skip the next quote
                        }
                        else if (!inDoubleQuotes)
                        {
                            inSingleQuotes = !inSingleQuotes;
                            currentParam.Append(currentChar);
                        }
                        else
                        {
                            currentParam.Append(currentChar);
                        }
                        break;

                    case '"':
                        if (nextChar == '"' && inDoubleQuotes)
                        {
                            // Escaped double quote inside double quotes
                            currentParam.Append("\"\"");
                            i++; // Skip the next quote
                        }
                        else if (!inSingleQuotes)
                        {
                            inDoubleQuotes = !inDoubleQuotes;
                            currentParam.Append(currentChar);
                        }
                        else
                        {
                            currentParam.Append(currentChar);
                        }
                        break;

                    case '(':
                        if (!inSingleQuotes && !inDoubleQuotes)
                            parenDepth++;
                        currentParam.Append(currentChar);
                        break;

                    case ')':
                        if (!inSingleQuotes && !inDoubleQuotes)
                            parenDepth--;
                        currentParam.Append(currentChar);
                        break;

                    case ',':
                        if (!inSingleQuotes && !inDoubleQuotes && parenDepth == 0)
                        {
                            // This is a parameter separator
                            parameters.Add(currentParam.ToString().Trim());
                            currentParam.Clear();
                        }
                        else
                        {
                            currentParam.Append(currentChar);
                        }
                        break;

                    default:
                        currentParam.Append(currentChar);
                        break;
                }
            }

            // Add the last parameter
            if (currentParam.Length > 0)
            {
                parameters.Add(currentParam.ToString().Trim());
            }

            result.Object = parameters;
            Log.WriteLineDebug($"Parsed {parameters.Count} parameters", true);
            return result;
        }
        catch (Exception ex)
        {
            result.AddException(ex);
            return result;
        }
    }

    /// <summary>
    /// Cleans a parameter by removing surrounding quotes and normalizing
    /// </summary>
    /// <param name="parameter">The parameter to clean</param>
    /// <returns>Cleaned parameter</returns>
    private static string CleanSqlParameter(string parameter)
    {
        if (string.IsNullOrEmpty(parameter))
            return string.Empty;

        string cleaned = parameter.Trim();

        // Remove surrounding single quotes
        if (cleaned.StartsWith("'") && cleaned.EndsWith("'") && cleaned.Length > 1)
        {
            cleaned = cleaned.Substring(1, cleaned.Length - 2);
            // Handle escaped quotes
            cleaned = cleaned.Replace("''", "'");
        }

        // Remove surrounding double quotes
        if (cleaned.StartsWith("\"") && cleaned.EndsWith("\"") && cleaned.Length > 1)
        {
            cleaned = cleaned.Substring(1, cleaned.Length - 2);
            // Handle escaped quotes
            cleaned = cleaned.Replace("\"\"", "\"");
        }

        // Normalize line breaks and collapse runs of spaces and tabs into a single space
        cleaned = Regex.Replace(cleaned, @"\r\n|\r|\n", "\n");
        cleaned = Regex.Replace(cleaned, @"[ \t]+", " ");

        return cleaned.Trim();
    }

    /// <summary>
    /// Formats the extracted SQL for better readability
    /// </summary>
    /// <param name="sql">The SQL to format</param>
    /// <returns>Formatted SQL</returns>
    public static Result<string> FormatExtractedSql(string sql)
    {
        var result = new Result<string>();

        try
        {
            if (string.IsNullOrWhiteSpace(sql))
            {
                result.AddError("SQL cannot be null or empty");
                return result;
            }

            // Add line breaks after major SQL keywords for better readability
            var formatted = sql
                .Replace(" select ", "\nSELECT ")
                .Replace(" from ", "\nFROM ")
                .Replace(" where ", "\nWHERE ")
                .Replace(" and ", "\n  AND ")
                .Replace(" or ", "\n  OR ")
                .Replace(" left join ", "\nLEFT JOIN ")
                .Replace(" right join ", "\nRIGHT JOIN ")
                .Replace(" inner join ", "\nINNER JOIN ")
                .Replace(" join ", "\nJOIN ")
                .Replace(" on ", "\n  ON ")
                .Replace(" order by ", "\nORDER BY ")
                .Replace(" group by ", "\nGROUP BY ")
                .Replace(" having ", "\nHAVING ");

            // Clean up multiple line breaks
            formatted = Regex.Replace(formatted, @"\n\s*\n", "\n");
            formatted = formatted.Trim();

            result.Object = formatted;
            return result;
        }
        catch (Exception ex)
        {
            result.AddException(ex);
            return result;
        }
    }

    /// <summary>
    /// Gets information about all parameters in the procedure call
    /// </summary>
    /// <param name="procedureCall">The procedure call string</param>
    /// <returns>Information about parameters</returns>
    public static Result<ParameterInfo> GetParameterInfo(string procedureCall)
    {
        var result = new Result<ParameterInfo>();

        try
        {
            // Run first so that invalid calls fail with the same errors as ExtractSelectParameter;
            // the parenthesis lookups below are then known to succeed.
            var extractResult = ExtractSelectParameter(procedureCall, false);
            if (extractResult.HasErrors)
            {
                result.AddError("Failed to extract SQL parameter");
                result.AddError(extractResult.ErrorsToString);
                return result;
            }

            // Parse all parameters for info
            int openParenIndex = procedureCall.IndexOf('(');
            string paramsString = procedureCall.Substring(openParenIndex + 1);
            int closeParenIndex = paramsString.LastIndexOf(')');
            paramsString = paramsString.Substring(0, closeParenIndex);

            var parametersResult = ParseParameters(paramsString);
            if (parametersResult.HasErrors)
            {
                result.AddError("Failed to parse parameters");
                result.AddError(parametersResult.ErrorsToString);
                return result;
            }

            // CanReplacePlaceholders needs at least one substitute argument and one placeholder;
            // it does not check that the counts match.
            var info = new ParameterInfo
            {
                SqlStatement = extractResult.Object,
                TotalParameters = parametersResult.Object.Count,
                PlaceholderCount = CountPlaceholders(extractResult.Object),
                ReplacementParameters = parametersResult.Object.Skip(4).ToList(),
                CanReplacePlaceholders = parametersResult.Object.Count >= 5 && CountPlaceholders(extractResult.Object) > 0
            };

            result.Object = info;
            return result;
        }
        catch (Exception ex)
        {
            result.AddException(ex);
            return result;
        }
    }
}
