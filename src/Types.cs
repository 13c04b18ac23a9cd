using System.Runtime.InteropServices;

// Opaque native types of the module: Module1 only passes their addresses and reads fields at fixed
// offsets. Sizes are given where the code states them (32-bit x86 layout).

// The module's wide string: a 16-byte union (8 inline chars or the heap pointer), the length at 16,
// the capacity at 20; WideStringValue is its value part at the same address.
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct WideString { }
internal struct WideStringValue { }

// The engine's UTF-16 string: text address, length, and a word that says whether the text is owned.
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _cef_string_utf16_t { }

// The engine's value structs.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _cef_main_args_t { }
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct _cef_window_info_t { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _cef_page_range_t { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct _cef_screen_info_t { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct _cef_draggable_region_t { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _cef_size_t { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _cef_rect_t { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _cef_point_t { }

// Their wrappers: a 4-byte table pointer, the raw struct at 4, then the flag word.
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CefMainArgsBase { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CefWindowInfoBase { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CefPageRangeBase { }
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct CefScreenInfoBase { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct CefDraggableRegionBase { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CefSizeBase { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CefRectBase { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CefPointBase { }
internal struct CefMainArgs { }
internal struct CefWindowInfo { }
internal struct CefPageRange { }
internal struct CefScreenInfo { }
internal struct CefDraggableRegion { }
internal struct CefSize { }
internal struct CefRect { }
internal struct CefPoint { }

// Engine objects and the module's native classes.
internal struct CefApp { }
internal struct CefAppUnmanagedWrapper { }
internal struct CefBase { }
internal struct CefBrowserProcessHandler { }
internal struct CefLoadHandler { }
internal struct CefRefCount { }
internal struct CefRenderProcessHandler { }
internal struct CefResourceBundleHandler { }
internal struct CefString { }
internal struct CefV8Accessor { }
internal struct CefV8Value { }
internal struct JavascriptPropertyHandler { }

// Holders of engine objects by reference: the object's address in the first 4 bytes.
internal struct CefListValueRefPtr { }
internal struct cu { }
internal struct CefCommandLineRefPtr { }
internal struct CefBrowserRefPtr { }
internal struct CefLoadHandlerRefPtr { }
internal struct eq { }
internal struct es { }
internal struct CefSchemeRegistrarRefPtr { }
internal struct CefResourceBundleHandlerRefPtr { }
internal struct CefBrowserProcessHandlerRefPtr { }
internal struct CefBrowserProcessHandlerRefPtrBase { }
internal struct CefResourceBundleHandlerRefPtrBase { }
internal struct ff { }
internal struct fh { }
internal struct CefLoadHandlerRefPtrBase { }
internal struct CefCommandLineRefPtrBase { }
internal struct fr { }
internal struct fs { }
internal struct CefV8ValueRefPtr { }
internal struct CefAppRefPtr { }
internal struct CefAppRefPtrBase { }

// Native slots that keep a GCHandle of a managed object in 4 bytes.
internal struct CallbackRegistryHandle { }
internal struct ib { }
internal struct SchemesHandle { }
internal struct ExtensionsHandle { }
internal struct BrowsersHandle { }
internal struct BrowserCallbackHandle { }
internal struct PropertySetterHandle { }
internal struct PropertyGetterHandle { }
internal struct ik { }

// Container parts and iterators.
internal struct dy { }
internal struct ll { }
internal struct lv { }
internal struct mx { }
internal struct my { }
internal struct mz { }
internal struct na { }
internal struct nb { }
internal struct nc { }

namespace std
{
    internal struct exception_ptr { }
    internal struct _Container_base12 { }
    internal struct _Iterator_base12 { }
}
