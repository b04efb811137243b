using Xunit;

// The program's controllers and engine are process-wide singletons: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
