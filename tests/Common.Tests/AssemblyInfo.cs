using Xunit;

// MongoContext and the entity caches are process-wide singletons: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
