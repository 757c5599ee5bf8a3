using Microsoft.SqlServer.TransactSql.ScriptDom;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using alneria.Connectivity;

namespace tornevo.Core.Tools
{
    /// <summary>
    /// Suggests indexes from a T-SQL query or a showplan XML, using the live schema and row counts
    /// reached through the connection string.
    /// </summary>
    public class SqlCeIndexAdvisor
    {
        private readonly string _connectionString;
        /// <summary>
        /// Minimum plan cost a single column needs to be suggested on its own.
        /// </summary>
        private const double MIN_COST_THRESHOLD = 0.01;
        /// <summary>
        /// Minimum plan cost for a multi-column suggestion. It also sets the per-column width bonus
        /// in EstimateImpact.
        /// </summary>
        private const double COMPOSITE_COST_THRESHOLD = 0.02;

        public SqlCeIndexAdvisor(string connectionString)
        {
            _connectionString = connectionString;
        }

        // Main entry point - determines whether the input is a query or an execution plan
        public Result<List<IndexRecommendation>> AnalyzeQuery(string query)
        {
            var r = new Result<List<IndexRecommendation>>();
            var recommendations = new List<IndexRecommendation>();
            
            // Collection tracking the recommendations from the query analysis
            List<IndexRecommendation> queryAnalysisRecommendations = new List<IndexRecommendation>();

            // First check if it's an execution plan
            if (query.Contains("<ShowPlanXML"))
            {
                var planResult = AnalyzeExecutionPlan(query);
                // Returns early with the plan errors copied in. Index usage is not logged in that
                // case.
                if (!r.Check(planResult).Finished) return r;
                
                // Extract current index usage from the execution plan
                var tableIndexUsage = ExtractTableIndexUsage(query);
                
                // Create detailed information about current usage
                if (tableIndexUsage.Count > 0)
                {
                    // Build message with current index usage info
                    var sb = new System.Text.StringBuilder();
                    sb.AppendLine("Current index usage in this execution plan:");
                    foreach (var table in tableIndexUsage)
                    {
                        sb.AppendLine($"- Table: {table.Key}");
                        sb.AppendLine($"  Indexes: {string.Join(", ", table.Value)}");
                    }
                    Log.WriteLine(sb.ToString(), true);
                }
                
                recommendations.AddRange(planResult.Object);
                r.Object = recommendations;
                return r;
            }

            // It's a SQL query
            RecommendationSource source = RecommendationSource.QueryAnalysis;
            
            // Pre-process the query to extract table structure
            var tableAliases = ExtractTableAliases(query);
            // Each extractor parses the query again. A parse error in the first call throws before
            // the others run.
            var whereConditions = ExtractWhereConditions(query);
            var joinConditions = ExtractJoinConditions(query);
            var orderByColumns = ExtractOrderByColumns(query);

            // Gather the tables referenced in the query
            var tables = new Dictionary<string, Table>();
            foreach (var alias in tableAliases)
            {
                // Each table is fetched once. A null result is still stored, so a missing table is
                // not queried again.
                if (!tables.ContainsKey(alias.RealTable))
                    tables[alias.RealTable] = GetTable(alias.RealTable);
            }
            foreach (var cond in whereConditions)
            {
                // A WHERE column without a qualifier has an empty table name, so nothing is
                // fetched for it.
                string tbl = ResolveTableName(cond.TableName, tableAliases);
                if (!string.IsNullOrEmpty(tbl) && !tables.ContainsKey(tbl))
                    tables[tbl] = GetTable(tbl);
            }
            foreach (var join in joinConditions)
            {
                foreach (string tbl in new[] { ResolveTableName(join.LeftTableName, tableAliases), ResolveTableName(join.RightTableName, tableAliases) })
                {
                    if (!string.IsNullOrEmpty(tbl) && !tables.ContainsKey(tbl))
                        tables[tbl] = GetTable(tbl);
                }
            }

            // Analyze WHERE clauses
            foreach (var cond in whereConditions)
            {
                string tbl = ResolveTableName(cond.TableName, tableAliases);
                Table tableORM;
                // The helper returns false for tables that are absent or stored as null, so tables
                // missing from the database are skipped silently.
                if (tablesTryGetValue(tables, tbl, out tableORM) && tableORM != null)
                {
                    var (indexName, indexed) = IsColumnIndexed(tableORM, cond.ColumnName);
                    if (!indexed)
                    {
                        List<string> cols = new List<string> { cond.ColumnName };
                        double impact = EstimateImpact(tableORM, cols, cond.Operator);
                        // Add to queryAnalysis recommendations
                        queryAnalysisRecommendations.Add(new IndexRecommendation(source)
                        {
                            TableName = tbl,
                            Columns = cols,
                            Reason = "WHERE clause filter on " + cond.ColumnName + " with operator " + cond.Operator,
                            EstimatedImpact = impact
                        });
                    }
                }
            }
            
            // Analyze JOIN conditions
            foreach (var join in joinConditions)
            {
                string leftTableName = ResolveTableName(join.LeftTableName, tableAliases);
                string rightTableName = ResolveTableName(join.RightTableName, tableAliases);

                if (tablesTryGetValue(tables, leftTableName, out Table leftTable))
                {
                    var (_, leftIndexed) = IsColumnIndexed(leftTable, join.LeftColumnName);
                    if (!leftIndexed)
                    {
                        List<string> leftCols = new List<string> { join.LeftColumnName };
                        double impact = EstimateImpact(leftTable, leftCols, "=");
                        // Add to queryAnalysis recommendations
                        queryAnalysisRecommendations.Add(new IndexRecommendation(source)
                        {
                            TableName = leftTableName,
                            Columns = leftCols,
                            Reason = "JOIN condition with " + rightTableName,
                            EstimatedImpact = impact
                        });
                    }
                }
                if (tablesTryGetValue(tables, rightTableName, out Table rightTable))
                {
                    var (_, rightIndexed) = IsColumnIndexed(rightTable, join.RightColumnName);
                    if (!rightIndexed)
                    {
                        List<string> rightCols = new List<string> { join.RightColumnName };
                        double impact = EstimateImpact(rightTable, rightCols, "=");
                        // Add to queryAnalysis recommendations
                        queryAnalysisRecommendations.Add(new IndexRecommendation(source)
                        {
                            TableName = rightTableName,
                            Columns = rightCols,
                            Reason = "JOIN condition with " + leftTableName,
                            EstimatedImpact = impact
                        });
                    }
                }
            }
            
            // Analyze ORDER BY clauses
            if (orderByColumns.Count > 0)
            {
                string orderTable = null;
                List<string> cols = new List<string>();
                // Only columns from the first table that resolves are kept, in their ORDER BY
                // order. Columns from other tables are dropped, because one index cannot span
                // tables. Unqualified columns of a query on several tables resolve to an empty name
                // and are skipped.
                foreach (var ord in orderByColumns)
                {
                    string tbl = ResolveTableName(ord.TableName, tableAliases);
                    if (string.IsNullOrEmpty(tbl)) continue;
                    if (orderTable == null)
                    {
                        orderTable = tbl;
                        cols.Add(ord.ColumnName);
                    }
                    else if (tbl == orderTable)
                    {
                        cols.Add(ord.ColumnName);
                    }
                }
                if (!string.IsNullOrEmpty(orderTable) && tablesTryGetValue(tables, orderTable, out Table orderTableObj))
                {
                    // An index must list exactly these ORDER BY columns in this order to suppress
                    // the suggestion.
                    var (indexName, indexed, recommend) = IsCompositeIndexed(orderTableObj, cols); //cols là ColumnName
                    if (!(indexed && recommend))
                    {
                        // Lower priority for ORDER BY suggestions
                        double impact = EstimateImpact(orderTableObj, cols);
                        // Cap the impact for ORDER BY recommendations at 0.6
                        impact = Math.Min(impact, 0.6);
                        impact *= 0.7; // Reduce by 30% to give WHERE clause higher priority
                        
                        // Add to queryAnalysis recommendations
                        queryAnalysisRecommendations.Add(new IndexRecommendation(source)
                        {
                            TableName = orderTable,
                            Columns = cols,
                            Reason = "ORDER BY clause",
                            EstimatedImpact = impact
                        });
                    }
                }
            }

            // Enhanced consolidation of recommendations:
            // 1. Group by table name and columns to find duplicates/overlaps
            var mergedRecommendations = new List<IndexRecommendation>();
            
            // Group WHERE condition recommendations by table
            var whereClauseGroups = whereConditions
                .GroupBy(w => ResolveTableName(w.TableName, tableAliases))
                .ToDictionary(
                    g => g.Key,
                    g => g.Select(w => w.ColumnName).Distinct().ToList()
                );
            
            // Group JOIN condition recommendations by table
            var joinConditionGroups = joinConditions
                .SelectMany(j => new[] { 
                    new { Table = ResolveTableName(j.LeftTableName, tableAliases), Column = j.LeftColumnName },
                    new { Table = ResolveTableName(j.RightTableName, tableAliases), Column = j.RightColumnName }
                })
                .GroupBy(x => x.Table)
                .ToDictionary(
                    g => g.Key,
                    g => g.Select(x => x.Column).Distinct().ToList()
                );
                
            // Create consolidated WHERE condition recommendations
            foreach (var group in whereClauseGroups)
            {
                Table table;
                if (tablesTryGetValue(tables, group.Key, out table))
                {
                    // Check if all these columns are already covered by a single or composite index
                    var columns = group.Value;
                    var (index, found, partial) = IsCompositeIndexed(table, columns);
                    
                    // Suggests the whole group as one index unless an index with exactly these
                    // columns in this order exists. The column order is the first-seen order from
                    // the WHERE list.
                    if (!found || !partial) // Either no index exists or it doesn't cover all columns
                    {
                        // planCost 0 gives no cost bonus, because only positive costs count.
                        double impact = EstimateImpact(table, columns, "=", 0);
                        mergedRecommendations.Add(new IndexRecommendation(source)
                        {
                            TableName = group.Key,
                            Columns = columns,
                            Reason = "WHERE clause filters (grouped)",
                            EstimatedImpact = impact
                        });
                    }
                }
            }
            
            // Create consolidated JOIN condition recommendations
            foreach (var group in joinConditionGroups)
            {
                Table table;
                if (tablesTryGetValue(tables, group.Key, out table))
                {
                    var columns = group.Value;
                    var (index, found, partial) = IsCompositeIndexed(table, columns);
                    
                    if (!found || !partial)
                    {
                        double impact = EstimateImpact(table, columns, "=", 0);
                        mergedRecommendations.Add(new IndexRecommendation(source)
                        {
                            TableName = group.Key,
                            Columns = columns,
                            Reason = "JOIN clause filters (grouped)",
                            EstimatedImpact = impact
                        });
                    }
                }
            }
            
            // Dedupe the individual recommendations and prioritize the higher impact ones
            var finalConsolidatedRecommendations = queryAnalysisRecommendations
                .GroupBy(rec => rec.TableName + ":" + string.Join(",", rec.Columns))
                .Select(g => g.OrderByDescending(rec => rec.EstimatedImpact).First())
                .OrderByDescending(rec => rec.EstimatedImpact)
                .ToList();
            
            // Dedupe the grouped recommendations the same way
            var consolidatedMergedRecommendations = mergedRecommendations
                .GroupBy(rec => rec.TableName + ":" + string.Join(",", rec.Columns))
                .Select(g => g.OrderByDescending(rec => rec.EstimatedImpact).First())
                .OrderByDescending(rec => rec.EstimatedImpact)
                .ToList();
            
            // Combine both lists
            r.Object = finalConsolidatedRecommendations.Concat(consolidatedMergedRecommendations).ToList();
            return r;
        }

