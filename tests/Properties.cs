using Xunit;

// The engine stand-in runs one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
