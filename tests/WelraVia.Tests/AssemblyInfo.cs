using Xunit;

// One test at a time, all on one thread: the windows a fixture makes are used by later tests, and
// Mono's WinForms and libgdiplus are not safe to use from several threads.
[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]
