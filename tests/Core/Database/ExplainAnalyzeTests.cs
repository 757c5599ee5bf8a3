/*
 * Parses a fixed three-line MySQL EXPLAIN ANALYZE plan under the Greek culture, whose decimal
 * separator is a comma, to check that reading costs and times does not depend on the current
 * culture.
 */
using System.Globalization;
using System.Threading;
using Xunit;
using static tornevo.Core.Connectivity.Analysis.RemoteSqlQueryAnalyzer;

namespace Core.Tests.Database;

public class ExplainAnalyzeTests
{
    const string Output =
        "-> Nested loop inner join  (cost=1.25 rows=2) (actual time=0.051..12.5 rows=2 loops=1)\n" +
        "    -> Table scan on c  (cost=0.45 rows=2) (actual time=0.030..0.035 rows=2 loops=1)\n" +
        "    -> Single-row index lookup on i using PRIMARY (i_code=c.code)  (cost=0.30 rows=1) (never executed)\n";

    [Fact] // C45: MySQL EXPLAIN ANALYZE text becomes the operation tree with costs and times, also under the program's Greek culture
    public void ParseExplainAnalyze_TreeCostsAndTimes_UnderGreekCulture()
    {
        var culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("el-GR"); // as AppAppearanceCore sets it
        try
        {
            var r = ExplainAnalyzeParser.ParseExplainAnalyze(Output);
            var root = Assert.Single(r.Operations);
            Assert.Equal(2, root.Children.Count);
            Assert.True(root.Children[1].Actual.NeverExecuted);
            // The root's actual time ends at 12.5 ms, which is 0.0125 seconds; the expected 2.00
            // matches the sum of the three cost values 1.25, 0.45 and 0.30.
            Assert.Equal(0.0125m, r.TotalExecutionTimeSeconds);
            Assert.Equal(2.00m, ExplainAnalyzeParser.GetTotalEstimatedCost(r));
        }
        finally { Thread.CurrentThread.CurrentCulture = culture; }
    }
}
