using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ScientificComputing.Tests")]
