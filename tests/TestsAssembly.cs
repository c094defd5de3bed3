// The screens share one WinForms/GDI+ state under Mono: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
