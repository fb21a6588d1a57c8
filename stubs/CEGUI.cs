// Stand-in for the CEGUI GUI library. It loads a layout into a tree of windows that keep their
// state (visible, always on top, position, text, selected tab), calls the subscribers of a window's
// event, and takes injected input: keys go to the active window, mouse buttons to the root. It
// draws nothing. A native window pointer holds the GC handle of its WindowState.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace CEGUI
{
    internal unsafe delegate bool Subscriber(EventArgs* e);

    internal struct EventArgs
    {
        // The injected key or mouse button; 0 for other events.
        internal int Code;
    }

    // A CEGUI string: its buffer first, then its length in chars.
    internal unsafe struct String
    {
        internal char* Buffer;
        internal ulong Length;
    }

    internal unsafe sealed class WindowState
    {
        internal string Name;
        internal string Text = "";
        internal bool Visible = true;
        internal bool AlwaysOnTop;
        internal float X;
        internal float Y;
        internal ulong SelectedTab;
        internal readonly List<WindowState> Children = new List<WindowState>();
        internal readonly Dictionary<string, Subscriber> Events = new Dictionary<string, Subscriber>();
        internal readonly Window* Native;

        internal WindowState(XElement element)
        {
            Name = (string)element.Attribute("Name");
            Native = (Window*)Marshal.AllocHGlobal(sizeof(System.IntPtr));
            *(System.IntPtr*)Native = GCHandle.ToIntPtr(GCHandle.Alloc(this));
            Children.AddRange(element.Elements("Window").Select(child => new WindowState(child)));
        }

        internal static WindowState Of(void* window)
        {
            return (WindowState)GCHandle.FromIntPtr(*(System.IntPtr*)window).Target;
        }
    }

    internal static unsafe class GUIContext
    {
        internal static Window* Root { get; private set; }
        internal static Window* Active { get; set; }
        internal static float MouseX { get; private set; }
        internal static float MouseY { get; private set; }

        internal static Window* LoadLayout(string file)
        {
            Root = new WindowState(XDocument.Load(file).Root.Element("Window")).Native;
            Active = Root;
            return Root;
        }

        internal static void SubscribeEvent(Window* window, string name, Subscriber subscriber)
        {
            Dictionary<string, Subscriber> events = WindowState.Of(window).Events;
            events.TryGetValue(name, out Subscriber subscribed);
            events[name] = subscribed + subscriber;
        }

        internal static void FireEvent(Window* window, string name, int code = 0)
        {
            EventArgs args = new EventArgs { Code = code };
            if (WindowState.Of(window).Events.TryGetValue(name, out Subscriber subscribers))
            {
                subscribers(&args);
            }
        }

        internal static void InjectKeyDown(int key)
        {
            FireEvent(Active, "KeyDown", key);
        }

        internal static void InjectKeyUp(int key)
        {
            FireEvent(Active, "KeyUp", key);
        }

        internal static void InjectMousePosition(float x, float y)
        {
            MouseX = x;
            MouseY = y;
        }

        internal static void InjectMouseButtonDown(int button)
        {
            FireEvent(Root, "MouseButtonDown", button);
        }

        internal static void InjectMouseButtonUp(int button)
        {
            FireEvent(Root, "MouseButtonUp", button);
        }
    }
}
