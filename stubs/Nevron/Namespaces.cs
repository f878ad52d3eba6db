// Stand-in for the outside Nevron libraries that the controls library names (Nevron.Utility,
// Nevron.UI, Nevron.GraphicsCore, Nevron.UI.WinForm.Docking, Nevron.UI.WinForm.Shell): they are not in this repository.
// This file only opens their namespaces; the types the library calls are in the other files of
// this folder.
namespace Nevron.Utility { }
namespace Nevron.UI { }
namespace Nevron.GraphicsCore { }
namespace Nevron.UI.WinForm.Docking { }
namespace Nevron.UI.WinForm.Shell { }
namespace Nevron.UI.WinForm.Design { }
