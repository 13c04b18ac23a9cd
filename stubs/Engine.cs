// Stand-in for the browser engine, which can't be had here: its two UTF-16 string calls, and
// ref-counted engine objects for callers to hand to holders. What it hands out lies below 4 GB,
// since the module keeps such addresses in 4-byte slots.
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal static unsafe class EngineStub
{
    [DllImport("libc")]
    private static extern void* mmap(void* addr, nuint length, int prot, int flags, int fd, nint offset);

    [DllImport("libc")]
    private static extern int munmap(void* addr, nuint length);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void AddRefCall(void* o);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate int ReleaseCall(void* o);

    // An object is its function table's address (native width), then its count.
    private static readonly nuint ObjectSize = (nuint)(sizeof(nint) + 4);

    private static readonly AddRefCall addRef = AddRef;
    private static readonly ReleaseCall release = Release;
    private static readonly void** table = NewTable();

    // Each block gets pages of its own, asked for at a low address above the previous block.
    private static nint next = 0x10000000;

    internal static void* Alloc(nuint size)
    {
        void* p = mmap((void*)next, size, 3 /* read, write */, 0x22 /* private, anonymous */, -1, 0);
        next = ((nint)p + (nint)size + 4095) & ~(nint)4095;
        return p;
    }

    internal static void Free(void* p, nuint size)
    {
        munmap(p, size);
    }

    // A new engine object holding one reference, its caller's.
    internal static void* NewObject()
    {
        void* o = Alloc(ObjectSize);
        *(void***)o = table;
        *Count(o) = 1;
        return o;
    }

    internal static int* Count(void* o)
    {
        return (int*)((nint)o + sizeof(nint));
    }

    private static void** NewTable()
    {
        void** t = (void**)Marshal.AllocHGlobal(2 * sizeof(nint));
        t[0] = (void*)Marshal.GetFunctionPointerForDelegate(addRef);
        t[1] = (void*)Marshal.GetFunctionPointerForDelegate(release);
        return t;
    }

    private static void AddRef(void* o)
    {
        Interlocked.Increment(ref *Count(o));
    }

    // Non-zero when the last reference went and the object was freed.
    private static int Release(void* o)
    {
        if (Interlocked.Decrement(ref *Count(o)) != 0)
        {
            return 0;
        }
        Free(o, ObjectSize);
        return 1;
    }
}

internal partial class Module1
{
    // The string is 12 bytes: text address, length, and a word that is 1 when the text is owned.
    // Copy 1 duplicates the text into memory of the string's own; copy 0 points at the caller's.
    internal static unsafe void cef_string_utf16_set(char* src, uint length, _cef_string_utf16_t* output, int copy)
    {
        cef_string_utf16_clear(output);
        if (copy != 0)
        {
            char* text = (char*)EngineStub.Alloc((length + 1) * 2);
            Buffer.MemoryCopy(src, text, length * 2L, length * 2L);
            text[length] = '\0';
            src = text;
        }
        *(int*)output = (int)src;
        *(int*)((nint)output + 4) = (int)length;
        *(int*)((nint)output + 8) = copy != 0 ? 1 : 0;
    }

    internal static unsafe void cef_string_utf16_clear(_cef_string_utf16_t* str)
    {
        if (*(int*)((nint)str + 8) != 0)
        {
            EngineStub.Free((void*)*(int*)str, (uint)(*(int*)((nint)str + 4) + 1) * 2);
        }
        memset(str, 0, 12u);
    }
}
