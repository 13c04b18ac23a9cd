// The managed classes that the module keeps in its native slots; it calls none of their members.
namespace CefSharp
{
    public class CefCustomScheme { }
    public class CefExtension { }
}

namespace CefSharp.Internals
{
    public class CefBrowserWrapper { }
    public class JavascriptCallbackRegistry { }
    public class BrowserProcessResponse { }
}
