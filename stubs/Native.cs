// Stand-in for the C++ runtime and the library functions that the client calls unqualified:
// memory from the unmanaged heap, and the CEGUI calls that act on the CEGUI stand-in's windows
// and strings. The destructors of stand-in objects that hold nothing free nothing.
using System;
using System.Linq;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal const ulong StringNpos = ulong.MaxValue;

    internal unsafe static void* @new(ulong size)
    {
        // As C++ new, a size past what can be had throws instead of giving null.
        if (size > long.MaxValue)
        {
            throw new OutOfMemoryException();
        }

        return (void*)Marshal.AllocHGlobal((IntPtr)(long)size);
    }

    internal unsafe static void* AllocateLargeBlock(ulong size)
    {
        return @new(size);
    }

    internal unsafe static void delete(void* ptr, ulong size)
    {
        ReleaseHandle(ptr);
    }

    internal unsafe static void ReleaseHandle(void* ptr)
    {
        Marshal.FreeHGlobal((IntPtr)ptr);
    }

    internal unsafe static void FreeGCHandle(void* handle)
    {
        GCHandle.FromIntPtr((IntPtr)handle).Free();
    }

    internal unsafe static void MoveParticleHandlers(ParticleUniverse.ParticleEventHandler** first, ParticleUniverse.ParticleEventHandler** last, ParticleUniverse.ParticleEventHandler** dest, std.ParticleHandlerAllocator* allocator)
    {
        while (first != last)
        {
            *dest++ = *first++;
        }
    }

    internal unsafe static void DestroyCompositorListener(Ogre.CompositorInstance.Listener* listener)
    {
    }

    internal unsafe static void DisposeOgreException(Ogre.Exception* exception)
    {
    }

    internal unsafe static void DisposeCeguiException(CEGUI.Exception* exception)
    {
    }

    internal unsafe static void DestroyScheme(CEGUI.Scheme* scheme)
    {
    }

    internal unsafe static void DisposeExpireHandler(ParticleUniverse.DoExpireEventHandler* handler)
    {
    }

    internal unsafe static void InitCeguiString(CEGUI.String* s)
    {
        *s = default(CEGUI.String);
    }

    /// <summary>
    /// A pos past the end of from goes unchecked in this stub, unlike CEGUI, whose String::assign
    /// throws std::out_of_range.
    /// </summary>
    internal unsafe static void AssignCeguiString(CEGUI.String* s, std.StdString* from, ulong pos, ulong n)
    {
        ulong count = Math.Min(n, from->Length - pos);
        // One char more than the text, for the terminator that a C string keeps.
        s->Buffer = (char*)@new((count + 1) * sizeof(char));
        Buffer.MemoryCopy(from->Text + pos, s->Buffer, count * sizeof(char), count * sizeof(char));
        s->Buffer[count] = '\0';
        s->Length = count;
    }

    internal unsafe static void ReleaseString(CEGUI.StringHolder* s)
    {
        ReleaseHandle(*(void**)s);
        *(void**)s = null;
    }

    /// <summary>
    /// A name that matches no child makes First throw InvalidOperationException in this stub, while
    /// CEGUI's getChild throws its UnknownObjectException.
    /// </summary>
    internal unsafe static CEGUI.NamedElement* GetChildElement(CEGUI.NamedElement* element, CEGUI.String* name_path)
    {
        CEGUI.WindowState window = CEGUI.WindowState.Of(element);
        foreach (string name in new string(name_path->Buffer, 0, (int)name_path->Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
        {
            window = window.Children.First(child => child.Name == name);
        }

        return (CEGUI.NamedElement*)window.Native;
    }

    internal unsafe static void SetWindowVisible(CEGUI.Window* window, bool visible)
    {
        CEGUI.WindowState.Of(window).Visible = visible;
    }

    internal unsafe static void SetPopupVisible(CEGUI.Window* window, bool visible)
    {
        SetWindowVisible(window, visible);
    }

    internal unsafe static void SetWindowAlwaysOnTop(CEGUI.Window* window, bool alwaysOnTop)
    {
        CEGUI.WindowState.Of(window).AlwaysOnTop = alwaysOnTop;
    }

    internal unsafe static ulong GetSelectedTabIndex(CEGUI.TabControl* tabControl)
    {
        return CEGUI.WindowState.Of(tabControl).SelectedTab;
    }

    internal unsafe static void SetSelectedTabAtIndex(CEGUI.TabControl* tabControl, ulong index)
    {
        CEGUI.WindowState.Of(tabControl).SelectedTab = index;
    }
}
