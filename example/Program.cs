using System;
using System.Collections.Concurrent;
using CefSharp.Internals;

// Calls the module as the rest of the subprocess would, printing what comes back.
internal static unsafe class Program
{
    private static void Main(string[] args)
    {
        string name = args.Length > 0 ? args[0] : "main window";

        CefWindowInfoBase info, copy;
        Module1.Init(&info);
        fixed (char* text = name)
        {
            Module1.cef_string_utf16_set(text, (uint)name.Length, (_cef_string_utf16_t*)((int*)&info + 2), 1);
        }
        Module1.Init(&copy);
        Module1.Assign(&copy, &info);
        // The name sits at 4 in the window info, which sits at 4 in its wrapper: text, then length.
        int* named = (int*)&copy + 2;
        Console.WriteLine("window info copy: " + new string((char*)named[0], 0, named[1]));
        Module1.Destroy((CefWindowInfo*)&copy);
        Module1.Destroy((CefWindowInfo*)&info);

        WideString source, target;
        fixed (char* text = "moved")
        {
            Buffer.MemoryCopy(text, &source, 12, 12);
        }
        // Length at 16, capacity at 20: below 8, so the text is inline.
        ((int*)&source)[4] = 5;
        ((int*)&source)[5] = 7;
        Module1.AssignMoved(&target, Module1.Move(&source));
        Console.WriteLine("moved string: " + new string((char*)&target));

        int slot;
        var browsers = new ConcurrentDictionary<int, CefBrowserWrapper>();
        browsers[1] = new CefBrowserWrapper();
        Module1.AllocHandle((BrowsersHandle*)&slot);
        Module1.SetTarget((BrowsersHandle*)&slot, browsers);
        Console.WriteLine("browsers in the map: " + Module1.GetTarget((BrowsersHandle*)&slot).Count);
        Module1.FreeHandle((BrowsersHandle*)&slot);

        void* app = EngineStub.NewObject();
        int holder;
        Module1.Hold((CefAppRefPtr*)&holder, (CefApp*)app);
        Console.WriteLine("references while held: " + *EngineStub.Count(app));
        Module1.Destroy((CefAppRefPtr*)&holder);
        Console.WriteLine("references after the holder is gone: " + *EngineStub.Count(app));
    }
}
