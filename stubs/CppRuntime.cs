// Stand-in for the C++ runtime's exception-pointer calls, which can't be had here. An
// exception_ptr keeps, in its first 4 bytes, a GCHandle of the caught exception, or 0 when empty.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    // The copy gets a handle of its own to the same exception, so each is destroyed separately.
    internal static unsafe void __ExceptionPtrCopy(void* dst, void* src)
    {
        int handle = *(int*)src;
        *(int*)dst = handle == 0 ? 0 : (int)(IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(handle)).Target);
    }

    internal static unsafe void __ExceptionPtrDestroy(void* p)
    {
        if (*(int*)p != 0)
        {
            ((GCHandle)new IntPtr(*(int*)p)).Free();
        }
        *(int*)p = 0;
    }
}
