using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using std;

// The native helpers that src/Module1.cs calls, in its 32-bit x86 layout.
internal partial class Module1
{
    [DllImport("libc")]
    internal static extern unsafe void* memset(void* dest, int c, nuint count);

    // The wide string and its value part, at one address: union at 0, length at 16, capacity at 20.

    internal static unsafe void* StringBuffer(WideStringValue* p)
    {
        return p;
    }

    internal static unsafe void* StringLength(WideStringValue* p)
    {
        return (void*)((nint)p + 16);
    }

    internal static unsafe void* StringCapacity(WideStringValue* p)
    {
        return (void*)((nint)p + 20);
    }

    internal static unsafe void CopyChars(char* dst, char* src, uint count)
    {
        Buffer.MemoryCopy(src, dst, count * 2L, count * 2L);
    }

    // The allocator is empty, so the string's own address stands for it.
    internal static unsafe void* StringAllocator(WideStringValue* p)
    {
        return p;
    }

    internal static unsafe char** AddressOf(char** p)
    {
        return p;
    }

    internal static unsafe void ConstructPointer(void* al, char** slot, char** from)
    {
        *slot = *from;
    }

    internal static unsafe void ResetString(WideString* p, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
    {
        // Back to the inline state; the only caller has already handed the text on, so nothing
        // is freed here.
        *(int*)StringCapacity((WideStringValue*)p) = 7;
        *(int*)StringLength((WideStringValue*)p) = (int)_Newsize;
        ((char*)StringBuffer((WideStringValue*)p))[_Newsize] = '\0';
    }

    // Reference counts and teardown of the app wrapper and the property handler.

    internal static unsafe void AddRef(CefRefCount* p)
    {
        Interlocked.Increment(ref *(int*)p);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Release(CefRefCount* p)
    {
        return Interlocked.Decrement(ref *(int*)p) == 0;
    }

    internal static unsafe void DestroyMembers(CefAppUnmanagedWrapper* p)
    {
        // Slots: browser callback at 4, browser map at 8, schemes at 12, extensions at 16; members
        // are freed last first.
        FreeHandle((ExtensionsHandle*)((nint)p + 16));
        FreeHandle((SchemesHandle*)((nint)p + 12));
        FreeHandle((BrowsersHandle*)((nint)p + 8));
        FreeHandle((BrowserCallbackHandle*)((nint)p + 4));
    }

    internal static unsafe void DestroyMembers(JavascriptPropertyHandler* p)
    {
        // Getter slot at 4, setter slot at 8, freed last first.
        FreeHandle((PropertySetterHandle*)((nint)p + 8));
        FreeHandle((PropertyGetterHandle*)((nint)p + 4));
    }

    internal static unsafe void Destroy(CefBase* p)
    {
    }

    // Engine objects: the first word is the address of the function table, whose slot 0 is
    // AddRef and slot 1 Release. A null object is skipped.

    internal static unsafe void AddRefObject(void* o)
    {
        if (o != null)
        {
            ((delegate* unmanaged[Cdecl]<void*, void>)(*(void***)o)[0])(o);
        }
    }

    internal static unsafe void ReleaseObject(void* o)
    {
        if (o != null)
        {
            ((delegate* unmanaged[Cdecl]<void*, int>)(*(void***)o)[1])(o);
        }
    }

    // Holders keep the object's address in their first 4 bytes.

    internal static unsafe CefAppRefPtrBase* Hold(CefAppRefPtrBase* p, CefApp* o)
    {
        *(int*)p = (int)o;
        AddRefObject(o);
        return p;
    }

    internal static unsafe CefBrowserProcessHandlerRefPtrBase* Hold(CefBrowserProcessHandlerRefPtrBase* p, CefBrowserProcessHandler* o)
    {
        *(int*)p = (int)o;
        AddRefObject(o);
        return p;
    }

    internal static unsafe CefResourceBundleHandlerRefPtrBase* Hold(CefResourceBundleHandlerRefPtrBase* p, CefResourceBundleHandler* o)
    {
        *(int*)p = (int)o;
        AddRefObject(o);
        return p;
    }

    internal static unsafe CefLoadHandlerRefPtrBase* Hold(CefLoadHandlerRefPtrBase* p, CefLoadHandler* o)
    {
        *(int*)p = (int)o;
        AddRefObject(o);
        return p;
    }

    [SpecialName]
    internal static unsafe CefAppRefPtrBase* Assign(CefAppRefPtrBase* p, CefAppRefPtrBase* _Right)
    {
        // The new object gains its reference before the old one loses its own, so assigning a
        // holder to itself keeps the object alive.
        void* old = (void*)*(int*)p;
        AddRefObject((void*)*(int*)_Right);
        *(int*)p = *(int*)_Right;
        ReleaseObject(old);
        return p;
    }

    internal static unsafe void Destroy(CefAppRefPtrBase* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    internal static unsafe void Destroy(CefBrowserProcessHandlerRefPtrBase* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    internal static unsafe void Destroy(CefResourceBundleHandlerRefPtrBase* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    internal static unsafe void Destroy(CefLoadHandlerRefPtrBase* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    internal static unsafe void Destroy(fs* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    internal static unsafe void Destroy(fh* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    internal static unsafe void Destroy(ff* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    internal static unsafe void Destroy(cu* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    internal static unsafe void Destroy(CefListValueRefPtr* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    internal static unsafe void Destroy(CefBrowserRefPtr* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    internal static unsafe void Destroy(CefSchemeRegistrarRefPtr* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    internal static unsafe void Destroy(CefCommandLineRefPtrBase* p)
    {
        ReleaseObject((void*)*(int*)p);
    }

    // Copies of the engine's plain value structs; they own nothing, so copy makes no difference.

    internal static unsafe void SetFields([In] _cef_point_t* src, [In] _cef_point_t* target, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        *target = *src;
    }

    internal static unsafe void SetFields([In] _cef_rect_t* src, [In] _cef_rect_t* target, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        *target = *src;
    }

    internal static unsafe void SetFields([In] _cef_size_t* src, [In] _cef_size_t* target, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        *target = *src;
    }

    internal static unsafe void SetFields([In] _cef_draggable_region_t* src, [In] _cef_draggable_region_t* target, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        *target = *src;
    }

    internal static unsafe void SetFields([In] _cef_screen_info_t* src, [In] _cef_screen_info_t* target, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        *target = *src;
    }

    internal static unsafe void SetFields([In] _cef_page_range_t* src, [In] _cef_page_range_t* target, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        *target = *src;
    }

    // Wrapper destructors: the raw struct is cleared only when the flag word says the wrapper
    // keeps its own data (0); otherwise its owner does that.

    internal static unsafe void Destroy(CefMainArgsBase* p)
    {
        if (*(int*)((nint)p + 8) == 0)
        {
            Clear((_cef_main_args_t*)((nint)p + 4));
        }
    }

    internal static unsafe void Destroy(CefWindowInfoBase* p)
    {
        if (*(int*)((nint)p + 60) == 0)
        {
            Clear((_cef_window_info_t*)((nint)p + 4));
        }
    }

    internal static unsafe void Destroy(CefPageRangeBase* p)
    {
        if (*(int*)((nint)p + 12) == 0)
        {
            Clear((_cef_page_range_t*)((nint)p + 4));
        }
    }

    internal static unsafe void Destroy(CefScreenInfoBase* p)
    {
        if (*(int*)((nint)p + 52) == 0)
        {
            Clear((_cef_screen_info_t*)((nint)p + 4));
        }
    }

    internal static unsafe void Destroy(CefDraggableRegionBase* p)
    {
        if (*(int*)((nint)p + 24) == 0)
        {
            Clear((_cef_draggable_region_t*)((nint)p + 4));
        }
    }

    internal static unsafe void Destroy(CefSizeBase* p)
    {
        if (*(int*)((nint)p + 12) == 0)
        {
            Clear((_cef_size_t*)((nint)p + 4));
        }
    }

    internal static unsafe void Destroy(CefRectBase* p)
    {
        if (*(int*)((nint)p + 20) == 0)
        {
            Clear((_cef_rect_t*)((nint)p + 4));
        }
    }

    internal static unsafe void Destroy(CefPointBase* p)
    {
        if (*(int*)((nint)p + 12) == 0)
        {
            Clear((_cef_point_t*)((nint)p + 4));
        }
    }

    // Iterators keep their container link in the first word.

    [SpecialName]
    internal static unsafe _Iterator_base12* Assign(_Iterator_base12* p, _Iterator_base12* _Right)
    {
        *(int*)p = *(int*)_Right;
        return p;
    }

    internal static unsafe void LeaveContainer(_Iterator_base12* p)
    {
        *(int*)p = 0;
    }

    [SpecialName]
    internal static unsafe mz* Assign(mz* p, mz* _Right)
    {
        Assign((nb*)p, (nb*)_Right);
        return p;
    }

    [SpecialName]
    internal static unsafe na* Assign(na* p, na* _Right)
    {
        Assign((nc*)p, (nc*)_Right);
        return p;
    }
}
