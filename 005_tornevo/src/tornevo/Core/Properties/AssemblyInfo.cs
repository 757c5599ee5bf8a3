using System.Runtime.CompilerServices;

// The desktop program (002_DaltaVio) calls the core's internal members.
[assembly: InternalsVisibleTo("DaltaVio")]
// The tests call the members the program calls (CustomFields.Create, ...), as 002 lets them.
[assembly: InternalsVisibleTo("Tests")]
// The program's version, read by Configuration.PublishVersion (the build generates no assembly attributes:
// GenerateAssemblyInfo is off for every project): the newest of the code's upgrade steps.
[assembly: System.Reflection.AssemblyVersion("2.6.64")]
