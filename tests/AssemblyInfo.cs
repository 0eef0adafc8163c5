// The game keeps its state in statics and one PLAYERPREFS_FILE: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
