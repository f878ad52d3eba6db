// A stand-in for the XSD schema resources ("System.Data.Resources.*") that the in-box
// System.Data.Entity carries and Mono's build of it lacks: it answers the runtime's
// ResourceResolve for them from EntityFramework 6.4.4's assembly, which holds the same
// resources under the same names and is shipped next to the program (not compiled against).
namespace FENTARO.Web {
    using System;
    using System.Reflection;

    internal static class EntitySchemaResources {
        private static bool registered;

        public static void Register() {
            if (registered) {
                return;
            }
            registered = true;
            AppDomain.CurrentDomain.ResourceResolve += delegate(object sender, ResolveEventArgs args) {
                if (!args.Name.StartsWith("System.Data.Resources.", StringComparison.Ordinal)) {
                    return null;
                }
                return Assembly.Load("EntityFramework, Version=6.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            };
        }
    }
}
