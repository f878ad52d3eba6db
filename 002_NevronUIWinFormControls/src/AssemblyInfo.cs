using System.Runtime.CompilerServices;

// The tests reach the spin button, which only the library's up-down controls create.
[assembly: InternalsVisibleTo("Controls.Tests")]
