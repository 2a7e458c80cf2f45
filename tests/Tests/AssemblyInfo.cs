using Xunit;

// The simulated device and Windows Forms are shared by the whole process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