        // Extracts the current index usage from an execution plan
        public Dictionary<string, List<string>> ExtractTableIndexUsage(string planXml)
        {
            var result = new Dictionary<string, List<string>>();
            
            try
            {
                // Remove XML header/namespace information if present
                Match m = Regex.Match(planXml, @"<ShowPlanXML.*?</ShowPlanXML>", RegexOptions.Singleline);
                if (m.Success)
                {
                    planXml = m.Value;
                }
                
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(planXml);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                // Showplan elements live in this namespace, so every XPath step needs the "sp"
                // prefix to match anything.
                nsmgr.AddNamespace("sp", "http://schemas.microsoft.com/sqlserver/2004/07/showplan");
                
                // First, find all index seeks and scans
                XmlNodeList indexNodes = doc.SelectNodes("//sp:RelOp[@PhysicalOp='Index Seek' or @PhysicalOp='Index Scan' or @PhysicalOp='Clustered Index Scan' or @PhysicalOp='Clustered Index Seek']", nsmgr);
                if (indexNodes != null)
                {
                    foreach (XmlNode indexNode in indexNodes)
                    {
                        // Takes the first Object below the operator. In nested operators this can
                        // be an Object belonging to a child access.
                        XmlNode objectNode = indexNode.SelectSingleNode(".//sp:Object", nsmgr);
                        if (objectNode != null)
                        {
                            string tableName = objectNode.Attributes?["Table"]?.Value;
                            string indexName = objectNode.Attributes?["Index"]?.Value;
                            
                            if (!string.IsNullOrEmpty(tableName) && !string.IsNullOrEmpty(indexName))
                            {
                                if (!result.ContainsKey(tableName))
                                {
                                    result[tableName] = new List<string>();
                                }
                                
                                if (!result[tableName].Contains(indexName))
                                {
                                    result[tableName].Add(indexName);
                                }
                            }
                        }
                    }
                }
                
                // Also check for table scans (which indicates no suitable index)
                XmlNodeList scanNodes = doc.SelectNodes("//sp:RelOp[@PhysicalOp='Table Scan']", nsmgr);
                if (scanNodes != null)
                {
                    foreach (XmlNode scanNode in scanNodes)
                    {
                        XmlNode objectNode = scanNode.SelectSingleNode(".//sp:Object", nsmgr);
                        if (objectNode != null)
                        {
                            string tableName = objectNode.Attributes?["Table"]?.Value;
                            if (!string.IsNullOrEmpty(tableName))
                            {
                                if (!result.ContainsKey(tableName))
                                {
                                    result[tableName] = new List<string> { "[TABLE SCAN - NO INDEX]" };
                                }
                                else if (!result[tableName].Contains("[TABLE SCAN - NO INDEX]"))
                                {
                                    result[tableName].Add("[TABLE SCAN - NO INDEX]");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error extracting table index usage: " + ex.Message);
            }
            
            return result;
        }
        
        bool tablesTryGetValue(Dictionary<string,Table> tables, string tableName, out Table tableORM)
        {
            // TryGetValue throws on a null key, so a null table name must not reach this helper.
            tables.TryGetValue(tableName, out tableORM);
            if (tableORM == null) return false;
            return true;
        }

        /// <summary>
        /// Builds suggestions from a showplan. Errors are added to the result, and whatever was
        /// collected before the error is still consolidated and returned.
        /// </summary>
        public Result<List<IndexRecommendation>> AnalyzeExecutionPlan(string planXml)
        {
            var r = new Result<List<IndexRecommendation>>();
            var recommendations = new List<IndexRecommendation>();
            var tableColumnUsage = new Dictionary<string, Dictionary<string, ColumnUsageInfo>>();
            
            try
            {
                // Remove XML header/namespace information if present
                Match m = Regex.Match(planXml, @"<ShowPlanXML.*?</ShowPlanXML>", RegexOptions.Singleline);
                if (m.Success)
                {
                    planXml = m.Value;
                }
                
                // Set the recommendation source
                RecommendationSource source = RecommendationSource.ExecutionPlan;

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(planXml);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("sp", "http://schemas.microsoft.com/sqlserver/2004/07/showplan");
                
                // Clustered Index Seek is not in this list, so columns used only by clustered
                // seeks produce no suggestions.
                XmlNodeList tableNodes = doc.SelectNodes("//sp:RelOp[@PhysicalOp='Table Scan' or @PhysicalOp='Index Scan' or @PhysicalOp='Clustered Index Scan' or @PhysicalOp='Index Seek']", nsmgr);
                if (tableNodes != null)
                {
                    foreach (XmlNode accessNode in tableNodes)
                    {
                        XmlNode objNode = accessNode.SelectSingleNode(".//sp:Object", nsmgr);
                        if (objNode?.Attributes?["Table"] == null)
                            continue;
                        
                        string tableName = objNode.Attributes["Table"].Value;
                        
                        // Extract cost from the execution plan node
                        double cost = 0;
                        if (accessNode.Attributes?["EstimatedTotalSubtreeCost"] != null)
                        {
                            string costStr = accessNode.Attributes["EstimatedTotalSubtreeCost"].Value;
                            // Costs are parsed with the invariant culture because plans always use
                            // '.' as the decimal point. A failed parse leaves the cost at 0, which
                            // never passes MIN_COST_THRESHOLD.
                            double.TryParse(costStr, NumberStyles.Float, CultureInfo.InvariantCulture, out cost);
                        }
                        
                        // Process this table node
                        ProcessNodeForColumnUsage(accessNode, tableName, tableColumnUsage, nsmgr, cost);
                    }
                }
                
                // Now create recommendations based on usage patterns
                foreach (var tableEntry in tableColumnUsage)
                {
                    string tableName = tableEntry.Key;
                    var columnUsage = tableEntry.Value;
                    
                    if (columnUsage.Count == 0)
                        continue;
                    
                    // The table and its indexes are loaded from the live database, so plan table
                    // names must exist there or the table is skipped.
                    Table table = GetTable(tableName);
                    if (table == null)
                        continue;
                    
                    // 1. Create recommendations for individual high-cost columns
                    foreach (var columnEntry in columnUsage)
                    {
                        string columnName = columnEntry.Key;
                        
                        // Only recommend columns with suitable data types for indexing
                        if (!IsColumnSuitableForIndex(table, columnName))
                            continue;
                            
                        ColumnUsageInfo usage = columnEntry.Value;
                        
                        // Check if this column is already indexed
                        var (currentIndexName, isAlreadyIndexed) = IsColumnIndexed(table, columnName);
                        
                        // EXCLUDE columns that are already indexed
                        // We only want to recommend NEW indexes when a different column would help
                        if (!isAlreadyIndexed)
                        {
                            // Only recommend if cost is significant
                            if (usage.Cost > MIN_COST_THRESHOLD)
                            {
                                // Usage counts as equality if any reference to the column was ever
                                // equality, because the flag is never cleared.
                                double impact = EstimateImpact(table, new List<string> { columnName }, 
                                    usage.UsedInEquality ? "=" : "RANGE", usage.Cost);

                                // Tạo các cột gợi ý, đã chuẩn hóa
                                var suggestedColumns = new List<string> { columnName };
                                // Add to executionPlan type recommendations
                                recommendations.Add(new IndexRecommendation(source)
                                {
                                    TableName = tableName,
                                    Columns = suggestedColumns,
                                    Reason = $"Table/Index operation with filter (Cost: {usage.Cost:F6})",
                                    EstimatedImpact = impact
                                });
                            }
                        }
                    }
                    
                    // 2. Create a composite recommendation for high-value columns used together
                    if (columnUsage.Count > 1)
                    {
                        // Get columns with suitable data types for indexing
                        var suitableColumns = new Dictionary<string, ColumnUsageInfo>();
                        foreach (var entry in columnUsage)
                        {
                            if (IsColumnSuitableForIndex(table, entry.Key))
                            {
                                suitableColumns[entry.Key] = entry.Value;
                            }
                        }
                        
                        // Sort suitable columns by priority:
                        // 1. First consider columns used in equality conditions (higher priority)
                        // 2. Then consider columns used more frequently
                        // 3. Finally consider the column cost
                        var prioritizedColumns = PrioritizeColumns(suitableColumns);
                        
                        // Take at most 5 columns to avoid overly wide indexes
                        int maxCols = Math.Min(5, prioritizedColumns.Count);
                        List<string> compositeColumns = prioritizedColumns.Take(maxCols).ToList();
                        
                        // Check if a similar composite index already exists
                        var (indexName, indexed, recommend) = IsCompositeIndexed(table, compositeColumns);
                        if (!(indexed && recommend))
                        {
                            // Calculate a combined impact estimate
                            double maxCost = columnUsage.Values.Max(v => v.Cost);
                            
                            // Only add composite recommendation if columns have significant cost
                            if (maxCost > COMPOSITE_COST_THRESHOLD)
                            {
                                double impact = EstimateImpact(table, compositeColumns, "=", maxCost);
        
                                // Add to executionPlan type recommendations
                                recommendations.Add(new IndexRecommendation(source)
                                {
                                    TableName = tableName,
                                    Columns = compositeColumns,
                                    Reason = $"Multiple column operations (Total Cost: {maxCost:F6})",
                                    EstimatedImpact = impact
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                r.AddError("Error analyzing execution plan: " + ex.Message);
            }
            
            // Consolidate recommendations after processing
            var finalRecommendations = recommendations
                .GroupBy(x => x.CreateIndexStatement)
                .Select(x => x.OrderByDescending(rr => rr.EstimatedImpact).First())
                .OrderByDescending(x => x.EstimatedImpact)
                .ToList();
            r.Object = finalRecommendations;
            return r;
        }

        // Check if a column is suitable for indexing based on its data type
        private bool IsColumnSuitableForIndex(Table table, string columnName)
        {
            // Find the table field by name
            var field = table.TableFields?.FirstOrDefault(f => 
                string.Equals(f.NAME, columnName, StringComparison.OrdinalIgnoreCase));
            
            if (field == null)
                return false;
            
            // Check if the data type is suitable for indexing
            HashSet<string> indexableTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "int", "bigint", "smallint", "tinyint", "bit", 
                "decimal", "numeric", "money", "smallmoney",
                "float", "real", 
                "datetime", "smalldatetime", "date", "time",
                "uniqueidentifier",
                "char", "nchar", "varchar", "nvarchar" // These are suitable if limited in length
            };
            
            // For string types, check length constraints
            string dataType = field.DATA_TYPE?.ToLowerInvariant() ?? "";
            
            // 900 is the length cutoff used for character and varbinary columns. A max-length
            // column with no declared length compares as whatever value the field holds.
            if ((dataType == "varchar" || dataType == "nvarchar" || 
                 dataType == "char" || dataType == "nchar") && 
                 field.CHARACTER_MAXIMUM_LENGTH > 900)
            {
                return false; // Too long for index in SQL CE
            }
            
            // Exclude non-indexable types like text, ntext, image, xml
            if (dataType == "text" || dataType == "ntext" || 
                dataType == "image" || dataType == "xml" ||
                (dataType == "varbinary" && field.CHARACTER_MAXIMUM_LENGTH > 900))
            {
                return false;
            }
            
            return indexableTypes.Contains(dataType);
        }

        // Helper method to process a node and track column usage with cost information
        private void ProcessNodeForColumnUsage(XmlNode node, string tableName, 
            Dictionary<string, Dictionary<string, ColumnUsageInfo>> tableColumnUsage, 
            XmlNamespaceManager nsmgr,
            double cost)
        {
            if (!tableColumnUsage.ContainsKey(tableName))
            {
                tableColumnUsage[tableName] = new Dictionary<string, ColumnUsageInfo>();
            }

            // Thu thập tất cả ColumnReference trong node này
            ProcessColumnReferences(node, tableName, tableColumnUsage[tableName], nsmgr, cost);
            
            // For table/index operations, check ancestor nodes for filters and predicates
            // Tìm tất cả các nút filter là tổ tiên hoặc con
            List<XmlNode> filterNodes = new List<XmlNode>();
            
            // Thêm từ các tổ tiên
            XmlNode ancestorFilter = node.SelectSingleNode("ancestor::sp:RelOp[@PhysicalOp='Filter']", nsmgr);
            if (ancestorFilter != null)
            {
                filterNodes.Add(ancestorFilter);
            }
            
            // Thêm từ các nút con
            XmlNodeList descendantFilters = node.SelectNodes(".//sp:RelOp[@PhysicalOp='Filter']", nsmgr);
            if (descendantFilters != null)
            {
                foreach (XmlNode filter in descendantFilters)
                {
                    filterNodes.Add(filter);
                }
            }
            
            // Xử lý tất cả các filter tìm thấy
            foreach (XmlNode filterNode in filterNodes)
            {
                XmlNode predicateNode = filterNode.SelectSingleNode(".//sp:Predicate", nsmgr);
                if (predicateNode != null)
                {
                    // Phát hiện các phép so sánh bằng
                    XmlNodeList compareNodes = predicateNode.SelectNodes(".//sp:Compare", nsmgr);
                    if (compareNodes != null)
                    {
                        foreach (XmlNode compareNode in compareNodes)
                        {
                            string compareOp = compareNode.Attributes?["CompareOp"]?.Value;
                            // Only CompareOp "EQ" marks equality. Range comparisons still count as
                            // usage.
                            bool isEquality = (compareOp == "EQ");
                            
                            // Tìm tất cả các cột trong phép so sánh này
                            XmlNodeList colRefNodes = compareNode.SelectNodes(".//sp:ColumnReference", nsmgr);
                            if (colRefNodes != null)
                            {
                                foreach (XmlNode colRef in colRefNodes)
                                {
                                    ProcessColumnReference(colRef, tableName, tableColumnUsage[tableName], cost, isEquality);
                                }
                            }
                        }
                    }
                    
                    // Cũng tìm các cột trong phép so sánh phức tạp và thao tác logic
                    ProcessColumnReferences(predicateNode, tableName, tableColumnUsage[tableName], nsmgr, cost);
                }
            }
            
            // Cũng tìm các vị từ tìm kiếm
            if (node.Attributes?["PhysicalOp"]?.Value == "Index Seek")
            {
                XmlNodeList seekPredicateNodes = node.SelectNodes(".//sp:SeekPredicates/sp:SeekPredicate", nsmgr);
                if (seekPredicateNodes != null)
                {
                    foreach (XmlNode seekPredicateNode in seekPredicateNodes)
                    {
                        // Tìm các cột trong phạm vi tìm kiếm
                        XmlNodeList rangeColumnNodes = seekPredicateNode.SelectNodes(".//sp:RangeColumns/sp:ColumnReference", nsmgr);
                        if (rangeColumnNodes != null)
                        {
                            foreach (XmlNode rangeColumnNode in rangeColumnNodes)
                            {
                                ProcessColumnReference(rangeColumnNode, tableName, tableColumnUsage[tableName], cost, true);
                            }
                        }
                    }
                }
            }
        }

        // Xử lý tham chiếu cột cho một số nút nhất định
        private void ProcessColumnReferences(XmlNode node, string tableName, 
            Dictionary<string, ColumnUsageInfo> columnUsage, 
            XmlNamespaceManager nsmgr, double cost)
        {
            // Tìm tất cả các tham chiếu cột trong nút này
            XmlNodeList columnRefNodes = node.SelectNodes(".//sp:ColumnReference", nsmgr);
            if (columnRefNodes != null)
            {
                foreach (XmlNode colRef in columnRefNodes)
                {
                    ProcessColumnReference(colRef, tableName, columnUsage, cost, false);
                }
            }
        }

        // Xử lý một tham chiếu cột cụ thể
        private void ProcessColumnReference(XmlNode colRef, string tableName, 
            Dictionary<string, ColumnUsageInfo> columnUsage, 
            double cost, bool isEquality)
        {
            string colTable = colRef.Attributes?["Table"]?.Value;
            string colName = colRef.Attributes?["Column"]?.Value;
            if (string.IsNullOrEmpty(colName)) return;
            
            // If we have a table qualifier but it doesn't match our target table, skip
            if (!string.IsNullOrEmpty(colTable) && colTable != tableName) return;

            // If column has a qualifier like table.column, extract just the column part
            if (colName.Contains("."))
            {
                string[] parts = colName.Split('.');
                colName = parts[parts.Length - 1]; // Take the last part (column name)
            }

            // Add or update this column in our usage dictionary
            if (!columnUsage.ContainsKey(colName))
            {
                columnUsage[colName] = new ColumnUsageInfo { Cost = cost };
            }
            else
            {
                // Take the maximum cost if we see the column multiple times
                columnUsage[colName].Cost = Math.Max(columnUsage[colName].Cost, cost);
            }
            if (isEquality)
            {
                columnUsage[colName].UsedInEquality = true;
            }
            columnUsage[colName].UseCount++;
        }

        // Ưu tiên các cột dựa trên các yếu tố: sử dụng điều kiện bằng, chi phí, tần suất
        private List<string> PrioritizeColumns(Dictionary<string, ColumnUsageInfo> columnUsage)
        {
            return columnUsage
                .OrderByDescending(c => c.Value.UsedInEquality) // Prioritize equality conditions
                .ThenByDescending(c => c.Value.UseCount)        // Then by usage frequency
                .ThenByDescending(c => c.Value.Cost)            // Finally by cost
                .Select(c => c.Key)
                .ToList();
        }

        // Tiện ích để trích xuất tên cột từ các nút khác nhau
        private List<string> ExtractReferencedColumns(XmlNode node, string tableName, XmlNamespaceManager nsmgr)
        {
            HashSet<string> columnsFound = new HashSet<string>();
            
            // Find all column references in this node
            XmlNodeList columnRefNodes = node.SelectNodes(".//sp:ColumnReference", nsmgr);
            if (columnRefNodes != null)
            {
                foreach (XmlNode colRef in columnRefNodes)
                {
                    string colTable = colRef.Attributes?["Table"]?.Value;
                    string colName = colRef.Attributes?["Column"]?.Value;
                    
                    if (string.IsNullOrEmpty(colName))
                        continue;
                        
                    // If we have a table qualifier but it doesn't match our target table, skip
                    if (!string.IsNullOrEmpty(colTable) && colTable != tableName)
                        continue;
                        
                    // If column has a qualifier like table.column, extract just the column part
                    if (colName.Contains("."))
                    {
                        colName = colName.Split('.').Last();
                    }
                    
                    columnsFound.Add(colName);
                }
            }
            
            // Also check for columns in Index Seek predicates
            if (node.Attributes?["PhysicalOp"]?.Value == "Index Seek")
            {
                XmlNodeList seekPredicateNodes = node.SelectNodes(".//sp:SeekPredicates/sp:SeekPredicate", nsmgr);
                if (seekPredicateNodes != null)
                {
                    foreach (XmlNode seekPredicateNode in seekPredicateNodes)
                    {
                        // Find columns in the range scan clauses
                        XmlNodeList rangeColumnNodes = seekPredicateNode.SelectNodes(".//sp:RangeColumns/sp:ColumnReference", nsmgr);
                        if (rangeColumnNodes != null)
                        {
                            foreach (XmlNode rangeColumnNode in rangeColumnNodes)
                            {
                                string colName = rangeColumnNode.Attributes?["Column"]?.Value;
                                if (!string.IsNullOrEmpty(colName))
                                {
                                    // Handle qualified column names
                                    if (colName.Contains("."))
                                    {
                                        colName = colName.Split('.').Last();
                                    }
                                    
                                    columnsFound.Add(colName);
                                }
                            }
                        }
                    }
                }
            }
            
            return columnsFound.ToList();
        }
        
        // Enhanced method to extract filter predicates - specifically looking for equality conditions
        private List<string> ExtractFilterPredicates(XmlNode node, string tableName, XmlNamespaceManager nsmgr)
        {
            HashSet<string> predicateColumns = new HashSet<string>();
            
            // Look for filter nodes in ancestor or self path
            List<XmlNode> filterNodes = new List<XmlNode>();
            
            // Check for ancestor filter nodes
            XmlNode ancestorFilter = node.SelectSingleNode("ancestor::sp:RelOp[@PhysicalOp='Filter']", nsmgr);
            if (ancestorFilter != null)
            {
                filterNodes.Add(ancestorFilter);
            }
            
            // Check for descendant filter nodes
            XmlNodeList descendantFilters = node.SelectNodes(".//sp:RelOp[@PhysicalOp='Filter']", nsmgr);
            if (descendantFilters != null)
            {
                foreach (XmlNode filter in descendantFilters)
                {
                    filterNodes.Add(filter);
                }
            }
            
            // Process all found filter nodes
            foreach (XmlNode filterNode in filterNodes)
            {
                XmlNode predicateNode = filterNode.SelectSingleNode(".//sp:Predicate", nsmgr);
                if (predicateNode != null)
                {
                    // Look for equality comparisons (=)
                    XmlNodeList compareNodes = predicateNode.SelectNodes(".//sp:Compare", nsmgr);
                    if (compareNodes != null)
                    {
                        foreach (XmlNode compareNode in compareNodes)
                        {
                            XmlNodeList columnRefs = compareNode.SelectNodes(".//sp:ColumnReference", nsmgr);
                            if (columnRefs != null)
                            {
                                foreach (XmlNode colRef in columnRefs)
                                {
                                    string colTable = colRef.Attributes?["Table"]?.Value;
                                    string colName = colRef.Attributes?["Column"]?.Value;
                                    
                                    if (string.IsNullOrEmpty(colName))
                                        continue;
                                        
                                    // If we have a table qualifier but it doesn't match our target table, skip
                                    if (!string.IsNullOrEmpty(colTable) && colTable != tableName)
                                        continue;
                                        
                                    // If column has a qualifier like table.column, extract just the column part
                                    if (colName.Contains("."))
                                    {
                                        colName = colName.Split('.').Last();
                                    }
                                    
                                    predicateColumns.Add(colName);
                                }
                            }
                        }
                    }
                    
                    // Also look for columns in more complex logic operations
                    XmlNodeList logicalNodes = predicateNode.SelectNodes(".//sp:Logical", nsmgr);
                    if (logicalNodes != null)
                    {
                        foreach (XmlNode logicalNode in logicalNodes)
                        {
                            XmlNodeList columnRefs = logicalNode.SelectNodes(".//sp:ColumnReference", nsmgr);
                            if (columnRefs != null)
                            {
                                foreach (XmlNode colRef in columnRefs)
                                {
                                    string colTable = colRef.Attributes?["Table"]?.Value;
                                    string colName = colRef.Attributes?["Column"]?.Value;
                                    
                                    if (string.IsNullOrEmpty(colName))
                                        continue;
                                        
                                    // If we have a table qualifier but it doesn't match our target table, skip
                                    if (!string.IsNullOrEmpty(colTable) && colTable != tableName)
                                        continue;
                                        
                                    // If column has a qualifier like table.column, extract just the column part
                                    if (colName.Contains("."))
                                    {
                                        colName = colName.Split('.').Last();
                                    }
                                    
                                    predicateColumns.Add(colName);
                                }
                            }
                        }
                    }
                    
                    // Find columns in complex comparison functions
                    XmlNodeList intrinsicNodes = predicateNode.SelectNodes(".//sp:Intrinsic", nsmgr);
                    if (intrinsicNodes != null)
                    {
                        foreach (XmlNode intrinsicNode in intrinsicNodes)
                        {
                            XmlNodeList columnRefs = intrinsicNode.SelectNodes(".//sp:ColumnReference", nsmgr);
                            if (columnRefs != null)
                            {
                                foreach (XmlNode colRef in columnRefs)
                                {
                                    string colTable = colRef.Attributes?["Table"]?.Value;
                                    string colName = colRef.Attributes?["Column"]?.Value;
                                    
                                    if (string.IsNullOrEmpty(colName))
                                        continue;
                                        
                                    // If we have a table qualifier but it doesn't match our target table, skip
                                    if (!string.IsNullOrEmpty(colTable) && colTable != tableName)
                                        continue;
                                        
                                    // If column has a qualifier like table.column, extract just the column part
                                    if (colName.Contains("."))
                                    {
                                        colName = colName.Split('.').Last();
                                    }
                                    
                                    predicateColumns.Add(colName);
                                }
                            }
                        }
                    }
                }
            }
            
            return predicateColumns.ToList();
        }
    
        // Process a table access node to extract predicates and columns referenced
        private void ProcessTableNode(XmlNode accessNode, string tableName, 
            Dictionary<string, HashSet<PredicateInfo>> tableColumns,
            XmlNamespaceManager nsmgr)
        {
            if (!tableColumns.ContainsKey(tableName))
            {
                tableColumns[tableName] = new HashSet<PredicateInfo>();
            }
            
            // Extract predicates from various node types
            XmlNode predicateNode = accessNode.SelectSingleNode(".//sp:Predicate", nsmgr);
            
            // If not directly found, check ancestor filters
            if (predicateNode == null)
            {
                XmlNode filterNode = accessNode.SelectSingleNode("ancestor::sp:RelOp[@PhysicalOp='Filter']", nsmgr);
                if (filterNode != null)
                {
                    predicateNode = filterNode.SelectSingleNode(".//sp:Predicate", nsmgr);
                }
            }
            
            // Also check filter nodes in descendants
            XmlNodeList descendantFilters = accessNode.SelectNodes(".//sp:RelOp[@PhysicalOp='Filter']", nsmgr);
            if (descendantFilters != null)
            {
                foreach (XmlNode filterNode in descendantFilters)
                {
                    XmlNode nestedPredicateNode = filterNode.SelectSingleNode(".//sp:Predicate", nsmgr);
                    if (nestedPredicateNode != null)
                    {
                        ExtractPredicatesFromNode(nestedPredicateNode, tableName, tableColumns, nsmgr);
                    }
                }
            }
            
            // Extract predicates from found predicate node
            if (predicateNode != null)
            {
                ExtractPredicatesFromNode(predicateNode, tableName, tableColumns, nsmgr);
            }
            
            // Also look for columns in Index Seek operations
            ProcessIndexOperations(accessNode, tableName, tableColumns, nsmgr);
        }
        
        // Trích xuất các từ vị từ và cột mà không có tên cột dự phòng cứng
        private void ExtractPredicatesFromNode(XmlNode predicateNode, string tableName, 
            Dictionary<string, HashSet<PredicateInfo>> tableColumns,
            XmlNamespaceManager nsmgr)
        {
            // Process logical operations (compound conditions)
            XmlNodeList logicalNodes = predicateNode.SelectNodes(".//sp:Logical", nsmgr);
            if (logicalNodes != null && logicalNodes.Count > 0)
            {
                foreach (XmlNode logicalNode in logicalNodes)
                {
                    string operation = logicalNode.Attributes?["Operation"]?.Value;
                    // isAnd is passed but not used by ProcessLogicalOperation, so AND and OR are
                    // treated alike.
                    bool isAnd = operation == "AND";
                    
                    // Process child operations based on logical type
                    ProcessLogicalOperation(logicalNode, tableName, tableColumns, nsmgr, isAnd);
                }
            }
            
            // Process compare operations
            XmlNodeList compareNodes = predicateNode.SelectNodes(".//sp:Compare", nsmgr);
            if (compareNodes != null)
            {
                foreach (XmlNode compareNode in compareNodes)
                {
                    ProcessComparisonNode(compareNode, tableName, tableColumns, nsmgr);
                }
            }
            
            // Process intrinsic operations (functions)
            XmlNodeList intrinsicNodes = predicateNode.SelectNodes(".//sp:Intrinsic", nsmgr);
            if (intrinsicNodes != null)
            {
                foreach (XmlNode intrinsicNode in intrinsicNodes)
                {
                    ProcessIntrinsicNode(intrinsicNode, tableName, tableColumns, nsmgr);
                }
            }
        }
        
        // Process a logical node (AND/OR operation)
        private void ProcessLogicalOperation(XmlNode logicalNode, string tableName, 
            Dictionary<string, HashSet<PredicateInfo>> tableColumns,
            XmlNamespaceManager nsmgr,
            bool isAnd)
        {
            // Process comparison operators within the logical operation
            XmlNodeList comparisonNodes = logicalNode.SelectNodes(".//sp:Compare", nsmgr);
            if (comparisonNodes != null)
            {
                foreach (XmlNode compareNode in comparisonNodes)
                {
                    ProcessComparisonNode(compareNode, tableName, tableColumns, nsmgr);
                }
            }
            
            // Process intrinsic functions within the logical operation
            XmlNodeList intrinsicNodes = logicalNode.SelectNodes(".//sp:Intrinsic", nsmgr);
            if (intrinsicNodes != null)
            {
                foreach (XmlNode intrinsicNode in intrinsicNodes)
                {
                    ProcessIntrinsicNode(intrinsicNode, tableName, tableColumns, nsmgr);
                }
            }
        }
        
        // Process a comparison node (e.g., =, >, <, etc.)
        private void ProcessComparisonNode(XmlNode compareNode, string tableName,
            Dictionary<string, HashSet<PredicateInfo>> tableColumns,
            XmlNamespaceManager nsmgr)
        {
            // Get compare operation type
            string compareOp = compareNode.Attributes?["CompareOp"]?.Value;
            if (string.IsNullOrEmpty(compareOp))
                return;
                
            // Find column references in this comparison
            XmlNodeList columnRefs = compareNode.SelectNodes(".//sp:ColumnReference", nsmgr);
            if (columnRefs == null || columnRefs.Count == 0)
                return;
                
            foreach (XmlNode colRef in columnRefs)
            {
                string colTable = colRef.Attributes?["Table"]?.Value;
                string colName = colRef.Attributes?["Column"]?.Value;
                
                if (string.IsNullOrEmpty(colName))
                    continue;
                    
                // If we have a table qualifier but it doesn't match our target table, skip
                if (!string.IsNullOrEmpty(colTable) && colTable != tableName)
                    continue;
                    
                // If column has a qualifier like table.column, extract just the column part
                if (colName.Contains("."))
                {
                    string[] parts = colName.Split('.');
                    colName = parts[parts.Length - 1]; // Take last part (column name)
                }
                
                // Add the predicate info
                tableColumns[tableName].Add(new PredicateInfo 
                { 
                    ColumnName = colName,
                    OperationType = compareOp,
                    TableName = tableName
                });
            }
        }
        
        // Process an intrinsic node (functions like LIKE, BETWEEN, etc.)
        private void ProcessIntrinsicNode(XmlNode intrinsicNode, string tableName,
            Dictionary<string, HashSet<PredicateInfo>> tableColumns,
            XmlNamespaceManager nsmgr)
        {
            // Get function name
            string functionName = intrinsicNode.Attributes?["FunctionName"]?.Value;
            if (string.IsNullOrEmpty(functionName))
                return;
                
            // Find column references in this intrinsic
            XmlNodeList columnRefs = intrinsicNode.SelectNodes(".//sp:ColumnReference", nsmgr);
            if (columnRefs == null || columnRefs.Count == 0)
                return;
                
            foreach (XmlNode colRef in columnRefs)
            {
                string colTable = colRef.Attributes?["Table"]?.Value;
                string colName = colRef.Attributes?["Column"]?.Value;
                
                if (string.IsNullOrEmpty(colName))
                    continue;
                    
                // If we have a table qualifier but it doesn't match our target table, skip
                if (!string.IsNullOrEmpty(colTable) && colTable != tableName)
                    continue;
                    
                // If column has a qualifier like table.column, extract just the column part
                if (colName.Contains("."))
                {
                    string[] parts = colName.Split('.');
                    colName = parts[parts.Length - 1]; // Take last part (column name)
                }
                
                // Add the predicate info
                tableColumns[tableName].Add(new PredicateInfo 
                { 
                    ColumnName = colName,
                    OperationType = functionName.ToUpper(),
                    TableName = tableName
                });
            }
        }
        
        // Process index operations (Index Seek) to extract columns
        private void ProcessIndexOperations(XmlNode accessNode, string tableName,
            Dictionary<string, HashSet<PredicateInfo>> tableColumns,
            XmlNamespaceManager nsmgr)
        {
            // Check if current node is an Index Seek operation
            if (accessNode.Attributes?["PhysicalOp"]?.Value == "Index Seek")
            {
                XmlNodeList seekPredicates = accessNode.SelectNodes(".//sp:SeekPredicates/sp:SeekPredicate", nsmgr);
                if (seekPredicates != null)
                {
                    foreach (XmlNode seekPredicate in seekPredicates)
                    {
                        XmlNodeList rangeColumns = seekPredicate.SelectNodes(".//sp:RangeColumns/sp:ColumnReference", nsmgr);
                        if (rangeColumns != null)
                        {
                            foreach (XmlNode colRef in rangeColumns)
                            {
                                string colTable = colRef.Attributes?["Table"]?.Value;
                                string colName = colRef.Attributes?["Column"]?.Value;
                                
                                if (string.IsNullOrEmpty(colName))
                                    continue;
                                    
                                // If we have a table qualifier but it doesn't match our target table, skip
                                if (!string.IsNullOrEmpty(colTable) && colTable != tableName)
                                    continue;
                                    
                                // If column has a qualifier like table.column, extract just the column part
                                if (colName.Contains("."))
                                {
                                    string[] parts = colName.Split('.');
                                    colName = parts[parts.Length - 1]; // Take last part (column name)
                                }
                                
                                // Add as seek operation with higher priority
                                tableColumns[tableName].Add(new PredicateInfo 
                                { 
                                    ColumnName = colName,
                                    OperationType = "SEEK",
                                    TableName = tableName,
                                    Priority = 2.0 // Higher priority than normal predicates
                                });
                            }
                        }
                    }
                }
            }
        }
        
        // Group predicates by their usage - equality vs range conditions
        private List<List<PredicateInfo>> GroupPredicatesByUsage(HashSet<PredicateInfo> predicates)
        {
            var result = new List<List<PredicateInfo>>();
            
            // If no predicates, return empty list
            if (predicates.Count == 0)
                return result;
            
            // Group 1: Equality and seek predicates (highest priority)
            var equalityPredicates = predicates
                .Where(p => p.OperationType == "EQ" || 
                             p.OperationType == "=" || 
                             p.OperationType == "SEEK")
                .OrderByDescending(p => p.Priority)
                .ToList();
            
            // Group 2: Range predicates (medium priority)
            var rangePredicates = predicates
                .Where(p => p.OperationType != "EQ" && 
                             p.OperationType != "=" && 
                             p.OperationType != "SEEK")
                .OrderByDescending(p => p.Priority)
                .ToList();
            
            // Add groups to result if they have members
            if (equalityPredicates.Count > 0)
            {
                result.Add(equalityPredicates);
            }
            
            // Special case: Combine equality and range predicates on the same column
            if (rangePredicates.Count > 0)
            {
                // If we already have equality predicates, try to combine them
                if (equalityPredicates.Count > 0)
                {
                    // Create a combined group: equality columns + range columns not already included
                    var combinedPredicates = new List<PredicateInfo>(equalityPredicates);
                    
                    foreach (var pred in rangePredicates)
                    {
                        if (!combinedPredicates.Any(p => p.ColumnName == pred.ColumnName))
                        {
                            combinedPredicates.Add(pred);
                        }
                    }
                    
                    // Add this combined group as the first group (highest priority)
                    if (combinedPredicates.Count > equalityPredicates.Count)
                    {
                        // Replace the first group with our combined group
                        result[0] = combinedPredicates;
                    }
                    else
                    {
                        // No combination possible, add range predicates as separate group
                        result.Add(rangePredicates);
                    }
                }
                else
                {
                    // No equality predicates, just add range predicates
                    result.Add(rangePredicates);
                }
            }
            
            // If no groups were created (shouldn't happen), return all predicates in one group
            if (result.Count == 0 && predicates.Count > 0)
            {
                result.Add(predicates.ToList());
            }
            
            return result;
        }

        // Ước tính cải thiện hiệu suất

        /// <summary>
        /// Ước lượng impact (ảnh hưởng) khi đánh chỉ mục.
        /// </summary>
        /// <param name="table">Bảng</param>
        /// <param name="columns">Danh sách cột</param>
        /// <param name="op">Toán tử so sánh ("=", "IN", hoặc khác)</param>
        /// <param name="planCost">Chi phí kế hoạch (nếu có)</param>
        /// <returns>Giá trị impact trong khoảng [0.1, 1.0]</returns>
        private double EstimateImpact(Table table, List<string> columns, string op = "=", double? planCost = null)
        {
            double baseImpact = 0.3;

            // Áp dụng thêm trọng số dựa vào toán tử so sánh
            if (op == "=" || op == "EQ")
                baseImpact += 0.2;
            else if (op == "IN")
                baseImpact += 0.15;
            else
                baseImpact += 0.1;

            // Thêm điểm nếu bao gồm nhiều cột (ví dụ composite index)
            if (columns.Count > 1)
                baseImpact += Math.Min(0.1, COMPOSITE_COST_THRESHOLD * columns.Count);

            // Nếu có thông tin chi phí thực thi, cộng thêm dựa vào đó
            if (planCost.HasValue && planCost.Value > 0)
            {
                // Ví dụ: tính bonus dựa trên log của chi phí (đảm bảo bonus không quá lớn)
                double costBonus = Math.Min(0.1, Math.Log10(planCost.Value + 1) / 10.0);
                baseImpact += costBonus;
            }

            // Tăng impact nếu số lượng bản ghi của bảng đủ lớn, giảm nếu ít bản ghi
            if (table != null)
            {
                int noRecords = table.LastCountedNoRecords;
                // A zero count is read as "not counted yet", so the table is counted live. If
                // counting throws, the error is swallowed and the count stays 0. That lands in the
                // under-1000 branch and costs 0.1.
                if (noRecords == 0)
                {
                    try
                    {
                        // Gọi CountRecords để đếm số bản ghi thực tế
                        noRecords = table.CountRecords(_connectionString);
                    }
                    catch
                    {
                        // Bỏ qua lỗi, giữ nguyên giá trị mặc định
                    }
                }
                if (noRecords > 10000)
                    baseImpact += 0.1;
                else if (noRecords < 1000)
                    baseImpact -= 0.1;
            }

            // Đảm bảo giá trị impact nằm trong khoảng [0.1, 1.0]
            return Math.Round(Math.Min(1.0, Math.Max(0.1, baseImpact)), 2);
        }

        // Phương thức phát triển bổ sung cho việc xử lý truy vấn

        private TSqlFragment ParseSql(string query)
        {
            // With quoted identifiers off, double-quoted text parses as a string literal rather
            // than a name.
            var parser = new TSql150Parser(initialQuotedIdentifiers: false);
            IList<ParseError> parseErrors;

            using StringReader sr = new StringReader(query);
            TSqlFragment fragment = parser.Parse(sr, out parseErrors);
            // Any syntax error throws, with all parser messages joined into one text.
            if (parseErrors != null && parseErrors.Count > 0)
                throw new Exception("Parsing error: " + string.Join(", ", parseErrors.Select(e => e.Message)));
            return fragment;
        }

        private List<TableAlias> ExtractTableAliases(string query)
        {
            var fragment = ParseSql(query);
            var visitor = new TableAliasVisitor();
            fragment.Accept(visitor);
            return visitor.Aliases;
        }

        private List<WhereCondition> ExtractWhereConditions(string query)
        {
            var fragment = ParseSql(query);
            var visitor = new WhereVisitor();
            fragment.Accept(visitor);
            return visitor.Conditions;
        }

        private List<JoinCondition> ExtractJoinConditions(string query)
        {
            var fragment = ParseSql(query);
            var visitor = new JoinVisitor();
            fragment.Accept(visitor);
            return visitor.Conditions;
        }

        private List<OrderByColumn> ExtractOrderByColumns(string query)
        {
            var fragment = ParseSql(query);
            var visitor = new OrderByVisitor();
            fragment.Accept(visitor);
            return visitor.Columns;
        }

        // Extract predicate conditions from a plan predicate node
        private List<WhereCondition> ExtractPredicateConditions(XmlNode predicateNode, string tableName)
        {
            var conditions = new List<WhereCondition>();
            
            // Create namespace manager for XPath queries
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(predicateNode.OwnerDocument.NameTable);
            nsmgr.AddNamespace("sp", "http://schemas.microsoft.com/sqlserver/2004/07/showplan");
            
            ProcessLogicalOperators(predicateNode, tableName, conditions, nsmgr);
            // Compare nodes inside Logical nodes were already added by the previous call, so their
            // conditions appear twice in the list.
            ProcessComparisonOperators(predicateNode, tableName, conditions, nsmgr);
            ProcessIntrinsicFunctions(predicateNode, tableName, conditions, nsmgr);
            
            return conditions;
        }
        
        // Process logical operators (AND, OR) in execution plan predicates
        private void ProcessLogicalOperators(XmlNode node, string tableName, List<WhereCondition> conditions, XmlNamespaceManager nsmgr)
        {
            // Handle Logical operators (AND, OR)
            var logicalNodes = node.SelectNodes(".//sp:Logical", nsmgr);
            if (logicalNodes != null)
            {
                foreach (XmlNode logicalNode in logicalNodes)
                {
                    // Process comparison operators within logical operations
                    ProcessComparisonOperators(logicalNode, tableName, conditions, nsmgr);
                }
            }
        }

        // Process comparison operators in execution plan predicates
        private void ProcessComparisonOperators(XmlNode node, string tableName, List<WhereCondition> conditions, XmlNamespaceManager nsmgr)
        {
            // Handle Compare operators (=, <, >, etc.)
            var compareNodes = node.SelectNodes(".//sp:Compare", nsmgr);
            if (compareNodes != null)
            {
                foreach (XmlNode compareNode in compareNodes)
                {
                    // A missing operator is recorded as "UNKNOWN", which EstimateImpact treats as
                    // a non-equality.
                    string compareOp = compareNode.Attributes?["CompareOp"]?.Value ?? "UNKNOWN";
                    var columnRefs = compareNode.SelectNodes(".//sp:ColumnReference", nsmgr);
                    
                    if (columnRefs != null)
                    {
                        foreach (XmlNode colRef in columnRefs)
                        {
                            string colTable = colRef.Attributes?["Table"]?.Value;
                            string colName = colRef.Attributes?["Column"]?.Value;
                            
                            if (!string.IsNullOrEmpty(colTable) && colTable != tableName)
                                continue;

                            if (!string.IsNullOrEmpty(colName) && colName.Contains("."))
                                colName = colName.Split('.').Last();
                            
                            if (!string.IsNullOrEmpty(colName))
                            {
                                conditions.Add(new WhereCondition { 
                                    TableName = tableName, 
                                    ColumnName = colName, 
                                    Operator = compareOp 
                                });
                            }
                        }
                    }
                }
            }
        }

        // Process intrinsic functions in execution plan predicates
        private void ProcessIntrinsicFunctions(XmlNode node, string tableName, List<WhereCondition> conditions, XmlNamespaceManager nsmgr)
        {
            // Handle Intrinsic functions (LIKE, BETWEEN, etc.)
            var intrinsicNodes = node.SelectNodes(".//sp:Intrinsic", nsmgr);
            if (intrinsicNodes != null)
            {
                foreach (XmlNode intrinsicNode in intrinsicNodes)
                {
                    string functionName = intrinsicNode.Attributes?["FunctionName"]?.Value ?? "UNKNOWN";
                    var columnRefs = intrinsicNode.SelectNodes(".//sp:ColumnReference", nsmgr);
                    
                    if (columnRefs != null)
                    {
                        foreach (XmlNode colRef in columnRefs)
                        {
                            string colTable = colRef.Attributes?["Table"]?.Value;
                            string colName = colRef.Attributes?["Column"]?.Value;
                            
                            if (!string.IsNullOrEmpty(colTable) && colTable != tableName)
                                continue;

                            if (!string.IsNullOrEmpty(colName) && colName.Contains("."))
                                colName = colName.Split('.').Last();
                            
                            if (!string.IsNullOrEmpty(colName))
                            {
                                conditions.Add(new WhereCondition { 
                                    TableName = tableName, 
                                    ColumnName = colName, 
                                    Operator = functionName 
                                });
                            }
                        }
                    }
                }
            }
        }

        // Tìm Table từ DB (tích hợp LoadTableFields và LoadTableIndices)
        private Table GetTable(string tableName)
        {
            // Lấy đối tượng Table từ DB
            // nocache: the schema of this database now, not one cached for a table of the same name.
            Table tableORM = Configuration.conn.GetTable(tableName, _connectionString, true, null, TableTypeEnum.Table);

            // Nếu Table tồn tại, nạp các trường và chỉ mục
            if (tableORM is not null)
            {
                // Gọi LoadTableFields và LoadTableIndices
                string connectionString = _connectionString;
                tableORM.LoadTableFields(connectionString, true);
                tableORM.LoadTableIndices(connectionString, true);
            }

            return tableORM;
        }

        // Resolve a table name or alias to the actual table name
        private string ResolveTableName(string tableOrAlias, List<TableAlias> aliases)
        {
            // An unqualified column belongs to the query's table when it names only one.
            if (string.IsNullOrEmpty(tableOrAlias))
            {
                var realTables = aliases.Select(a => a.RealTable).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                return realTables.Count == 1 ? realTables[0] : tableOrAlias;
            }

            // With no aliases at all, names pass through unchanged, including the empty name given
            // to unqualified columns.
            if (aliases.Count == 0) // No aliases found, use the name as given
            {
                return tableOrAlias;
            }
            
            var foundAlias = aliases.FirstOrDefault(a => a.Alias.Equals(tableOrAlias, StringComparison.OrdinalIgnoreCase));
            // The alias lookup ignores case. Anything that is not an alias is assumed to already
            // be a table name.
            return foundAlias?.RealTable ?? tableOrAlias; // If not found as an alias, assume it's a real table name
        }

        // Check if a column is already indexed using the table's loaded indices
        private (string, bool) IsColumnIndexed(Table table, string columnName)
        {
            // Find any index that contains this column as the first column (ORDINAL_POSITION = 1)
            var indices = table.TableIndices?
                .Where(i => EqualsIgnoringCase(i.COLUMN_NAME, columnName) && i.ORDINAL_POSITION == 1);
            
            if (indices != null && indices.Count() > 0)
            {
                // Return true if found
                return (indices.First().INDEX_NAME, true);
            }
            
            // Not indexed
            return (null, false);
        }

        private static bool EqualsIgnoringCase(string str1, string str2)
        {
            return string.Equals(str1, str2, StringComparison.OrdinalIgnoreCase);
        }
        
        private static bool ContainsIgnoringCase(string str, IEnumerable<string> col)
        {
            foreach (var item in col)
            {
                if (string.Equals(str, item, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        // Check if a composite index exists (all columns in order)
        public static (string, bool, bool) IsCompositeIndexed(Table table, List<string> rec_columns)
        {
            if (rec_columns == null || rec_columns.Count == 0)
                return (null, false, false);

            foreach (var (indexName, index) in table.GetTableIndicesByName())
            {
                var columns = index.Select(x => (columnName: x.COLUMN_NAME.ToLower(), position: x.ORDINAL_POSITION)).ToList();
                // A differing column count skips the index, so a wider index that starts with the
                // same columns is never treated as covering.
                if (columns.Count != rec_columns.Count) continue;

                var columnnames = columns.Select(x => x.columnName).ToList();

                // Set membership is checked first and order second, so both must hold for a match.
                if (rec_columns.All(c => ContainsIgnoringCase(c, columnnames)))
                {
                    bool match = true;
                    for (int i = 0; i < rec_columns.Count; i++)
                    {
                        // Unreachable while counts are required to be equal. It guards the loop if
                        // that rule is ever relaxed.
                        if (i >= columns.Count)
                        {
                            match = false;
                            break;
                        }
                        if (!EqualsIgnoringCase(rec_columns[i], columns[i].columnName))
                        {
                            match = false;
                            break;
                        }
                    }
                    if (match)
                        return (indexName, true, true);
                }
            }
            return (null, false, false);
        }

        // Visitors for table aliases, WHERE, JOIN, and ORDER BY extraction
        private class TableAliasVisitor : TSqlFragmentVisitor
        {
            public List<TableAlias> Aliases { get; } = new List<TableAlias>();

            /// <summary>
            /// Every named table is recorded under its base name without schema; an unaliased
            /// table under its own name, so ResolveTableName can give unqualified columns the
            /// query's only table.
            /// </summary>
            public override void Visit(NamedTableReference node)
            {
                if (node.SchemaObject != null)
                {
                    Aliases.Add(new TableAlias
                    {
                        RealTable = node.SchemaObject.BaseIdentifier.Value,
                        Alias = node.Alias?.Value ?? node.SchemaObject.BaseIdentifier.Value
                    });
                }
            }
        }

        /// <summary>
        /// Accumulated use of one column in a plan: the highest cost seen, whether it was ever
        /// compared with equality, and how many references were counted.
        /// </summary>
        class ColumnUsageInfo
        {
            public double Cost { get; set; } = 0;
            public bool UsedInEquality { get; set; } = false;
            public int UseCount { get; set; } = 0;
        }

        // Class to hold information about individual predicates and their usage
        private class PredicateInfo
        {
            public string ColumnName { get; set; }
            public string TableName { get; set; }
            public string OperationType { get; set; }
            public string Value { get; set; }
            public string PhysicalOp { get; set; }
            public double Priority { get; set; } = 1.0;
            
            /// <summary>
            /// Equality uses column, table and operation only, so Value, PhysicalOp and Priority
            /// never distinguish two entries. GetHashCode must keep using the same three fields.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is not PredicateInfo other) return false;
                return this.ColumnName == other.ColumnName && 
                       this.TableName == other.TableName &&
                       this.OperationType == other.OperationType;
            }
            
            public override int GetHashCode()
            {
                return (ColumnName ?? "").GetHashCode() ^ 
                       (TableName ?? "").GetHashCode() ^
                       (OperationType ?? "").GetHashCode();
            }
        }

        public class WhereVisitor : TSqlFragmentVisitor
        {
            public List<WhereCondition> Conditions { get; } = new List<WhereCondition>();

            /// <summary>
            /// Only comparisons with the column on the left are recorded. "5 = t.a" adds nothing.
            /// The operator text is the enum name of the comparison type.
            /// </summary>
            public override void Visit(BooleanComparisonExpression node)
            {
                if (node.FirstExpression is ColumnReferenceExpression col)
                {
                    AddCondition(col, node.ComparisonType.ToString());
                }
                base.Visit(node);
            }

            public override void Visit(BooleanIsNullExpression node)
            {
                if (node.Expression is ColumnReferenceExpression col)
                {
                    AddCondition(col, node.IsNot ? "IS NOT NULL" : "IS NULL");
                }
                base.Visit(node);
            }

            public override void Visit(InPredicate node)
            {
                if (node.Expression is ColumnReferenceExpression col)
                {
                    AddCondition(col, "IN");
                }
                base.Visit(node);
            }

            /// <summary>
            /// Both sides are visited explicitly so that conditions joined by AND/OR are all
            /// collected.
            /// </summary>
            public override void Visit(BooleanBinaryExpression node)
            {
                node.FirstExpression.Accept(this);
                node.SecondExpression.Accept(this);
            }

            private void AddCondition(ColumnReferenceExpression col, string op)
            {
                // The last identifier is the column. The first identifier is kept as the table or
                // alias only when the name has more than one part.
                string column = col.MultiPartIdentifier.Identifiers.LastOrDefault()?.Value;
                string alias = col.MultiPartIdentifier.Identifiers.Count > 1
                    ? col.MultiPartIdentifier.Identifiers.First().Value
                    : "";
                if (!string.IsNullOrEmpty(column))
                {
                    Conditions.Add(new WhereCondition { TableName = alias, ColumnName = column, Operator = op });
                }
            }
        }

        private class JoinVisitor : TSqlFragmentVisitor
        {
            public List<JoinCondition> Conditions { get; } = new List<JoinCondition>();

            public override void Visit(QualifiedJoin node)
            {
                // Only ON clauses that are a single comparison between two two-part column names
                // are recorded. Compound ON conditions, and columns with schema or no qualifier,
                // are ignored.
                if (node.SearchCondition is BooleanComparisonExpression bComp &&
                    bComp.FirstExpression is ColumnReferenceExpression left &&
                    bComp.SecondExpression is ColumnReferenceExpression right &&
                    left.MultiPartIdentifier.Count == 2 &&
                    right.MultiPartIdentifier.Count == 2)
                {
                    Conditions.Add(new JoinCondition
                    {
                        LeftTableName = left.MultiPartIdentifier.Identifiers[0].Value,
                        LeftColumnName = left.MultiPartIdentifier.Identifiers[1].Value,
                        RightTableName = right.MultiPartIdentifier.Identifiers[0].Value,
                        RightColumnName = right.MultiPartIdentifier.Identifiers[1].Value
                    });
                }
                base.Visit(node);
            }
        }

        private class OrderByVisitor : TSqlFragmentVisitor
        {
            public List<OrderByColumn> Columns { get; } = new List<OrderByColumn>();

            public override void Visit(QuerySpecification node)
            {
                if (node.OrderByClause != null)
                {
                    foreach (var element in node.OrderByClause.OrderByElements)
                    {
                        // alias.column names keep their qualifier; an unqualified column gets an
                        // empty table name, as in the WHERE list (ResolveTableName gives it the
                        // query's table when there is only one). Expressions are ignored.
                        if (element.Expression is ColumnReferenceExpression col && (col.MultiPartIdentifier.Count == 2 || col.MultiPartIdentifier.Count == 1))
                        {
                            bool qualified = col.MultiPartIdentifier.Count == 2;
                            Columns.Add(new OrderByColumn
                            {
                                TableName = qualified ? col.MultiPartIdentifier.Identifiers[0].Value : "",
                                ColumnName = col.MultiPartIdentifier.Identifiers[qualified ? 1 : 0].Value,
                                IsAscending = element.SortOrder != SortOrder.Descending
                            });
                        }
                    }
                }
            }
        }

        // Define classes for query information
        private class TableAlias
        {
            public string Alias { get; set; }
            public string RealTable { get; set; }
        }

        public class WhereCondition
        {
            public string TableName { get; set; }
            public string ColumnName { get; set; }
            public string Operator { get; set; }
        }

        private class JoinCondition
        {
            public string LeftTableName { get; set; }
            public string LeftColumnName { get; set; }
            public string RightTableName { get; set; }
            public string RightColumnName { get; set; }
        }

        private class OrderByColumn
        {
            public string TableName { get; set; }
            public string ColumnName { get; set; }
            public bool IsAscending { get; set; }
        }
    }
}
