using System;
using System.Linq;
using System.Reflection;

namespace A
{
    internal class FER// This class loads the packed resource assembly and resolves resources from it.
    {
        private static readonly Assembly resourceAssembly;//This is the assembly resources are resolved to.
        internal static void Z() { } //This empty static method is for constructor to be called by .net.
        /// <summary>
        /// The handlers are registered before Assembly.Load, so the load below can already be
        /// served by Resolve0. Swapping the order would make that load fail.
        /// </summary>
        static FER()
        {
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(Resolve); //Register a member function to resolve, all the resource lookups will go here.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(Resolve0); //Register a member function to resolve the packed resource assembly.
            Assembly asm = Assembly.GetExecutingAssembly();
            // The key is the simple name plus '&', e.g. "Tax, Version=1.0" gives "Tax&".
            string resourceName = Key(asm);
            resourceAssembly = Assembly.Load(resourceName); //Load it to your program.
        }
        private static Assembly Resolve0(Object sender, ResolveEventArgs ev)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string resourceName = Key(asm);
            // StartsWith lets a full display name with version and culture still match the key.
            if (ev.Name.StartsWith(resourceName))
            {
                var stream = asm.GetManifestResourceStream(resourceName);
                byte[] buffer = RER.M(97L, stream);
                return Assembly.Load(buffer);
            }
            return null; //Bypass
        }
        private static string Key(Assembly asm)
        {
            string name = asm.FullName; var index = name.IndexOf(',');
            if (index >= 0) name = name.Substring(0, index);
            return name + '&';
        }
        static Assembly Resolve(object sender, ResolveEventArgs e)
        {
            // Null is returned when no resource name matches, and also before the packed assembly
            // has loaded.
            if (resourceAssembly != null)
            {
                foreach (var name in resourceAssembly.GetManifestResourceNames()) //Search all in one dll, do not need separate dlls.
                    if (name == e.Name) return resourceAssembly;
                return null;
            }
            return resourceAssembly;
        }
    }
}
