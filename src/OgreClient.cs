/*
 * Runs the client: Start loads the settings, opens the root window, allocates one native listener
 * per callback group with Module1's new, and binds each callback through a lambda that passes that
 * listener to a Module1 handler. The GUI is set up before the General resource group is
 * initialised and prepared, and input is hooked last. The loop then pumps messages and renders
 * until IsRunning is cleared or a frame listener returns false, after which the listeners are
 * freed in reverse order and the root shuts down.
 */
using Meridian59.Client;

namespace Meridian59.Ogre
{
    internal sealed unsafe class OgreClient : SingletonClient<GameTickOgre, ResourceManagerOgre, DataControllerOgre, OgreClientConfig, OgreClient>
    {
        /// <summary>
        /// Loads the settings, opens the render window with its listeners, the GUI, the resources
        /// and the input, and runs the frame loop until IsRunning is cleared.
        /// </summary>
        internal void Start(bool init, string configFile, string fallbackConfigFile)
        {
            IsRunning = true;
            // Must come first: the window size and the resources folder, from which the GUI layout
            // is also read, are taken from here.
            Config.Load(configFile, fallbackConfigFile);
            global::Ogre.Root root = new global::Ogre.Root(Config.DisplayWidth, Config.DisplayHeight);
            MyWindowEventListener* windowListener = New<MyWindowEventListener>();
            root.AddWindowEventListener(rw => Module1.HandleWindowClosing(windowListener, rw), rw => Module1.HandleWindowResized(windowListener, rw));
            MyFrameListener* frameListener = New<MyFrameListener>();
            root.AddFrameListener(evt => Module1.HandleFrameStarted(frameListener, evt));
            ControllerUI.Initialize();
            LoadingBarResourceGroupListener* loadingBarListener = New<LoadingBarResourceGroupListener>();
            global::Ogre.ResourceGroupManager resources = new global::Ogre.ResourceGroupManager(Config.ResourcesPath);
            Listen(resources, loadingBarListener);
            resources.InitialiseResourceGroup("General");
            resources.PrepareResourceGroup("General");
            OISKeyListener* keyListener = New<OISKeyListener>();
            OISMouseListener* mouseListener = New<OISMouseListener>();
            Listen(new OIS.Keyboard(root.Window), keyListener, new OIS.Mouse(root.Window), mouseListener);
            // IsRunning is tested once per pass, so clearing it during the message pump still lets
            // that pass render its frame.
            while (IsRunning)
            {
                root.MessagePump();
                // A false from any frame listener leaves the loop while IsRunning stays true, so
                // IsRunning can still be true after Start returns.
                if (!root.RenderOneFrame())
                {
                    break;
                }
            }

            // Each pointer is freed with the size New gave it, 1 byte for these empty structs, in
            // reverse order and before Shutdown.
            Module1.delete(mouseListener, (ulong)sizeof(OISMouseListener));
            Module1.delete(keyListener, (ulong)sizeof(OISKeyListener));
            Module1.delete(loadingBarListener, (ulong)sizeof(LoadingBarResourceGroupListener));
            Module1.delete(frameListener, (ulong)sizeof(MyFrameListener));
            Module1.delete(windowListener, (ulong)sizeof(MyWindowEventListener));
            root.Shutdown();
        }

        // Registers the loading bar's callbacks in Module1 for the listener.
        internal static void Listen(global::Ogre.ResourceGroupManager resources, LoadingBarResourceGroupListener* listener)
        {
            // The lambdas keep the listener pointer, which Start frees only after its loop, so
            // none of these callbacks must run after that.
            resources.ResourceGroupScriptingStarted = (groupName, scriptCount) => Module1.OnResourceGroupScriptingStarted(listener, groupName, scriptCount);
            resources.ScriptParseStarted = (scriptName, skipThisScript) => Module1.OnScriptParseStarted(listener, scriptName, skipThisScript);
            resources.ScriptParseEnded = (scriptName, skipped) => Module1.OnScriptParseEnded(listener, scriptName, skipped);
            resources.ResourceGroupLoadStarted = (groupName, resourceCount) => Module1.OnResourceGroupLoadStarted(listener, groupName, resourceCount);
            resources.ResourceGroupPrepareStarted = (groupName, resourceCount) => Module1.OnResourceGroupPrepareStarted(listener, groupName, resourceCount);
            resources.WorldGeometryStageStarted = description => Module1.OnWorldGeometryStageStarted(listener, description);
            resources.WorldGeometryStageEnded = () => Module1.OnWorldGeometryStageEnded(listener);
        }

        // Registers the input handlers in Module1 for the two listeners.
        internal static void Listen(OIS.Keyboard keyboard, OISKeyListener* keyListener, OIS.Mouse mouse, OISMouseListener* mouseListener)
        {
            keyboard.KeyPressed = arg => Module1.HandleKeyPressed(keyListener, arg);
            keyboard.KeyReleased = arg => Module1.HandleKeyReleased(keyListener, arg);
            mouse.MouseMoved = arg => Module1.HandleMouseMoved(mouseListener, arg);
            mouse.MousePressed = (arg, id) => Module1.HandleMousePressed(mouseListener, arg, id);
            mouse.MouseReleased = (arg, id) => Module1.HandleMouseReleased(mouseListener, arg, id);
        }

        /// <summary>
        /// Allocates exactly sizeof(T) unmanaged bytes; delete must later be given the same size.
        /// </summary>
        private static T* New<T>() where T : unmanaged
        {
            return (T*)Module1.@new((ulong)sizeof(T));
        }
    }
}
