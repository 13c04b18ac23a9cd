/*
 * Drives Module1's native helpers against hand-built memory and checks the results by reading raw
 * words at fixed offsets. Each test fills a native layout by offset, calls Module1, then reads
 * back fields, reference counts from EngineStub, or GCHandle slots. Engine objects come from
 * EngineStub.NewObject, which starts each count at 1. Slots and holders are plain ints on the
 * stack, so a zero after a free or destroy shows that the slot was cleared.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using CefSharp.Internals;
using std;
using Xunit;

public unsafe class Module1Tests
{
    /// <summary>
    /// Returns the int at a byte offset, so tests can read or write words of the 32-bit layouts
    /// without declaring fields.
    /// </summary>
    private static int* At(void* p, int offset)
    {
        return (int*)((nint)p + offset);
    }

    [Fact]
    public void Moving_a_string_copies_short_text_and_hands_over_a_long_one()
    {
        WideString source, target;
        char* inline = (char*)&source;
        inline[0] = 'h';
        inline[1] = 'i';
        inline[2] = '\0';
        *At(&source, 16) = 2;
        *At(&source, 20) = 7;
        // Length 2 with capacity 7 is below 8, so "hi" sits in the inline union and has to be
        // copied rather than handed over.
        Module1.AssignMoved(&target, Module1.Move(&source));
        Assert.Equal("hi", new string((char*)&target));
        Assert.Equal(2, *At(&target, 16));
        Assert.Equal(7, *At(&target, 20));
        // After the move, the source must be back in the inline state: capacity 7, length 0 and an
        // empty first char.
        AssertEmpty(&source);

        // Capacity 31 puts the text on the heap, so the block's address itself should pass to the
        // target and the test keeps ownership of the block.
        IntPtr block = Marshal.AllocHGlobal(64);
        *(IntPtr*)&source = block;
        *At(&source, 16) = 20;
        *At(&source, 20) = 31;
        Module1.AssignMoved(&target, Module1.Move(&source));
        Assert.Equal(block, *(IntPtr*)&target);
        Assert.Equal(20, *At(&target, 16));
        Assert.Equal(31, *At(&target, 20));
        AssertEmpty(&source);
        Marshal.FreeHGlobal(block);
    }

    /// <summary>
    /// Checks the reset state that ResetString writes.
    /// </summary>
    private static void AssertEmpty(WideString* s)
    {
        Assert.Equal(7, *At(s, 20));
        Assert.Equal(0, *At(s, 16));
        Assert.Equal('\0', *(char*)s);
    }

    [Fact]
    public void A_slot_keeps_a_browser_map_and_a_getter_until_freed()
    {
        int slot;
        var browsers = new ConcurrentDictionary<int, CefBrowserWrapper>();
        browsers[1] = new CefBrowserWrapper();
        // A slot must be allocated before a target is set, and it reads as 0 once FreeHandle has
        // run.
        Module1.AllocHandle((BrowsersHandle*)&slot);
        Module1.SetTarget((BrowsersHandle*)&slot, browsers);
        Assert.Same(browsers, Module1.GetTarget((BrowsersHandle*)&slot));
        Module1.FreeHandle((BrowsersHandle*)&slot);
        Assert.Equal(0, slot);

        var response = new BrowserProcessResponse();
        Module1.AllocHandle((PropertyGetterHandle*)&slot);
        // A delegate target is stored the same way as the map, and calling the retrieved delegate
        // must reach the same response object.
        Module1.SetTarget((PropertyGetterHandle*)&slot, name => name == "title" ? response : null);
        Assert.Same(response, Module1.GetTarget((PropertyGetterHandle*)&slot)("title"));
        Module1.FreeHandle((PropertyGetterHandle*)&slot);
        Assert.Equal(0, slot);
    }

    [Fact]
    public void The_app_wrapper_counts_references_and_frees_its_slots()
    {
        // The int array gives zeroed, pinned memory for the wrapper, so unset slots start at 0.
        fixed (int* start = new int[32])
        {
            // AddRef and Release take the interface pointer 56 bytes in, 8 bytes past the count.
            var app = (CefAppUnmanagedWrapper*)((nint)start + 56);
            Module1.AddRef(app);
            Module1.AddRef(app);
            // Two AddRef calls and two Release calls: only the second Release reaches zero and
            // returns true.
            Assert.False(Module1.Release(app));
            Assert.True(Module1.Release(app));

            // Destroy tears down the wrapper 56 bytes past its pointer: slots at 60 to 72.
            Module1.AllocHandle((BrowserCallbackHandle*)At(start, 60));
            Module1.AllocHandle((BrowsersHandle*)At(start, 64));
            Module1.AllocHandle((SchemesHandle*)At(start, 68));
            Module1.AllocHandle((ExtensionsHandle*)At(start, 72));
            // DestroyMembers frees slots 4 to 16 past the part it is given, which here lands on 60
            // to 72, that is start[15] to start[18].
            Module1.Destroy((CefAppUnmanagedWrapper*)start);
            Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { start[15], start[16], start[17], start[18] });
        }
    }

    [Fact]
    public void The_property_handler_counts_references_and_frees_its_functions()
    {
        fixed (int* start = new int[16])
        {
            // A single AddRef from zero means the first Release already returns true.
            var handler = (JavascriptPropertyHandler*)((nint)start + 24);
            Module1.AddRef(handler);
            Assert.True(Module1.Release(handler));

            Module1.AllocHandle((PropertyGetterHandle*)At(start, 28));
            Module1.AllocHandle((PropertySetterHandle*)At(start, 32));
            // The handler's member part is 24 past start, so its getter and setter slots at +4 and
            // +8 are start[7] and start[8].
            Module1.Destroy((JavascriptPropertyHandler*)start);
            Assert.Equal(0, start[7]);
            Assert.Equal(0, start[8]);
        }
    }

    [Fact]
    public void Holders_share_and_release_engine_objects()
    {
        // Each object starts with a count of 1, the test's own reference.
        void* app = EngineStub.NewObject();
        void* other = EngineStub.NewObject();
        int holder, second;
        Module1.Hold((CefAppRefPtr*)&holder, (CefApp*)app);
        Assert.Equal(2, *EngineStub.Count(app));
        Module1.Hold((CefAppRefPtr*)&second, (CefApp*)other);
        // Assigning adds a reference to app (2 to 3) and drops other from 2 to 1.
        Module1.Assign((CefAppRefPtr*)&second, (CefAppRefPtr*)&holder);
        Assert.Equal(3, *EngineStub.Count(app));
        Assert.Equal(1, *EngineStub.Count(other));
        Assert.Equal((nint)app, (nint)Module1.Get((CefV8ValueRefPtr*)&second));
        Module1.Destroy((CefAppRefPtr*)&second);
        Module1.Destroy((CefAppRefPtr*)&holder);
        Assert.Equal(1, *EngineStub.Count(app));

        // Starting at -1 shows that Hold writes 0 for a null object, and the Destroy that follows
        // relies on ReleaseObject skipping null.
        int empty = -1;
        Module1.Hold((CefAppRefPtr*)&empty, (CefApp*)null);
        Assert.Equal(0, empty);
        Module1.Destroy((CefAppRefPtr*)&empty);
    }

    [Fact]
    public void Default_callbacks_release_the_holder_they_are_handed()
    {
        void* browser = EngineStub.NewObject();
        // Each callback receives a holder that owns one reference, the way a by-value parameter
        // would.
        var callbacks = new Action<IntPtr>[]
        {
            h => Module1.OnRenderThreadCreated(null, (CefListValueRefPtr*)h),
            h => Module1.OnBrowserCreated(null, (CefBrowserRefPtr*)h),
            h => Module1.OnBrowserDestroyed(null, (CefBrowserRefPtr*)h),
            h => Module1.OnBeforeCommandLineProcessing(null, null, (CefCommandLineRefPtr*)h),
            h => Module1.OnRegisterCustomSchemes(null, (CefSchemeRegistrarRefPtr*)h),
        };
        foreach (var callback in callbacks)
        {
            int byValue;
            Module1.Hold((CefAppRefPtr*)&byValue, (CefApp*)browser);
            // The count returning from 2 to 1 shows that the callback released the holder it was
            // given.
            callback((IntPtr)(&byValue));
            Assert.Equal(1, *EngineStub.Count(browser));
        }
    }

    [Fact]
    public void A_copied_window_info_owns_its_name_and_keeps_every_field()
    {
        CefWindowInfoBase source, copy;
        Module1.Init(&source);
        fixed (char* name = "main window")
        {
            // The name string lies at wrapper offset 8: text at from[1], length at from[2], owned
            // flag at from[3].
            Module1.cef_string_utf16_set(name, 11, (_cef_string_utf16_t*)At(&source, 8), 1);
        }
        int* from = At(&source, 4);
        from[0] = 3;
        // Words 4 to 13 fill the rest of the 56-byte struct after the string, so every field is
        // checked.
        for (int i = 4; i < 14; i++)
        {
            from[i] = i * 10;
        }
        Module1.Init(&copy);
        Module1.Assign(&copy, &source);
        int* to = At(&copy, 4);
        // A different text address shows that the copy duplicated the name instead of sharing the
        // source's buffer.
        Assert.NotEqual(from[1], to[1]);
        Assert.Equal("main window", new string((char*)to[1], 0, to[2]));
        Assert.Equal(from[0], to[0]);
        for (int i = 4; i < 14; i++)
        {
            Assert.Equal(from[i], to[i]);
        }

        // Clearing the copy must zero its string while leaving the source's own text readable.
        Module1.Destroy((CefWindowInfo*)&copy);
        Assert.Equal(0, to[1]);
        Assert.Equal(0, to[2]);
        Assert.Equal("main window", new string((char*)from[1], 0, from[2]));

        // A wrapper whose flag says it does not keep its own data leaves the text alone.
        *At(&source, 60) = 1;
        // The flag is set to 1 just above, so Destroy must skip Clear and leave the source's text
        // intact.
        Module1.Destroy((CefWindowInfo*)&source);
        Assert.Equal("main window", new string((char*)from[1], 0, from[2]));
    }

    [Fact]
    public void A_copied_screen_info_has_all_its_fields()
    {
        CefScreenInfoBase source, copy;
        Module1.Init(&source);
        // The 48-byte screen info is 12 ints, each given a distinct value.
        for (int i = 0; i < 12; i++)
        {
            At(&source, 4)[i] = i + 1;
        }
        Module1.Init(&copy);
        Module1.Assign(&copy, &source);
        for (int i = 0; i < 12; i++)
        {
            Assert.Equal(i + 1, At(&copy, 4)[i]);
        }
        Module1.Destroy((CefScreenInfo*)&copy);
    }

    [Fact]
    public void A_copied_exception_pointer_outlives_the_original()
    {
        Exception caught;
        try
        {
            throw new InvalidOperationException("render process failed");
        }
        catch (Exception e)
        {
            caught = e;
        }
        int original = (int)(IntPtr)GCHandle.Alloc(caught), copy;
        // The copy must hold a handle of its own, so it still reaches the exception after the
        // original is destroyed and set to 0.
        Module1.Assign((exception_ptr*)&copy, (exception_ptr*)&original);
        Module1.Destroy((exception_ptr*)&original);
        Assert.Equal(0, original);
        Assert.Same(caught, ((GCHandle)new IntPtr(copy)).Target);
        Module1.Destroy((exception_ptr*)&copy);
    }

    [Fact]
    public void Iterators_take_and_leave_their_container_link()
    {
        int iterator = 0, other = 0x5000, part = 0x6000;
        // The iterator takes the other's link word, and Destroy resets it to 0.
        Module1.Assign((mx*)&iterator, (mx*)&other);
        Assert.Equal(other, iterator);
        Module1.Destroy((mx*)&iterator);
        Assert.Equal(0, iterator);
        // The assertion expects the container part to end up 0 rather than take the other's value.
        Module1.Assign((_Container_base12*)&part, (_Container_base12*)&other);
        Assert.Equal(0, part);
    }
}
