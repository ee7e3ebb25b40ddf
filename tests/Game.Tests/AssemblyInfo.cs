using Xunit;

// The engine stand-in's host, the game's singletons and the server stand-in's ports are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
