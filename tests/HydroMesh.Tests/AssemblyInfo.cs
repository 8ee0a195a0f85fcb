// Several tests change the working directory, where the programs read "defaults" and write files.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
