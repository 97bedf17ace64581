// The tests drive the programs' internal classes directly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
