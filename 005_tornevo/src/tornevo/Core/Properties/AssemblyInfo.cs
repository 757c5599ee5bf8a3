using System.Runtime.CompilerServices;

// The desktop program (002_DaltaVio) calls the core's internal members.
[assembly: InternalsVisibleTo("DaltaVio")]
