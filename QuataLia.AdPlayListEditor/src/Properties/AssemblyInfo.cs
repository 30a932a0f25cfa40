using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("QuataLia.Tests")]
