// Stand-in for the native rule engine: the C++ runtime operations the wrapper's <Module> helpers
// reach (operator new/delete, in-place construction, assignment). Objects live in unmanaged memory.
using System;
using System.Runtime.InteropServices;

namespace TORNENO.RuleEngine
{
    public static unsafe class NativeRuntime
    {
        /// <summary>operator new: a block of the given size, zero-filled.</summary>
        public static void* New(ulong size)
        {
            byte* p = (byte*)Marshal.AllocHGlobal((IntPtr)(long)size);
            for (ulong i = 0; i < size; i++)
                p[i] = 0;
            return p;
        }

        /// <summary>operator delete; a null pointer is ignored.</summary>
        public static void Delete(void* p)
        {
            if (p != null)
                Marshal.FreeHGlobal((IntPtr)p);
        }

        /// <summary>Default construction in place.</summary>
        public static T* Construct<T>(T* p) where T : unmanaged
        {
            *p = default(T);
            return p;
        }

        /// <summary>Copy assignment; a null side leaves the target as it is.</summary>
        public static T* Assign<T>(T* target, T* source) where T : unmanaged
        {
            if (target != null && source != null)
                *target = *source;
            return target;
        }
    }
}
