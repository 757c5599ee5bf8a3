using System.Runtime.CompilerServices;

// The tests call the command-line handler, which is internal.
[assembly: InternalsVisibleTo("Tests")]
