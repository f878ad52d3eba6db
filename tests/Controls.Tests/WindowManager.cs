using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Controls.Tests
{
    /// <summary>
    /// A window manager (openbox) on the test's X display while a test class runs, as a desktop user
    /// has one: it activates the forms it maps, so keyboard paths that ask for the active form work.
    /// Bare Xvfb activates no form. A test class takes it with IClassFixture&lt;WindowManager&gt;.
    /// </summary>
    public sealed class WindowManager : IDisposable
    {
        private readonly Process process;

        public WindowManager()
        {
            string ready = Path.Combine(Path.GetTempPath(), "openbox-ready-" + Guid.NewGuid().ToString("N"));
            process = Process.Start(new ProcessStartInfo("openbox", "--sm-disable --startup \"touch " + ready + "\"") { UseShellExecute = false });
            for (int i = 0; i < 500 && !File.Exists(ready); i++)
                Thread.Sleep(20);
            File.Delete(ready);
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit(5000);
            process.Dispose();
        }
    }
}
