using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Lorvolin.Dormenex.Internal
{
    /// <summary>
    /// Loads the native library Dormenex.dll for every class of this assembly that calls into it.
    /// </summary>
    internal static class Natives
    {
        private static readonly object loadLock = new object();
        private static bool loaded;

        /// <summary>
        /// Loads the native library and resolves every public entry point that this assembly
        /// imports, once per application domain. A library or entry point that cannot be found
        /// throws here, before the first native call. Private imports are not called and are left.
        /// </summary>
        internal static void LoadNativeLibraries()
        {
            lock (loadLock)
            {
                if (loaded)
                {
                    return;
                }

                const BindingFlags publicStatic = BindingFlags.Static | BindingFlags.Public;
                foreach (Type type in typeof(Natives).Assembly.GetTypes())
                {
                    foreach (MethodInfo method in type.GetMethods(publicStatic))
                    {
                        if ((method.Attributes & MethodAttributes.PinvokeImpl) != 0)
                        {
                            Marshal.Prelink(method);
                        }
                    }
                }

                loaded = true;
            }
        }
    }
}
