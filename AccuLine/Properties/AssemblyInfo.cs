using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("AccuLine")]
[assembly: AssemblyProduct("AccuLine")]
[assembly: AssemblyVersion("7.1.2.3")]

// The tests reach the program's internal settings and resources.
[assembly: InternalsVisibleTo("AccuLine.Tests")]
