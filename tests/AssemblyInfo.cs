// The program keeps one global configuration (Configuration.conn, Configuration.Out...), so test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
