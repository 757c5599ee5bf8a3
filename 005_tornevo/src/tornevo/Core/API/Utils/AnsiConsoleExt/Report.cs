using System.Collections.Generic;

namespace tornevo.Core.API.Utils.AnsiConsoleExt
{
    // Main class to create reports
    public static class Report
    {
        // Create a report for a dictionary
        public static DictionaryReport<TKey, TValue> ForDictionary<TKey, TValue>(Dictionary<TKey, TValue> records) where TValue : class
        {
            return new DictionaryReport<TKey, TValue>(records);
        }

        // Create a composite report with multiple sections
        public static CompositeReport CreateCompositeReport()
        {
            return new CompositeReport();
        }
        // Create a report for a single record
        public static SingleRecordReport<T> ForRecord<T>(T record) where T : class
        {
            return new SingleRecordReport<T>(record);
        }

        // Create a report for a collection of records
        public static CollectionReport<T> ForCollection<T>(IEnumerable<T> records) where T : class
        {
            return new CollectionReport<T>(records);
        }
    }
}
