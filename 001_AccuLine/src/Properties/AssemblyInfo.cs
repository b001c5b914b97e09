using System.Runtime.CompilerServices;

// The tests reach the program's internal settings and resources.
[assembly: InternalsVisibleTo("AccuLine.Tests")]
