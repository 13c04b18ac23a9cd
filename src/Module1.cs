/*
 * Helpers that let native CEF wrapper structures and managed objects reach each other through raw
 * pointers. One group manages 4-byte slots that hold a GCHandle: AllocHandle puts a handle with a
 * null target in the slot, SetTarget points it at a managed list, dictionary or delegate,
 * GetTarget reads that object back, and FreeHandle releases the handle and zeroes the slot. A
 * second group forwards Destroy, Assign, Hold, AddRef and Release for ref-pointers and ref-counted
 * wrappers to their base-type overloads, often by adding or subtracting a fixed offset. A third
 * group handles value wrappers whose plain C struct starts 4 bytes into the wrapper, with an extra
 * int after it: Init zeroes them, and Assign calls Set, which calls SetFields. The handler
 * callbacks do no work of their own beyond passing their ref-pointer arguments to Destroy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using CefSharp;
using CefSharp.Internals;
using std;

internal partial class Module1
{
    /// <summary>
    /// Moves the string in _Right into p. When _Right's capacity is below 8, its characters sit in
    /// a buffer inside the object and are copied. Otherwise the buffer pointer is handed to p and
    /// cleared in _Right, so only p refers to that allocation afterwards. Length and capacity are
    /// then copied, and _Right is passed to ResetString.
    /// </summary>
    internal static unsafe void AssignMoved([In] WideString* p, WideString* _Right)
    {
        // Capacity is the test that picks the path. For example, capacity 7 takes the copy path,
        // and capacity 15 takes the pointer path.
        if ((uint)(*(int*)StringCapacity((WideStringValue*)_Right)) < 8u)
        {
            // Copies length + 1 characters so that the terminator comes along too. For example, a
            // length of 3 copies 4 chars.
            CopyChars((char*)StringBuffer((WideStringValue*)p), (char*)StringBuffer((WideStringValue*)_Right), (uint)(*(int*)StringLength((WideStringValue*)_Right) + 1));
        }
        else
        {
            // Gives the source's heap pointer to p. The next line zeroes the source's pointer so
            // that the source can no longer reach the buffer p now holds.
            ConstructPointer(StringAllocator((WideStringValue*)p), AddressOf((char**)StringBuffer((WideStringValue*)p)), (char**)StringBuffer((WideStringValue*)_Right));
            *(int*)StringBuffer((WideStringValue*)_Right) = 0;
        }
        *(int*)StringLength((WideStringValue*)p) = *(int*)StringLength((WideStringValue*)_Right);
        *(int*)StringCapacity((WideStringValue*)p) = *(int*)StringCapacity((WideStringValue*)_Right);
        // Runs last because the two lines above still read _Right's length and capacity. Resetting
        // _Right first would copy the reset values into p.
        ResetString(_Right, false, 0u);
    }

    /// <summary>
    /// Returns the same pointer it was given, with nothing copied or changed. The actual transfer
    /// is done by routines such as AssignMoved that take the result.
    /// </summary>
    internal static unsafe WideString* Move([In] WideString* _Arg)
    {
        return _Arg;
    }


    internal static unsafe void Destroy([In] fr* p)
    {
        Destroy((fs*)p);
    }

    internal static unsafe void Destroy([In] CefCommandLineRefPtr* p)
    {
        Destroy((CefCommandLineRefPtrBase*)p);
    }

    /// <summary>
    /// Ignores p and hands extra_info straight to its Destroy overload. Nothing else is done with
    /// the list.
    /// </summary>
    internal static unsafe void OnRenderThreadCreated([In] CefRenderProcessHandler* p, [In] CefListValueRefPtr* extra_info)
    {
        Destroy(extra_info);
    }

    /// <summary>
    /// Empty body. No setup runs when this callback fires.
    /// </summary>
    internal static unsafe void OnWebKitInitialized([In] CefRenderProcessHandler* p)
    {
    }

    /// <summary>
    /// Only passes the browser ref-pointer to Destroy, so the callback keeps no reference to the
    /// browser.
    /// </summary>
    internal static unsafe void OnBrowserCreated([In] CefRenderProcessHandler* p, [In] CefBrowserRefPtr* browser)
    {
        Destroy(browser);
    }

    /// <summary>
    /// Same as OnBrowserCreated: the argument goes to Destroy and nothing else happens.
    /// </summary>
    internal static unsafe void OnBrowserDestroyed([In] CefRenderProcessHandler* p, [In] CefBrowserRefPtr* browser)
    {
        Destroy(browser);
    }


    internal static unsafe void Destroy([In] CefLoadHandlerRefPtr* p)
    {
        Destroy((CefLoadHandlerRefPtrBase*)p);
    }

    internal static unsafe void Destroy([In] eq* p)
    {
        Destroy((fh*)p);
    }

    internal static unsafe void Destroy([In] es* p)
    {
        Destroy((ff*)p);
    }

    /// <summary>
    /// process_type is never read; the command-line ref-pointer is only passed to Destroy.
    /// </summary>
    internal static unsafe void OnBeforeCommandLineProcessing([In] CefApp* p, [In] CefString* process_type, [In] CefCommandLineRefPtr* command_line)
    {
        Destroy(command_line);
    }

    /// <summary>
    /// Does no registration itself; the registrar ref-pointer only goes to Destroy.
    /// </summary>
    internal static unsafe void OnRegisterCustomSchemes([In] CefApp* p, [In] CefSchemeRegistrarRefPtr* registrar)
    {
        Destroy(registrar);
    }

    internal static unsafe void Destroy([In] CefResourceBundleHandlerRefPtr* p)
    {
        Destroy((CefResourceBundleHandlerRefPtrBase*)p);
    }

    internal static unsafe void Destroy([In] CefBrowserProcessHandlerRefPtr* p)
    {
        Destroy((CefBrowserProcessHandlerRefPtrBase*)p);
    }

    /// <summary>
    /// (nint)p - 56 + 48 comes to p - 8, so the reference count is taken to sit 8 bytes before the
    /// given address. For example, with p at address 1000, the count is at 992.
    /// </summary>
    internal static unsafe void AddRef([In] CefAppUnmanagedWrapper* p)
    {
        AddRef((CefRefCount*)((nint)p - 56 + 48));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Release([In] CefAppUnmanagedWrapper* p)
    {
        // Uses the same p - 8 offset as AddRef and passes on the bool that comes back from the
        // count's Release. That bool is marshalled as one byte.
        bool result = Release((CefRefCount*)((nint)p - 56 + 48));
        return result;
    }

    /// <summary>
    /// Empty body: there is nothing to tear down at this level.
    /// </summary>
    internal static unsafe void Destroy([In] CefApp* p)
    {
    }

    internal static unsafe void Destroy([In] CefRenderProcessHandler* p)
    {
    }

    internal static unsafe void Destroy([In] CefAppUnmanagedWrapper* p)
    {
        // Both calls work on p + 56. The members are destroyed first and the CefBase part at that
        // address second, so member cleanup runs while the base is still whole.
        DestroyMembers((CefAppUnmanagedWrapper*)((nint)p + 56));
        Destroy((CefBase*)((nint)p + 56));
    }

    internal static unsafe void Destroy([In] CefAppRefPtr* p)
    {
        Destroy((CefAppRefPtrBase*)p);
    }

    [SpecialName]
    internal static unsafe CefAppRefPtr* Assign([In] CefAppRefPtr* p, [In] CefAppRefPtr* _Right)
    {
        // Assignment is delegated to the base ref-pointer. p is returned so that calls can be
        // chained.
        Assign((CefAppRefPtrBase*)p, (CefAppRefPtrBase*)_Right);
        return p;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle([In] ib* p)
    {
        // The slot stores the handle as a 32-bit int. It is widened to IntPtr and converted back
        // to a GCHandle.
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Frees the handle, after which its target can be collected. The next line zeroes the
        // slot. A later GetTarget, SetTarget or FreeHandle on that slot would then convert
        // IntPtr.Zero, which GCHandle rejects with InvalidOperationException.
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ib* AllocHandle([In] ib* p)
    {
        // GCHandle.Alloc with no type gives a normal handle, here with a null target. The slot
        // holds it until SetTarget fills it, and it stays allocated until FreeHandle runs.
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)p = (int)intPtr;
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe List<CefCustomScheme> GetTarget([In] SchemesHandle* p)
    {
        List<CefCustomScheme> result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // A null target gives back null. A target of any other type makes the cast throw
        // InvalidCastException.
        result = (List<CefCustomScheme>)handle.Target;
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe SchemesHandle* SetTarget([In] SchemesHandle* p, [In] List<CefCustomScheme> t)
    {
        SchemesHandle* result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Swaps the target of the handle already in the slot and allocates nothing new. The slot
        // must first have been filled by AllocHandle.
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle([In] SchemesHandle* p)
    {
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Frees the scheme-list handle and zeroes the slot, like the other FreeHandle overloads.
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe SchemesHandle* AllocHandle([In] SchemesHandle* p)
    {
        // Starts the slot with an empty handle that SetTarget can later point at a scheme list.
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)p = (int)intPtr;
        return p;
    }


    [SecuritySafeCritical]
    internal static unsafe List<CefExtension> GetTarget([In] ExtensionsHandle* p)
    {
        List<CefExtension> result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Reads back the extension list that SetTarget stored. It is null if SetTarget was never
        // called after AllocHandle.
        result = (List<CefExtension>)handle.Target;
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ExtensionsHandle* SetTarget([In] ExtensionsHandle* p, [In] List<CefExtension> t)
    {
        ExtensionsHandle* result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Retargets the existing handle at the extension list without changing the slot's value.
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle([In] ExtensionsHandle* p)
    {
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Frees the extension-list handle and then zeroes the slot.
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe ExtensionsHandle* AllocHandle([In] ExtensionsHandle* p)
    {
        // Same allocate-with-null pattern, for the extension list.
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)p = (int)intPtr;
        return p;
    }

    [SecuritySafeCritical]
    internal static unsafe ConcurrentDictionary<int, CefBrowserWrapper> GetTarget([In] BrowsersHandle* p)
    {
        ConcurrentDictionary<int, CefBrowserWrapper> result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Returns the shared browser dictionary keyed by int. Every holder of this slot sees the
        // same dictionary instance.
        result = (ConcurrentDictionary<int, CefBrowserWrapper>)handle.Target;
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe BrowsersHandle* SetTarget([In] BrowsersHandle* p, [In] ConcurrentDictionary<int, CefBrowserWrapper> t)
    {
        BrowsersHandle* result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Points the browser handle at t. Any caller that reads the slot afterwards gets t.
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle([In] BrowsersHandle* p)
    {
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // After this, the slot's dictionary is no longer held through this handle.
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe BrowsersHandle* AllocHandle([In] BrowsersHandle* p)
    {
        // Allocates the empty handle for the browser dictionary slot.
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)p = (int)intPtr;
        return p;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe BrowserCallbackHandle* SetTarget([In] BrowserCallbackHandle* p, [In] Action<CefBrowserWrapper> t)
    {
        BrowserCallbackHandle* result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Stores the browser callback delegate. Because of the handle, the delegate stays
        // reachable while the slot is live.
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle([In] BrowserCallbackHandle* p)
    {
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Frees the callback handle. From then on the delegate can be collected unless something
        // else refers to it.
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe BrowserCallbackHandle* AllocHandle([In] BrowserCallbackHandle* p)
    {
        // Allocates the empty handle for the callback slot.
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)p = (int)intPtr;
        return p;
    }

    internal static unsafe CefBrowserProcessHandlerRefPtr* Hold([In] CefBrowserProcessHandlerRefPtr* r, [In] CefBrowserProcessHandler* p)
    {
        // Forwards to the base ref-pointer Hold and returns r, so that a caller can use the held
        // pointer in the same expression.
        Hold((CefBrowserProcessHandlerRefPtrBase*)r, p);
        return r;
    }

    internal static unsafe CefResourceBundleHandlerRefPtr* Hold(CefResourceBundleHandlerRefPtr* r, [In] CefResourceBundleHandler* p)
    {
        // Same forwarding as the other Hold overloads, for the resource bundle handler.
        Hold((CefResourceBundleHandlerRefPtrBase*)r, p);
        return r;
    }

    internal static unsafe CefAppRefPtr* Hold(CefAppRefPtr* r, CefApp* p)
    {
        // Same forwarding, for the app.
        Hold((CefAppRefPtrBase*)r, p);
        return r;
    }

    internal static unsafe CefLoadHandlerRefPtr* Hold(CefLoadHandlerRefPtr* r, CefLoadHandler* p)
    {
        // Same forwarding, for the load handler.
        Hold((CefLoadHandlerRefPtrBase*)r, p);
        return r;
    }

    /// <summary>
    /// Empty: main-args fields need nothing beyond the zeroing in Init.
    /// </summary>
    internal static unsafe void InitFields(_cef_main_args_t* s)
    {
    }

    /// <summary>
    /// Prepares a main-args wrapper. The 4-byte C struct at p + 4 is zeroed, then the int just
    /// after it at p + 8 is set to 0, then InitFields runs on the struct. The other Init overloads
    /// follow the same pattern with their own struct sizes.
    /// </summary>
    internal static unsafe void Init(CefMainArgsBase* p)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        // A null p becomes a null target here. A non-null p zeroes bytes 4 to 7.
        memset((void*)obj, 0, 4u);
        *(int*)((nint)p + 8) = 0;
        nint obj2;
        if (p != null)
        {
            obj2 = (nint)p + 4;
        }
        else
        {
            obj2 = 0;
        }
        InitFields((_cef_main_args_t*)obj2);
    }

    internal static unsafe void ClearFields([In] _cef_main_args_t* s)
    {
    }

    /// <summary>
    /// Goes through ClearFields, which is empty for main args, so nothing is released.
    /// </summary>
    internal static unsafe void Clear([In] _cef_main_args_t* s)
    {
        ClearFields(s);
    }

    internal static unsafe void Destroy([In] CefMainArgs* p)
    {
        Destroy((CefMainArgsBase*)p);
    }

    [SecuritySafeCritical]
    internal static unsafe JavascriptCallbackRegistry GetTarget([In] CallbackRegistryHandle* p)
    {
        JavascriptCallbackRegistry result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        result = (JavascriptCallbackRegistry)handle.Target;
        return result;
    }

    [SecuritySafeCritical]
    internal static unsafe Func<object[], BrowserProcessResponse> GetTarget([In] ik* p)
    {
        Func<object[], BrowserProcessResponse> result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        result = (Func<object[], BrowserProcessResponse>)handle.Target;
        return result;
    }

    internal static unsafe void AddRef([In] JavascriptPropertyHandler* p)
    {
        // -24 + 16 again comes to p - 8, so this wrapper, like the app wrapper, keeps its count 8
        // bytes before the given address.
        AddRef((CefRefCount*)((nint)p - 24 + 16));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Release(JavascriptPropertyHandler* p)
    {
        // Uses the same p - 8 offset as AddRef just above.
        bool result = Release((CefRefCount*)((nint)p - 24 + 16));
        return result;
    }

    internal static unsafe void Destroy([In] CefV8Accessor* p)
    {
    }

    internal static unsafe void Destroy([In] JavascriptPropertyHandler* p)
    {
        // Members at p + 24 are destroyed before the CefBase at that same offset, in the same
        // order as the app wrapper.
        DestroyMembers((JavascriptPropertyHandler*)((nint)p + 24));
        Destroy((CefBase*)((nint)p + 24));
    }

    [SecuritySafeCritical]
    internal static unsafe Func<string, object, BrowserProcessResponse> GetTarget([In] PropertySetterHandle* p)
    {
        Func<string, object, BrowserProcessResponse> result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Returns the property setter delegate, which takes a name and a value.
        result = (Func<string, object, BrowserProcessResponse>)handle.Target;
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe PropertySetterHandle* SetTarget([In] PropertySetterHandle* p, [In] Func<string, object, BrowserProcessResponse> t)
    {
        PropertySetterHandle* result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Installs the setter delegate on the existing handle.
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle([In] PropertySetterHandle* p)
    {
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Frees the setter handle and zeroes the slot.
        handle.Free();
        *(int*)p = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe PropertySetterHandle* AllocHandle([In] PropertySetterHandle* p)
    {
        // Allocates an empty handle for the setter slot.
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)p = (int)intPtr;
        return p;
    }


    [SecuritySafeCritical]
    internal static unsafe Func<string, BrowserProcessResponse> GetTarget([In] PropertyGetterHandle* p)
    {
        Func<string, BrowserProcessResponse> result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Returns the getter delegate, which takes only the property name.
        result = (Func<string, BrowserProcessResponse>)handle.Target;
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe PropertyGetterHandle* SetTarget([In] PropertyGetterHandle* p, [In] Func<string, BrowserProcessResponse> t)
    {
        PropertyGetterHandle* result = null;
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Installs the getter delegate on the existing handle.
        handle.Target = t;
        result = p;
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle([In] PropertyGetterHandle* p)
    {
        IntPtr intPtr = new IntPtr(*(int*)p);
        GCHandle handle = (GCHandle)intPtr;
        // Frees the getter handle and zeroes the slot.
        handle.Free();
        *(int*)p = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe PropertyGetterHandle* AllocHandle([In] PropertyGetterHandle* p)
    {
        // Allocates an empty handle for the getter slot.
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)p = (int)intPtr;
        return p;
    }

    internal static unsafe void Destroy(exception_ptr* p)
    {
        // Hands the exception_ptr to the runtime's destroy routine.
        __ExceptionPtrDestroy(p);
    }

    [SpecialName]
    internal static unsafe exception_ptr* Assign(exception_ptr* p, exception_ptr* _Rhs)
    {
        // Copies _Rhs into p with the runtime copy routine and returns p for chaining.
        __ExceptionPtrCopy(p, _Rhs);
        return p;
    }

    [SpecialName]
    internal static unsafe _Container_base12* Assign(_Container_base12* p, _Container_base12* _Right)
    {
        *(int*)p = 0;
        return p;
    }

    [SpecialName]
    internal static unsafe ll* Assign(ll* p, ll* _Right)
    {
        // Returns p with no bytes copied from _Right.
        return p;
    }

    internal static unsafe void InitFields(_cef_point_t* s)
    {
    }

    internal static unsafe void ClearFields([In] _cef_point_t* s)
    {
    }

    internal static unsafe void Destroy(CefPoint* p)
    {
        Destroy((CefPointBase*)p);
    }

    internal static unsafe void InitFields([In] _cef_rect_t* s)
    {
    }

    internal static unsafe void ClearFields(_cef_rect_t* s)
    {
    }

    internal static unsafe void Destroy(CefRect* p)
    {
        Destroy((CefRectBase*)p);
    }

    internal static unsafe void InitFields([In] _cef_size_t* s)
    {
    }

    internal static unsafe void ClearFields([In] _cef_size_t* s)
    {
    }

    internal static unsafe void Destroy(CefSize* p)
    {
        Destroy((CefSizeBase*)p);
    }

    internal static unsafe void InitFields([In] _cef_draggable_region_t* s)
    {
    }

    internal static unsafe void ClearFields(_cef_draggable_region_t* s)
    {
    }

    internal static unsafe void Destroy(CefDraggableRegion* p)
    {
        Destroy((CefDraggableRegionBase*)p);
    }

    internal static unsafe void InitFields([In] _cef_screen_info_t* s)
    {
    }

    internal static unsafe void ClearFields([In] _cef_screen_info_t* s)
    {
    }

    internal static unsafe void Destroy(CefScreenInfo* p)
    {
        Destroy((CefScreenInfoBase*)p);
    }

    internal static unsafe void InitFields([In] _cef_page_range_t* s)
    {
    }

    internal static unsafe void ClearFields(_cef_page_range_t* s)
    {
    }

    internal static unsafe void Destroy([In] CefPageRange* p)
    {
        Destroy((CefPageRangeBase*)p);
    }

    /// <summary>
    /// Only the first 4-byte field is copied. The copy flag has no effect here.
    /// </summary>
    internal static unsafe void SetFields([In] _cef_main_args_t* src, [In] _cef_main_args_t* target, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        *(int*)target = *(int*)src;
    }

    internal static unsafe void InitFields(_cef_window_info_t* s)
    {
    }

    internal static unsafe void ClearFields([In] _cef_window_info_t* s)
    {
        // The UTF-16 string at offset 4 is the only field of window info that ClearFields
        // releases.
        cef_string_utf16_clear((_cef_string_utf16_t*)((nint)s + 4));
    }

    /// <summary>
    /// Copies window info field by field. The int at offset 0 is copied directly. The 12-byte
    /// UTF-16 string at offsets 4 to 15 goes through cef_string_utf16_set, using the pointer at
    /// offset 4 and the length at offset 8. The ints at indexes 4 to 13, which are bytes 16 to 55,
    /// are then copied one at a time, up to the 56-byte size that Init zeroes.
    /// </summary>
    internal static unsafe void SetFields([In] _cef_window_info_t* src, [In] _cef_window_info_t* target, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        *(int*)target = *(int*)src;
        // The copy flag is turned into 1 or 0 for cef_string_utf16_set's copy argument. This
        // decides whether target gets its own copy of the characters or refers to src's.
        cef_string_utf16_set((char*)*(int*)((nint)src + 4), (uint)(*(int*)((nint)src + 8)), (_cef_string_utf16_t*)((nint)target + 4), copy ? 1 : 0);
        *((int*)target + 4) = *((int*)src + 4);
        *((int*)target + 5) = *((int*)src + 5);
        *((int*)target + 6) = *((int*)src + 6);
        *((int*)target + 7) = *((int*)src + 7);
        *((int*)target + 8) = *((int*)src + 8);
        *((int*)target + 9) = *((int*)src + 9);
        *((int*)target + 10) = *((int*)src + 10);
        *((int*)target + 11) = *((int*)src + 11);
        *((int*)target + 12) = *((int*)src + 12);
        *((int*)target + 13) = *((int*)src + 13);
    }

    internal static unsafe void Destroy([In] CefWindowInfo* p)
    {
        Destroy((CefWindowInfoBase*)p);
    }

    [SpecialName]
    internal static unsafe lv* Assign(lv* p, lv* _Right)
    {
        // Returns p and leaves it unchanged.
        return p;
    }

    internal static unsafe void Destroy(mx* p)
    {
        // Each of these Destroy overloads passes on to the next type, and the chain ends in
        // LeaveContainer on the iterator base.
        Destroy((mz*)p);
    }

    internal static unsafe void Destroy(my* p)
    {
        Destroy((na*)p);
    }

    internal static unsafe void Destroy(mz* p)
    {
        Destroy((nb*)p);
    }

    [SpecialName]
    internal static unsafe mx* Assign(mx* p, mx* _Right)
    {
        // Assignment is forwarded down the same chain and ends in the iterator-base Assign.
        Assign((mz*)p, (mz*)_Right);
        return p;
    }

    internal static unsafe void Destroy(na* p)
    {
        Destroy((nc*)p);
    }


    [SpecialName]
    internal static unsafe my* Assign(my* p, my* _Right)
    {
        Assign((na*)p, (na*)_Right);
        return p;
    }

    internal static unsafe void Destroy(nb* p)
    {
        // Detaches the iterator from the container it is registered with.
        LeaveContainer((_Iterator_base12*)p);
    }

    internal static unsafe void Destroy(nc* p)
    {
        LeaveContainer((_Iterator_base12*)p);
    }

    [SpecialName]
    internal static unsafe nb* Assign(nb* p, nb* _Right)
    {
        // Delegates to the iterator-base Assign and returns p.
        Assign((_Iterator_base12*)p, (_Iterator_base12*)_Right);
        return p;
    }

    [SpecialName]
    internal static unsafe nc* Assign(nc* p, nc* _Right)
    {
        Assign((_Iterator_base12*)p, (_Iterator_base12*)_Right);
        return p;
    }

    internal static unsafe void Clear(_cef_window_info_t* s)
    {
        // Releases the window-info string through ClearFields.
        ClearFields(s);
    }

    /// <summary>
    /// Zeroes the 56-byte window info at p + 4, then the int at p + 60 directly after it.
    /// </summary>
    internal static unsafe void Init(CefWindowInfoBase* p)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        memset((void*)obj, 0, 56u);
        *(int*)((nint)p + 60) = 0;
        nint obj2;
        if (p != null)
        {
            obj2 = (nint)p + 4;
        }
        else
        {
            obj2 = 0;
        }
        InitFields((_cef_window_info_t*)obj2);
    }

    internal static unsafe CefWindowInfoBase* Assign(CefWindowInfoBase* p, [In] _cef_window_info_t* s)
    {
        // Calls Set with copy true, so the window name is copied rather than shared with s.
        Set(p, s, true);
        CefWindowInfoBase* result = p;
        return result;
    }

    /// <summary>
    /// Gets the C struct inside s at s + 4 and assigns from it. A null s is passed on as a null
    /// struct pointer.
    /// </summary>
    internal static unsafe CefWindowInfoBase* Assign(CefWindowInfoBase* p, CefWindowInfoBase* s)
    {
        nint obj;
        if (s != null)
        {
            obj = (nint)s + 4;
        }
        else
        {
            obj = 0;
        }
        CefWindowInfoBase* result = Assign(p, (_cef_window_info_t*)obj);
        return result;
    }

    internal static unsafe CefMainArgsBase* Assign(CefMainArgsBase* p, _cef_main_args_t* s)
    {
        // Copies main args from the raw struct, with copy true.
        Set(p, s, true);
        CefMainArgsBase* result = p;
        return result;
    }

    internal static unsafe CefMainArgsBase* Assign(CefMainArgsBase* p, CefMainArgsBase* s)
    {
        // Same offset of 4 as the other wrapper-to-wrapper Assign overloads.
        nint obj;
        if (s != null)
        {
            obj = (nint)s + 4;
        }
        else
        {
            obj = 0;
        }
        CefMainArgsBase* result = Assign(p, (_cef_main_args_t*)obj);
        return result;
    }

    internal static unsafe void Clear(_cef_page_range_t* s)
    {
        ClearFields(s);
    }

    /// <summary>
    /// For a page range, the 8-byte struct spans p + 4 to p + 11 and the trailing int is at p + 12.
    /// </summary>
    internal static unsafe void Init(CefPageRangeBase* p)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        memset((void*)obj, 0, 8u);
        *(int*)((nint)p + 12) = 0;
        nint obj2;
        if (p != null)
        {
            obj2 = (nint)p + 4;
        }
        else
        {
            obj2 = 0;
        }
        InitFields((_cef_page_range_t*)obj2);
    }

    internal static unsafe CefPageRangeBase* Assign(CefPageRangeBase* p, _cef_page_range_t* s)
    {
        // Delegates to Set with copy true.
        Set(p, s, true);
        CefPageRangeBase* result = p;
        return result;
    }

    internal static unsafe CefPageRangeBase* Assign(CefPageRangeBase* p, CefPageRangeBase* s)
    {
        // Takes the struct out of s and forwards to the struct overload.
        nint obj;
        if (s != null)
        {
            obj = (nint)s + 4;
        }
        else
        {
            obj = 0;
        }
        CefPageRangeBase* result = Assign(p, (_cef_page_range_t*)obj);
        return result;
    }

    internal static unsafe void Clear(_cef_screen_info_t* s)
    {
        ClearFields(s);
    }

    /// <summary>
    /// The screen info struct is 48 bytes at p + 4, so the trailing int is at 4 + 48 = 52.
    /// </summary>
    internal static unsafe void Init(CefScreenInfoBase* p)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        memset((void*)obj, 0, 48u);
        *(int*)((nint)p + 52) = 0;
        nint obj2;
        if (p != null)
        {
            obj2 = (nint)p + 4;
        }
        else
        {
            obj2 = 0;
        }
        InitFields((_cef_screen_info_t*)obj2);
    }

    internal static unsafe CefScreenInfoBase* Assign(CefScreenInfoBase* p, _cef_screen_info_t* s)
    {
        // Delegates to Set with copy true.
        Set(p, s, true);
        CefScreenInfoBase* result = p;
        return result;
    }

    internal static unsafe CefScreenInfoBase* Assign(CefScreenInfoBase* p, CefScreenInfoBase* s)
    {
        nint obj;
        if (s != null)
        {
            obj = (nint)s + 4;
        }
        else
        {
            obj = 0;
        }
        CefScreenInfoBase* result = Assign(p, (_cef_screen_info_t*)obj);
        return result;
    }

    internal static unsafe void Clear(_cef_draggable_region_t* s)
    {
        ClearFields(s);
    }

    /// <summary>
    /// The draggable region struct is 20 bytes, so its trailing int is at p + 24.
    /// </summary>
    internal static unsafe void Init(CefDraggableRegionBase* p)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        memset((void*)obj, 0, 20u);
        *(int*)((nint)p + 24) = 0;
        nint obj2;
        if (p != null)
        {
            obj2 = (nint)p + 4;
        }
        else
        {
            obj2 = 0;
        }
        InitFields((_cef_draggable_region_t*)obj2);
    }

    internal static unsafe CefDraggableRegionBase* Assign(CefDraggableRegionBase* p, _cef_draggable_region_t* s)
    {
        // Delegates to Set with copy true.
        Set(p, s, true);
        CefDraggableRegionBase* result = p;
        return result;
    }

    internal static unsafe CefDraggableRegionBase* Assign(CefDraggableRegionBase* p, CefDraggableRegionBase* s)
    {
        nint obj;
        if (s != null)
        {
            obj = (nint)s + 4;
        }
        else
        {
            obj = 0;
        }
        CefDraggableRegionBase* result = Assign(p, (_cef_draggable_region_t*)obj);
        return result;
    }

    internal static unsafe void Clear(_cef_size_t* s)
    {
        ClearFields(s);
    }

    /// <summary>
    /// The size struct is 8 bytes, so its trailing int is at p + 12.
    /// </summary>
    internal static unsafe void Init(CefSizeBase* p)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        memset((void*)obj, 0, 8u);
        *(int*)((nint)p + 12) = 0;
        nint obj2;
        if (p != null)
        {
            obj2 = (nint)p + 4;
        }
        else
        {
            obj2 = 0;
        }
        InitFields((_cef_size_t*)obj2);
    }

    internal static unsafe CefSizeBase* Assign(CefSizeBase* p, _cef_size_t* s)
    {
        // Delegates to Set with copy true.
        Set(p, s, true);
        CefSizeBase* result = p;
        return result;
    }

    internal static unsafe CefSizeBase* Assign(CefSizeBase* p, CefSizeBase* s)
    {
        nint obj;
        if (s != null)
        {
            obj = (nint)s + 4;
        }
        else
        {
            obj = 0;
        }
        CefSizeBase* result = Assign(p, (_cef_size_t*)obj);
        return result;
    }

    internal static unsafe void Clear(_cef_rect_t* s)
    {
        ClearFields(s);
    }

    /// <summary>
    /// The rect struct is 16 bytes at p + 4, so its trailing int is at p + 20.
    /// </summary>
    internal static unsafe void Init(CefRectBase* p)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        memset((void*)obj, 0, 16u);
        *(int*)((nint)p + 20) = 0;
        nint obj2;
        if (p != null)
        {
            obj2 = (nint)p + 4;
        }
        else
        {
            obj2 = 0;
        }
        InitFields((_cef_rect_t*)obj2);
    }

    internal static unsafe CefRectBase* Assign(CefRectBase* p, _cef_rect_t* s)
    {
        // Delegates to Set with copy true.
        Set(p, s, true);
        CefRectBase* result = p;
        return result;
    }

    internal static unsafe CefRectBase* Assign(CefRectBase* p, CefRectBase* s)
    {
        nint obj;
        if (s != null)
        {
            obj = (nint)s + 4;
        }
        else
        {
            obj = 0;
        }
        CefRectBase* result = Assign(p, (_cef_rect_t*)obj);
        return result;
    }

    internal static unsafe void Clear(_cef_point_t* s)
    {
        ClearFields(s);
    }

    /// <summary>
    /// Same layout as size: 8 bytes zeroed and the trailing int at p + 12.
    /// </summary>
    internal static unsafe void Init(CefPointBase* p)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        memset((void*)obj, 0, 8u);
        *(int*)((nint)p + 12) = 0;
        nint obj2;
        if (p != null)
        {
            obj2 = (nint)p + 4;
        }
        else
        {
            obj2 = 0;
        }
        InitFields((_cef_point_t*)obj2);
    }

    internal static unsafe CefPointBase* Assign(CefPointBase* p, _cef_point_t* s)
    {
        // Delegates to Set with copy true.
        Set(p, s, true);
        CefPointBase* result = p;
        return result;
    }

    internal static unsafe CefPointBase* Assign(CefPointBase* p, CefPointBase* s)
    {
        nint obj;
        if (s != null)
        {
            obj = (nint)s + 4;
        }
        else
        {
            obj = 0;
        }
        CefPointBase* result = Assign(p, (_cef_point_t*)obj);
        return result;
    }

    /// <summary>
    /// Finds the C struct inside the wrapper at p + 4 and calls SetFields with the source first and
    /// the target second. Swapping those two would overwrite the source instead.
    /// </summary>
    internal static unsafe void Set(CefWindowInfoBase* p, [In] _cef_window_info_t* source, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        // The copy flag goes to SetFields unchanged. For window info, that decides whether the
        // string is copied.
        SetFields(source, (_cef_window_info_t*)obj, copy);
    }

    internal static unsafe void Set([In] CefMainArgsBase* p, [In] _cef_main_args_t* source, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        // Source comes first again. For main args, the copy flag makes no difference.
        SetFields(source, (_cef_main_args_t*)obj, copy);
    }

    internal static unsafe void Set(CefPageRangeBase* p, _cef_page_range_t* source, [MarshalAs(UnmanagedType.U1)] bool copy)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        // Same pattern as the other Set overloads: find the struct at p + 4, then call SetFields.
        SetFields(source, (_cef_page_range_t*)obj, copy);
    }

    internal static unsafe void Set(CefScreenInfoBase* p, _cef_screen_info_t* source, [MarshalAs(UnmanagedType.U1)] bool copy)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        SetFields(source, (_cef_screen_info_t*)obj, copy);
    }

    internal static unsafe void Set(CefDraggableRegionBase* p, _cef_draggable_region_t* source, [MarshalAs(UnmanagedType.U1)] bool copy)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        SetFields(source, (_cef_draggable_region_t*)obj, copy);
    }

    internal static unsafe void Set(CefSizeBase* p, [In] _cef_size_t* source, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        SetFields(source, (_cef_size_t*)obj, copy);
    }

    internal static unsafe void Set(CefRectBase* p, [In] _cef_rect_t* source, [MarshalAs(UnmanagedType.U1)] bool copy)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        SetFields(source, (_cef_rect_t*)obj, copy);
    }

    internal static unsafe void Set(CefPointBase* p, [In] _cef_point_t* source, [In][MarshalAs(UnmanagedType.U1)] bool copy)
    {
        nint obj;
        if (p != null)
        {
            obj = (nint)p + 4;
        }
        else
        {
            obj = 0;
        }
        SetFields(source, (_cef_point_t*)obj, copy);
    }

    [SpecialName]
    internal static unsafe dy* Assign(dy* p, dy* _Right)
    {
        // Returns p with nothing assigned.
        return p;
    }

    internal static unsafe CefV8Value* Get(CefV8ValueRefPtr* p)
    {
        // Reads the raw pointer stored in the first 4 bytes of the ref-pointer. No reference is
        // added, so the caller must not outlive the ref-pointer's hold on the value.
        CefV8Value* result = (CefV8Value*)(*(int*)p);
        return result;
    }

    internal static unsafe cu* bwe(cu* p, [In] cu* _Right)
    {
        // Passes _Right to Destroy and returns p. Nothing from _Right is copied into p.
        Destroy(_Right);
        cu* result = p;
        return result;
    }
}
