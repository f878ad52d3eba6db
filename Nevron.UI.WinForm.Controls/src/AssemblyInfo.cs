using System.Runtime.CompilerServices;

// The tests reach the spin button, which only the library's up-down controls create.
[assembly: InternalsVisibleTo("Controls.Tests")]
// The example draws spin buttons with the up-down renderer, as the library's up-down controls do.
[assembly: InternalsVisibleTo("ControlsExample")]
