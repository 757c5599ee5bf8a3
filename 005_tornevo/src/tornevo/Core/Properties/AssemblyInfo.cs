using System.Runtime.CompilerServices;

// The desktop program (002_DaltaVio) calls the core's internal members.
[assembly: InternalsVisibleTo("DaltaVio")]
// The tests call the members the program calls (CustomFields.Create, ...), as 002 lets them.
[assembly: InternalsVisibleTo("Tests")]
