/*
 * Parses one sample T-SQL statement with the SQL Server 150 parser and regenerates it under a
 * series of SqlScriptGeneratorOptions to compare formatting. Each case starts from a fresh
 * baseline and flips one listed boolean option; the first case flips nothing. Every result goes to
 * a numbered .sql file under app_data_dir/SqlFormattingResults, and a markdown overview of all
 * cases is written at the end. Parse errors are printed to the console and stop the run before any
 * file is written.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using tornevo.Core;

namespace tornevo.Core
{
  public class SqlFormattingExperiments
  {
    /// <summary>
    /// Replaced by any non-null query passed to TestFormattingOptions and kept for later calls.
    /// </summary>
    private static string SampleSql = "SELECT MAX(II.itin_date) AS fulldatetime FROM T_ItemsInventory AS II LEFT OUTER JOIN Items AS ItS ON ItS.item_code = II.item_code_sales WHERE II.itin_date > '2023-01-01' ORDER BY II.itin_date DESC";

    /// <summary>
    /// Option names looked up by reflection at run time; a name not found or not boolean is skipped
    /// with a console warning.
    /// </summary>
    private static readonly List<string> PropertiesToTest = new()
    {
      "IncludeSemicolons",
      "AlignColumnDefinitionFields",
      "NewLineBeforeFromClause",
      "NewLineBeforeWhereClause",
      "NewLineBeforeGroupByClause",
      "NewLineBeforeOrderByClause",
      "NewLineBeforeHavingClause",
      "NewLineBeforeJoinClause",
      "NewLineBeforeOffsetClause",
      "NewLineBeforeOutputClause",
      "AlignClauseBodies",
      "MultilineSelectElementsList",
      "MultilineWherePredicatesList",
      "IndentViewBody",
      "MultilineViewColumnsList",
      "AsKeywordOnOwnLine",
      "IndentSetClause",
      "AlignSetClauseItem",
      "MultilineSetClauseItems",
      "MultilineInsertTargetsList",
      "MultilineInsertSourcesList",
      "NewLineBeforeOpenParenthesisInMultilineList",
      "NewLineBeforeCloseParenthesisInMultilineList"
    };

    public static void TestFormattingOptions(string query)
    {
      if(query != null) SampleSql = query;

      var outputDir = Path.Combine(Configuration.app_data_dir, "SqlFormattingResults");
      // Does nothing if the folder already exists; existing result files are overwritten.
      Directory.CreateDirectory(outputDir);

      // Parse the SQL once
      TSqlFragment sqlFragment;
      using (var reader = new StringReader(SampleSql))
      {
        // The true argument turns quoted identifiers on for parsing.
        var parser = new TSql150Parser(true);
        IList<Microsoft.SqlServer.TransactSql.ScriptDom.ParseError> errors;
        sqlFragment = parser.Parse(reader, out errors);

        if (errors.Count > 0)
        {
          Console.WriteLine("Parsing errors encountered:");
          foreach (var error in errors)          
            Console.WriteLine($"Line {error.Line}, Column {error.Column}: {error.Message}");          
          return;
        }
      }

      // Test each option individually
      var testCaseCounter = 1;

      // Prepare the results overview
      var resultsOverview = new StringBuilder();
      resultsOverview.AppendLine("# SQL Formatting Options Test Results\n");
      resultsOverview.AppendLine("## Input SQL:\n");
      resultsOverview.AppendLine("```sql");
      resultsOverview.AppendLine(SampleSql);
      resultsOverview.AppendLine("```\n");

      // Test with all options set to false first
      var startWithAllOptionsFalse = true;
      // The flag is fixed to true here, so the baseline is always the all-false branch of
      // ResetOptions.
      if(startWithAllOptionsFalse)
        resultsOverview.AppendLine("## Resetting all options to false\n");
      else
        resultsOverview.AppendLine("## Resetting to default options\n");

      // Get all available boolean properties from SqlScriptGeneratorOptions
      var optionType = typeof(SqlScriptGeneratorOptions);

      // Test each property
      foreach (var propertyName in new[] { "" }.Concat(PropertiesToTest))
      {
        // Create new options instance for each test
        var options = new SqlScriptGeneratorOptions();
        // A new options object per case keeps flips from piling up across cases.
        ResetOptions(options, startWithAllOptionsFalse);

        bool? newVal = null;
        if (propertyName != "") //options without specific changes are denoted with an empty propertyName
        {
          var property = optionType.GetProperty(propertyName);
          if (property == null)
          {
            Console.WriteLine($"Warning: Property {propertyName} not found");
            // Skipped cases do not advance the counter, so file numbers stay consecutive.
            continue;
          }

          // Check if it's a boolean property
          if (property.PropertyType != typeof(bool))
          {
            Console.WriteLine($"Warning: Property {propertyName} is not boolean");
            continue;
          }

          // Get current value and set to opposite
          var currentValue = (bool)property.GetValue(options);
          // With the all-false baseline the flipped value is always true.
          newVal = !currentValue;
          property.SetValue(options, newVal);
        }

        // Generate output file name
        string newValText = newVal != null ? newVal.ToString() : "NONE";
        var propName = propertyName == "" ? "Default Options" : propertyName;
        // The baseline becomes "01_Default Options_NONE.sql" and the first flipped option
        // "02_IncludeSemicolons_True.sql".
        var fileName = $"{testCaseCounter:D2}_{propName}_{newValText}.sql";

        // Run the test
        RunTestCase(options, sqlFragment, outputDir, fileName, resultsOverview, propName + " = " + newValText);

        testCaseCounter++;
      }

      // Write the results overview to a file
      File.WriteAllText(Path.Combine(outputDir, "00_Results_Overview.md"), resultsOverview.ToString());
      Console.WriteLine("Testing complete. Results saved to: " + outputDir);
    }

    /// <summary>
    /// The all-false branch targets SQL Server 150 on Azure and sets only the listed properties to
    /// false, leaving every other option at its default; the other branch restores the library
    /// defaults with Reset.
    /// </summary>
    private static void ResetOptions(SqlScriptGeneratorOptions options, bool allFalse)
    {
      if (allFalse)
      {
        options.SqlVersion = SqlVersion.Sql150;
        options.SqlEngineType = SqlEngineType.SqlAzure;
        foreach (var prop in PropertiesToTest)
        {
          var property = options.GetType().GetProperty(prop);
          if (property != null)
          {
            property.SetValue(options, false);
          }
        }
      }
      else
      {
        options.Reset();
      }
    }

    /// <summary>
    /// Writes this case's generated SQL to its own file and appends a section with the case name,
    /// file name and fenced SQL to the overview.
    /// </summary>
    private static void RunTestCase(SqlScriptGeneratorOptions options, TSqlFragment sqlFragment, string outputDir, string fileName, StringBuilder resultsOverview, string testName)
    {
      // Create script generator with the current options
      var generator = new Sql150ScriptGenerator(options);

      // Generate SQL from the parsed fragment
      string sqlResult;
      generator.GenerateScript(sqlFragment, out sqlResult);

      // Save the formatted SQL to a file
      var filePath = Path.Combine(outputDir, fileName);
      File.WriteAllText(filePath, sqlResult);

      // Add to results overview
      resultsOverview.AppendLine($"## {testName}\n");
      resultsOverview.AppendLine($"File: {fileName}");
      resultsOverview.AppendLine("\nFormatted SQL:");
      resultsOverview.AppendLine("```sql");
      resultsOverview.AppendLine(sqlResult);
      resultsOverview.AppendLine("```");
      resultsOverview.AppendLine(new string('-', 80));
      resultsOverview.AppendLine();
    }

    /// <summary>
    /// Appends one indented "- name: value" line to sb.
    /// </summary>
    private static void AddOptionDescription(StringBuilder sb, string optionName, string optionValue)
    {
      var sb2 = new StringBuilder();
      sb.AppendLine($"  - {optionName}: {optionValue}");
    }
  }
}
