using Xunit;

// Mono's test host is not safe with test collections running side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
