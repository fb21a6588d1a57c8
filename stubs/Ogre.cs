// Stand-in for the OGRE renderer: the render window is a WinForms form, with its window event
// and frame listeners and a message pump, and a resource group manager that walks the resource
// folder and tells its listener about the scripts and files in it. It renders and parses nothing.
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ogre
{
    internal unsafe delegate bool WindowClosingCallback(RenderWindow* rw);
    internal unsafe delegate void WindowResizedCallback(RenderWindow* rw);
    internal unsafe delegate bool FrameStartedCallback(FrameEvent* evt);
    internal unsafe delegate void ResourceCountCallback(std.StdString* name, ulong count);
    internal unsafe delegate void ScriptParseStartedCallback(std.StdString* scriptName, bool* skipThisScript);
    internal unsafe delegate void ScriptParseEndedCallback(std.StdString* scriptName, bool skipped);
    internal unsafe delegate void StageStartedCallback(std.StdString* description);
    internal delegate void StageEndedCallback();

    internal unsafe sealed class Root
    {
        internal readonly Form Window;
        internal readonly RenderWindow* RenderWindow = (RenderWindow*)Marshal.AllocHGlobal(sizeof(RenderWindow));
        private FrameStartedCallback frameStarted;

        internal Root(int width, int height)
        {
            Window = new Form { ClientSize = new System.Drawing.Size(width, height) };
            Window.Show();
        }

        internal void AddWindowEventListener(WindowClosingCallback windowClosing, WindowResizedCallback windowResized)
        {
            // The form closes only when the listener agrees.
            Window.FormClosing += (sender, e) => e.Cancel = !windowClosing(RenderWindow);
            Window.Resize += (sender, e) => windowResized(RenderWindow);
        }

        internal void AddFrameListener(FrameStartedCallback callback)
        {
            frameStarted += callback;
        }

        internal void MessagePump()
        {
            Application.DoEvents();
        }

        // Calls every frame listener and answers false when one of them did.
        internal bool RenderOneFrame()
        {
            // The frame event is left unset here, whereas OGRE fills in the times since the last
            // event and frame before calling listeners.
            FrameEvent evt;
            bool carryOn = true;
            foreach (FrameStartedCallback listener in frameStarted.GetInvocationList())
            {
                carryOn &= listener(&evt);
            }

            return carryOn;
        }

        internal void Shutdown()
        {
            Window.Dispose();
            Marshal.FreeHGlobal((System.IntPtr)RenderWindow);
        }
    }

    internal unsafe sealed class ResourceGroupManager
    {
        private static readonly string[] scriptEndings = { ".material", ".program", ".compositor", ".particle", ".overlay", ".fontdef" };
        private readonly string folder;
        internal ResourceCountCallback ResourceGroupScriptingStarted;
        internal ScriptParseStartedCallback ScriptParseStarted;
        internal ScriptParseEndedCallback ScriptParseEnded;
        internal ResourceCountCallback ResourceGroupLoadStarted;
        internal ResourceCountCallback ResourceGroupPrepareStarted;
        internal StageStartedCallback WorldGeometryStageStarted;
        internal StageEndedCallback WorldGeometryStageEnded;

        internal ResourceGroupManager(string folder)
        {
            this.folder = folder;
        }

        internal void InitialiseResourceGroup(string group)
        {
            string[] files = Directory.GetFiles(folder);
            string[] scripts = files.Where(file => scriptEndings.Contains(Path.GetExtension(file))).ToArray();
            WithStdString(group, name => ResourceGroupScriptingStarted(name, (ulong)scripts.Length));
            foreach (string script in scripts)
            {
                WithStdString(Path.GetFileName(script), name =>
                {
                    bool skip = false;
                    // Nothing is parsed between these two calls in this stub, while OGRE parses
                    // the script unless the listener set skip.
                    ScriptParseStarted(name, &skip);
                    ScriptParseEnded(name, skip);
                });
            }

            // This stub fires load-started while initialising, counting every file in the folder;
            // OGRE fires it when the group is loaded.
            WithStdString(group, name => ResourceGroupLoadStarted(name, (ulong)files.Length));
        }

        internal void PrepareResourceGroup(string group)
        {
            WithStdString(group, name => ResourceGroupPrepareStarted(name, (ulong)Directory.GetFiles(folder).Length));
        }

        internal delegate void StdStringUser(std.StdString* text);

        // Hands text to a listener as a std string that lives for the call.
        internal static void WithStdString(string text, StdStringUser user)
        {
            fixed (char* chars = text)
            {
                std.StdString s = new std.StdString { Text = chars, Length = (ulong)text.Length };
                user(&s);
            }
        }
    }
}
