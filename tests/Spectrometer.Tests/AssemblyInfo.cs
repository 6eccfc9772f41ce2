// WinForms tests crash Mono's libgdiplus when run in parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
