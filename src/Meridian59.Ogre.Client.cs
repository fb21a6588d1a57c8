/*
 * Runs the client's startup and supplies the static functions behind its native listener and event
 * callbacks. WinMain sets Windows Forms rendering, garbage-collector latency and thread priority,
 * then hands control to OgreClient.Singleton.Start. Most other functions take a listener or event
 * pointer as their first argument. They send input to ControllerInput and resource-loading
 * progress to ControllerUI.LoadingBar, and CEGUI events change windows in ControllerUI or data
 * under OgreClient.Singleton.Data. Many of these callbacks are empty or return a fixed value.
 * Another group allocates and frees raw storage for list, map, tree and pointer-array elements,
 * and passes typed exception and listener pointers to shared base disposers.
 */
using System;
using System.Runtime.InteropServices;
using Meridian59.Ogre;

internal partial class Module1
{
    internal unsafe static int WinMain(HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpStrCmdString, int nCmdShow)
    {
        // Visual styles and the text-rendering default are set before Start creates any form.
        // SetCompatibleTextRenderingDefault is only accepted before the first window exists.
        global::System.Windows.Forms.Application.EnableVisualStyles();
        global::System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        // SustainedLowLatency asks the garbage collector to avoid blocking full collections while
        // the client runs. The calling thread is also raised to Highest priority.
        global::System.Runtime.GCSettings.LatencyMode = global::System.Runtime.GCLatencyMode.SustainedLowLatency;
        global::System.Threading.Thread.CurrentThread.Priority = global::System.Threading.ThreadPriority.Highest;
        // Start gets true and two configuration paths, one in the parent directory and one in the
        // current directory. WinMain returns 0 once Start returns, whatever Start did.
        OgreClient.Singleton.Start(true, "../configuration.xml", "configuration.xml");
        return 0;
    }

    /// <summary>
    /// Both compositor listener destructors cast to the Ogre.CompositorInstance.Listener base and
    /// share DestroyCompositorListener. The pointer cast adds no offset, so the base part must sit
    /// at the start of each listener object.
    /// </summary>
    internal unsafe static void DestroyCompositorPainListener(global::Meridian59.Ogre.CompositorPainListener* a1)
    {
        DestroyCompositorListener((Ogre.CompositorInstance.Listener*)a1);
    }

    internal unsafe static void DestroyCompositorWhiteoutListener(global::Meridian59.Ogre.CompositorWhiteoutListener* a1)
    {
        DestroyCompositorListener((Ogre.CompositorInstance.Listener*)a1);
    }

    /// <summary>
    /// Empty: nothing is released and a1 is not read.
    /// </summary>
    internal unsafe static void ReleaseBxtyStorage(global::std.StringValue._Bxty* a1)
    {
    }

    internal unsafe static void ReleaseStringBuffer(global::std.StringBuffer* a1)
    {
    }

    internal unsafe static ulong GetMaxStringSize(global::std.StdString* a1)
    {
        // A fixed limit of 2^63 - 1, the same for every string; a1 is not read.
        return long.MaxValue;
    }

    internal unsafe static void DeallocateListHead(global::std.ListBase* a1)
    {
        // The first pointer-sized field of the list base is read as the node to free. The base
        // pointer itself is passed as the allocator argument, which DeallocateListNode does not
        // read.
        DeallocateListNode((std.ListAllocator*)a1, *(std.ListNode**)a1);
    }

    internal unsafe static std.ListNode* AllocateListNodes(std.ListAllocator* a1, ulong _Count)
    {
        // Each list node takes 96 bytes. 192153584101141162 is ulong.MaxValue / 96 rounded down,
        // the largest count whose byte size fits in 64 bits. Above it the product would wrap, so
        // _Bytes is forced to ulong.MaxValue rather than a small wrapped size.
        ulong _Bytes = _Count * 96uL;
        if (192153584101141162uL < _Count)
        {
            _Bytes = ulong.MaxValue;
        }

        void* ptr;
        // Sizes of 4096 bytes or more go to AllocateLargeBlock, smaller nonzero sizes go to @new,
        // and a zero count returns null. For example, 42 nodes are 4032 bytes and use @new, while
        // 43 nodes are 4128 bytes and use AllocateLargeBlock.
        if (_Bytes >= 4096uL)
        {
            ptr = AllocateLargeBlock(_Bytes);
        }
        else if (_Bytes != 0uL)
        {
            ptr = @new(_Bytes);
        }
        else
        {
            ptr = null;
        }

        return (global::std.ListNode*)ptr;
    }

    internal unsafe static void DeallocateListNode(global::std.ListAllocator* _Al, global::std.ListNode* _Ptr)
    {
        // Deletes exactly one 96-byte node, the element size AllocateListNodes uses; _Al is not
        // read.
        delete(_Ptr, 96uL);
    }

    internal unsafe static void ReleaseIteratorState(global::std.IteratorState* a1)
    {
    }

    internal unsafe static void FreeListNode(global::std.ListBase* a1, global::std.ListNode* _Pnode)
    {
        // The list base is reinterpreted as its allocator, and one node is freed through
        // DeallocateListNode.
        DeallocateListNode((std.ListAllocator*)a1, _Pnode);
    }

    /// <summary>
    /// Stores _Pnode in the iterator's first field and returns a1 so calls can be chained; _Plist
    /// is not stored.
    /// </summary>
    internal unsafe static std.ListIterator* InitListIterator(global::std.ListIterator* a1, global::std.ListNode* _Pnode, global::std.ListSentinel* _Plist)
    {
        *(std.ListNode**)a1 = _Pnode;
        return a1;
    }

    internal unsafe static int ConvertFileModeFlags(int _Mode)
    {
        // Each tested input bit sets its own output bit, but bits 0 and 1 act inversely: when
        // clear, they add 4 and 2. For example, _Mode 0 gives 6, _Mode 1 gives 2, _Mode 3 gives 0,
        // and _Mode 12 gives 4 | 2 | 8 | 16 = 30. Bits above 3 are ignored.
        int flags = 0;
        if ((_Mode & 1) == 0)
        {
            flags = 4;
        }

        if ((_Mode & 2) == 0)
        {
            flags = flags | 2;
        }

        if ((_Mode & 8) != 0)
        {
            flags = flags | 8;
        }

        if ((_Mode & 4) != 0)
        {
            flags = flags | 16;
        }

        return flags;
    }

    /// <summary>
    /// Empty: the handler pointers in the range are left as they are.
    /// </summary>
    internal unsafe static void ClearParticleHandlers(global::std.ParticleHandlerRange* a1, global::ParticleUniverse.ParticleEventHandler** _First, global::ParticleUniverse.ParticleEventHandler** _Last)
    {
    }

    internal unsafe static void CopyParticleHandlers(std.ParticleHandlerRange* a1, ParticleUniverse.ParticleEventHandler** _First, ParticleUniverse.ParticleEventHandler** _Last, ParticleUniverse.ParticleEventHandler** _Dest)
    {
        MoveParticleHandlers(_First, _Last, _Dest, (std.ParticleHandlerAllocator*)a1);
    }

    internal unsafe static ParticleUniverse.ParticleEventHandler** AllocateParticleHandlers(std.ParticleHandlerAllocator* a1, ulong _Count)
    {
        // Each element is one 8-byte pointer. 2305843009213693951 is 2^61 - 1, or ulong.MaxValue /
        // 8, the largest count that does not overflow. 512 pointers are 4096 bytes and take the
        // AllocateLargeBlock path, while 511 use @new.
        ulong _Bytes = _Count * 8uL;
        if (2305843009213693951uL < _Count)
        {
            _Bytes = ulong.MaxValue;
        }

        void* ptr;
        if (_Bytes >= 4096uL)
        {
            ptr = AllocateLargeBlock(_Bytes);
        }
        else if (_Bytes != 0uL)
        {
            ptr = @new(_Bytes);
        }
        else
        {
            ptr = null;
        }

        return (ParticleUniverse.ParticleEventHandler**)ptr;
    }

    internal unsafe static void ReleaseRawStorage(Ogre.RawAllocator* a1, global::std.ListNode* ptr, ulong count)
    {
        // Only ptr is released; a1 and count are not read.
        ReleaseHandle(ptr);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsPointerSet(std.PointerHolder* a1)
    {
        // Reads the holder's first 8 bytes as a long and treats any nonzero value as set.
        return *(long*)a1 != 0L;
    }

    internal unsafe static global::Ogre.Texture* GetTextureHandle(global::std.PointerHolder* a1)
    {
        // Returns the holder's first field as it is, which may be null. IsPointerSet tests the
        // same field.
        return *(global::Ogre.Texture**)a1;
    }

    /// <summary>
    /// Each Ogre exception disposer below casts its typed pointer to Ogre.Exception with no offset
    /// and runs the shared DisposeOgreException.
    /// </summary>
    internal unsafe static void DisposeIOException(Ogre.IOException* a1)
    {
        DisposeOgreException((Ogre.Exception*)a1);
    }

    internal unsafe static void DisposeInvalidStateException(Ogre.InvalidStateException* a1)
    {
        DisposeOgreException((Ogre.Exception*)a1);
    }

    internal unsafe static void DisposeInvalidParametersException(Ogre.InvalidParametersException* a1)
    {
        DisposeOgreException((Ogre.Exception*)a1);
    }

    internal unsafe static void DisposeRenderingAPIException(Ogre.RenderingAPIException* a1)
    {
        DisposeOgreException((Ogre.Exception*)a1);
    }

    internal unsafe static void DisposeItemIdentityException(Ogre.ItemIdentityException* a1)
    {
        DisposeOgreException((Ogre.Exception*)a1);
    }

    internal unsafe static void DisposeFileNotFoundException(Ogre.FileNotFoundException* a1)
    {
        DisposeOgreException((Ogre.Exception*)a1);
    }

    internal unsafe static void DisposeInternalErrorException(Ogre.InternalErrorException* a1)
    {
        DisposeOgreException((Ogre.Exception*)a1);
    }

    internal unsafe static void DisposeRuntimeAssertionException(Ogre.RuntimeAssertionException* a1)
    {
        DisposeOgreException((Ogre.Exception*)a1);
    }

    internal unsafe static void DisposeUnimplementedException(Ogre.UnimplementedException* a1)
    {
        DisposeOgreException((Ogre.Exception*)a1);
    }

    internal unsafe static void DisposeInvalidCallException(Ogre.InvalidCallException* a1)
    {
        DisposeOgreException((Ogre.Exception*)a1);
    }

    internal unsafe static void ReleaseManagedHandle(msclr.interop.details.ManagedHandleHolder* a1)
    {
        // The holder's first field is the stored handle value passed to FreeGCHandle; the holder
        // itself is not freed.
        FreeGCHandle(*(void**)a1);
    }

    internal unsafe static void FreeRawMemory(void* ptr)
    {
        ReleaseHandle(ptr);
    }

    internal unsafe static void ReleaseMapHead(std.MapBase* a1)
    {
        // The map base is reinterpreted as its head holder. FreeMapHead then deletes the pointer
        // stored in that holder's first field as a 24-byte block, the same size as one map node.
        FreeMapHead((std.MapHead*)a1);
    }

    internal unsafe static void FreeMapHead(global::std.MapHead* a1)
    {
        delete(*(void**)a1, 24uL);
    }

    internal unsafe static void FreeMapNode(std.MapBase* a1, std.MapNode* _Pnode)
    {
        // Deletes one 24-byte node, matching the element size of AllocateMapNodes; a1 is not read.
        delete(_Pnode, 24uL);
    }

    internal unsafe static std.MapNode* AllocateMapNodes(std.MapAllocator* a1, ulong _Count)
    {
        // Each map node takes 24 bytes, and 768614336404564650 is ulong.MaxValue / 24 rounded
        // down. For example, 170 nodes are 4080 bytes and use @new, while 171 nodes are 4104 bytes
        // and use AllocateLargeBlock.
        ulong _Bytes = _Count * 24uL;
        if (768614336404564650uL < _Count)
        {
            _Bytes = ulong.MaxValue;
        }

        void* ptr;
        if (_Bytes >= 4096uL)
        {
            ptr = AllocateLargeBlock(_Bytes);
        }
        else if (_Bytes != 0uL)
        {
            ptr = @new(_Bytes);
        }
        else
        {
            ptr = null;
        }

        return (global::std.MapNode*)ptr;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HandleEventAccepted(CEGUI.EventArgs* a1)
    {
        // Reports the event as handled without doing anything else.
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HandleActivateRootEvent(CEGUI.EventArgs* a1)
    {
        // Activates the GUI root, then reports the event as handled.
        ControllerUI.ActivateRoot();
        return true;
    }

    /// <summary>
    /// DestroyScheme always runs, but the 368-byte block is freed only when bit 0 of flags is set.
    /// When bit 0 is clear, the storage stays with the caller. a1 is returned either way, and after
    /// a freeing call it must not be used.
    /// </summary>
    internal unsafe static void* DeleteSchemeObject(CEGUI.Scheme* a1, uint flags)
    {
        DestroyScheme(a1);
        if ((flags & 1u) != 0u)
        {
            delete(a1, 368uL);
        }

        return a1;
    }

    internal unsafe static void FreeTreeNode(global::std.TreeBase* a1, global::std.TreeNode* _Pnode)
    {
        // Freeing a tree node follows the list path: the base is reinterpreted as the allocator,
        // and DeallocateTreeNode deletes 216 bytes.
        DeallocateTreeNode((std.TreeAllocator*)a1, _Pnode);
    }

    internal unsafe static global::std.TreeNode* AllocateTreeNodes(std.TreeAllocator* a1, ulong _Count)
    {
        // Each tree node takes 216 bytes, and 85401592933840516 is ulong.MaxValue / 216 rounded
        // down. For example, 18 nodes are 3888 bytes and use @new, while 19 nodes are 4104 bytes
        // and use AllocateLargeBlock.
        ulong _Bytes = _Count * 216uL;
        if (85401592933840516uL < _Count)
        {
            _Bytes = ulong.MaxValue;
        }

        void* ptr;
        if (_Bytes >= 4096uL)
        {
            ptr = AllocateLargeBlock(_Bytes);
        }
        else if (_Bytes != 0uL)
        {
            ptr = @new(_Bytes);
        }
        else
        {
            ptr = null;
        }

        return (global::std.TreeNode*)ptr;
    }

    internal unsafe static void DeallocateTreeNode(std.TreeAllocator* _Al, std.TreeNode* _Ptr)
    {
        // The 216-byte size must match the element size in AllocateTreeNodes.
        delete(_Ptr, 216uL);
    }

    /// <summary>
    /// Uses the same layout as InitListIterator: only the node pointer is kept and _Plist is
    /// dropped.
    /// </summary>
    internal unsafe static std.TreeIterator* InitTreeIterator(std.TreeIterator* a1, std.TreeNode* _Pnode, std.TreeSentinel* _Plist)
    {
        *(std.TreeNode**)a1 = _Pnode;
        return a1;
    }

    /// <summary>
    /// Copies the 8-byte node pointer from a1, the source, into a2, the destination, and returns
    /// a2. The source comes first in the argument order.
    /// </summary>
    internal unsafe static std.TreeIteratorCopy* CopyTreeIterator(std.TreeIteratorSource* a1, std.TreeIteratorCopy* a2)
    {
        *(long*)a2 = *(long*)a1;
        return a2;
    }

    /// <summary>
    /// Both CEGUI exception disposers cast with no offset to CEGUI.Exception and share
    /// DisposeCeguiException.
    /// </summary>
    internal unsafe static void DisposeInvalidRequestException(global::CEGUI.InvalidRequestException* a1)
    {
        DisposeCeguiException((CEGUI.Exception*)a1);
    }

    internal unsafe static void DisposeAlreadyExistsException(global::CEGUI.AlreadyExistsException* a1)
    {
        DisposeCeguiException((CEGUI.Exception*)a1);
    }

    internal unsafe static CEGUI.String* InitCeguiStringFromStd(CEGUI.String* a1, std.StdString* std_str)
    {
        // a1 is first set up as an empty CEGUI string. It is then filled from std_str starting at
        // offset 0 with StringNpos as the count, so the whole std string is copied.
        InitCeguiString(a1);
        AssignCeguiString(a1, std_str, 0uL, StringNpos);
        return a1;
    }

    internal unsafe static CEGUI.ElementView* AsCeguiElement(global::CEGUI.ElementBase* a1)
    {
        // A plain pointer reinterpretation with no check and no offset.
        return (CEGUI.ElementView*)a1;
    }

    internal unsafe static void ReleaseStringIfAllocated(global::CEGUI.StringHolder* a1)
    {
        // ReleaseString runs only when the holder's first 8 bytes are nonzero, so an empty holder
        // is left alone.
        if (*(long*)a1 != 0L)
        {
            ReleaseString(a1);
        }
    }

    /// <summary>
    /// The PixelBox and buffer disposers are empty.
    /// </summary>
    internal unsafe static void DisposePixelBox(Ogre.PixelBox* a1)
    {
    }

    internal unsafe static void DisposeOgreBuffer(Ogre.BufferHandle* a1)
    {
    }

    internal unsafe static void FreeRawBlock(void* ptr)
    {
        // FreeRawBlock, FreeRawBuffer and FreeRawMemory all pass ptr straight to ReleaseHandle.
        ReleaseHandle(ptr);
    }

    internal unsafe static void FreeRawBuffer(void* ptr)
    {
        ReleaseHandle(ptr);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HandleFrameStarted(Meridian59.Ogre.MyFrameListener* a1, global::Ogre.FrameEvent* evt)
    {
        // Returns true without reading a1 or evt.
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HandleWindowClosing(Meridian59.Ogre.MyWindowEventListener* a1, global::Ogre.RenderWindow* rw)
    {
        // Clearing IsRunning is the only shutdown signal sent from here. This handler returns
        // false, whereas the default CanCloseWindow returns true.
        OgreClient.Singleton.IsRunning = false;
        return false;
    }

    internal unsafe static void HandleWindowResized(Meridian59.Ogre.MyWindowEventListener* a1, global::Ogre.RenderWindow* rw)
    {
        // Resizes are ignored while ControllerUI is not initialised or GUIRoot is null. Otherwise
        // the root is made always-on-top again after every resize.
        if (ControllerUI.IsInitialized && ControllerUI.GUIRoot != null)
        {
            SetWindowAlwaysOnTop(ControllerUI.GUIRoot, true);
        }
    }

    /// <summary>
    /// The pain and whiteout compositor callbacks are empty; pass_id, mat and forResizeOnly are
    /// ignored.
    /// </summary>
    internal unsafe static void OnPainPassStarted(global::Meridian59.Ogre.CompositorPainListener* a1, uint pass_id, std.MaterialRef* mat)
    {
    }

    internal unsafe static void OnPainResized(Meridian59.Ogre.CompositorPainListener* a1, [MarshalAs(UnmanagedType.U1)] bool forResizeOnly)
    {
    }

    internal unsafe static void OnWhiteoutPassStarted(Meridian59.Ogre.CompositorWhiteoutListener* a1, uint pass_id, std.MaterialRef* mat)
    {
    }

    internal unsafe static void OnWhiteoutResized(Meridian59.Ogre.CompositorWhiteoutListener* a1, [MarshalAs(UnmanagedType.U1)] bool forResizeOnly)
    {
    }

    internal unsafe static void OnResourceGroupScriptingStarted(Meridian59.Ogre.LoadingBarResourceGroupListener* a1, std.StdString* groupName, ulong scriptCount)
    {
        // The loading bar listener passes its scripting, parse, load-start, prepare-start and
        // world-geometry notifications to ControllerUI.LoadingBar with their arguments unchanged.
        ControllerUI.LoadingBar.ResourceGroupScriptingStarted(groupName, scriptCount);
    }

    internal unsafe static void OnScriptParseStarted(Meridian59.Ogre.LoadingBarResourceGroupListener* a1, std.StdString* scriptName, bool* skipThisScript)
    {
        // skipThisScript is passed on as a pointer, so LoadingBar.ScriptParseStarted can set it
        // for the caller.
        ControllerUI.LoadingBar.ScriptParseStarted(scriptName, skipThisScript);
    }

    internal unsafe static void OnScriptParseEnded(Meridian59.Ogre.LoadingBarResourceGroupListener* a1, std.StdString* scriptName, [MarshalAs(UnmanagedType.U1)] bool skipped)
    {
        ControllerUI.LoadingBar.ScriptParseEnded(scriptName, skipped);
    }

    internal unsafe static void OnResourceGroupLoadStarted(Meridian59.Ogre.LoadingBarResourceGroupListener* a1, std.StdString* groupName, ulong resourceCount)
    {
        ControllerUI.LoadingBar.ResourceGroupLoadStarted(groupName, resourceCount);
    }

    internal unsafe static void OnResourceGroupPrepareStarted(Meridian59.Ogre.LoadingBarResourceGroupListener* a1, std.StdString* groupName, ulong resourceCount)
    {
        ControllerUI.LoadingBar.ResourceGroupPrepareStarted(groupName, resourceCount);
    }

    internal unsafe static void OnWorldGeometryStageStarted(Meridian59.Ogre.LoadingBarResourceGroupListener* a1, std.StdString* description)
    {
        ControllerUI.LoadingBar.WorldGeometryStageStarted(description);
    }

    internal unsafe static void OnWorldGeometryStageEnded(Meridian59.Ogre.LoadingBarResourceGroupListener* a1)
    {
        ControllerUI.LoadingBar.WorldGeometryStageEnded();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ShouldSkipObject(global::Ogre.Vector3* a1)
    {
        // No position is ever skipped, and a1 is not read.
        return false;
    }

    /// <summary>
    /// These MovableObject listener defaults do nothing, allow rendering to every camera and supply
    /// no shadow caster.
    /// </summary>
    internal unsafe static void OnObjectAttached(Ogre.MovableObject.Listener* a1, global::Ogre.MovableObject* movableObject)
    {
    }

    internal unsafe static void OnObjectDetached(Ogre.MovableObject.Listener* a1, global::Ogre.MovableObject* movableObject)
    {
    }

    internal unsafe static void OnObjectMoved(Ogre.MovableObject.Listener* a1, global::Ogre.MovableObject* movableObject)
    {
    }

    internal unsafe static void OnObjectUpdated(Ogre.MovableObject.Listener* a1, global::Ogre.MovableObject* movableObject)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CanRenderObjectToCamera(Ogre.MovableObject.Listener* a1, global::Ogre.MovableObject* movableObject, global::Ogre.Camera* camera)
    {
        return true;
    }

    internal unsafe static Ogre.ShadowCaster* GetShadowCaster(Ogre.MovableObject.Listener* a1, global::Ogre.MovableObject* movableObject)
    {
        return null;
    }

    /// <summary>
    /// The generic Ogre window listener defaults are empty, and closing is allowed.
    /// </summary>
    internal unsafe static void OnWindowResized(Ogre.WindowEventListener* a1, Ogre.RenderWindow* rw)
    {
    }

    internal unsafe static void OnWindowMoved(Ogre.WindowEventListener* a1, Ogre.RenderWindow* rw)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CanCloseWindow(Ogre.WindowEventListener* a1, Ogre.RenderWindow* rw)
    {
        return true;
    }

    internal unsafe static void OnWindowFocusGained(Ogre.WindowEventListener* a1, Ogre.RenderWindow* rw)
    {
    }

    internal unsafe static void OnWindowFocusLost(Ogre.WindowEventListener* a1, Ogre.RenderWindow* rw)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HandleKeyPressed(Meridian59.Ogre.OISKeyListener* a1, global::OIS.KeyEvent* arg)
    {
        // Key and mouse callbacks return whatever ControllerInput reports for the event; the
        // listener pointer a1 is not read.
        return ControllerInput.OISKeyboard_KeyPressed(arg);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HandleKeyReleased(Meridian59.Ogre.OISKeyListener* a1, global::OIS.KeyEvent* arg)
    {
        return ControllerInput.OISKeyboard_KeyReleased(arg);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HandleMouseMoved(Meridian59.Ogre.OISMouseListener* a1, global::OIS.MouseEvent* arg)
    {
        return ControllerInput.OISMouse_MouseMoved(arg);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HandleMousePressed(Meridian59.Ogre.OISMouseListener* a1, global::OIS.MouseEvent* arg, global::OIS.MouseButtonID id)
    {
        return ControllerInput.OISMouse_MousePressed(arg, id);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HandleMouseReleased(Meridian59.Ogre.OISMouseListener* a1, global::OIS.MouseEvent* arg, global::OIS.MouseButtonID id)
    {
        return ControllerInput.OISMouse_MouseReleased(arg, id);
    }

    internal unsafe static void DisposeWeatherParticleHandler(global::Meridian59.Ogre.WeatherParticleEventHandler* a1)
    {
        // The weather handler is disposed through its DoExpireEventHandler base, cast with no
        // offset.
        DisposeExpireHandler((ParticleUniverse.DoExpireEventHandler*)a1);
    }

    internal unsafe static ParticleUniverse.ParticleSystem** AllocateParticleSystemPointers(std.ParticleSystemAllocator* a1, ulong _Count)
    {
        // Uses the same 8-byte element size, overflow limit and 4096-byte split as
        // AllocateParticleHandlers.
        ulong _Bytes = _Count * 8uL;
        if (2305843009213693951uL < _Count)
        {
            _Bytes = ulong.MaxValue;
        }

        void* ptr;
        if (_Bytes >= 4096uL)
        {
            ptr = AllocateLargeBlock(_Bytes);
        }
        else if (_Bytes != 0uL)
        {
            ptr = @new(_Bytes);
        }
        else
        {
            ptr = null;
        }

        return (ParticleUniverse.ParticleSystem**)ptr;
    }

    /// <summary>
    /// Empty: the window pointers in the range are not touched.
    /// </summary>
    internal unsafe static void ClearWindowRange(std.WindowRange* a1, global::CEGUI.Window** _First, global::CEGUI.Window** _Last)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BeginMoveActionButtons(CEGUI.EventArgs* a1)
    {
        // While MovingWindow points at the action buttons window, that window is the one being
        // dragged. EndActionWindowMove sets it back to null.
        ControllerUI.MovingWindow = ControllerUI.ActionButtons.Window;
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool EndActionWindowMove(CEGUI.EventArgs* a1)
    {
        // Clears MovingWindow whatever it held, so any move in progress ends here, not only the
        // action buttons move.
        ControllerUI.MovingWindow = null;
        return true;
    }

    internal unsafe static CEGUI.Window* GetNamedWindow(CEGUI.Window* a1, CEGUI.String* name_path)
    {
        // The window is reinterpreted as a named element for the child lookup, and the result is
        // cast back to a window without a type check.
        return (CEGUI.Window*)GetChildElement((CEGUI.NamedElement*)a1, name_path);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HideActionWindow(CEGUI.EventArgs* a1)
    {
        // ShowActionWindow below is the counterpart that makes the same window visible.
        SetWindowVisible(ControllerUI.Actions.Window, false);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ShowActionWindow(CEGUI.EventArgs* a1)
    {
        SetWindowVisible(ControllerUI.Actions.Window, true);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DropAmountSelection(CEGUI.EventArgs* a1)
    {
        // Calls Drop on the amount dialog and always reports the event as handled.
        ControllerUI.Amount.Drop();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BeginMoveAvatarWindow(CEGUI.EventArgs* a1)
    {
        // Uses the same move pattern as the action buttons; EndAvatarWindowMove clears
        // MovingWindow.
        ControllerUI.MovingWindow = ControllerUI.Avatar.Window;
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool EndAvatarWindowMove(CEGUI.EventArgs* a1)
    {
        ControllerUI.MovingWindow = null;
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SelectPreviousWizardTab(CEGUI.EventArgs* a1)
    {
        CEGUI.TabControl* tabControl = ControllerUI.AvatarCreateWizard.TabControl;
        ulong selectedIndex = GetSelectedTabIndex(tabControl);
        // On the first tab (index 0) nothing is done, which also keeps selectedIndex - 1 from
        // wrapping to ulong.MaxValue.
        if (selectedIndex > 0uL)
        {
            SetSelectedTabAtIndex(tabControl, selectedIndex - 1uL);
        }

        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SwitchToShopMode(CEGUI.EventArgs* a1)
    {
        // Only the UI mode is changed; no window is touched directly here.
        OgreClient.Singleton.Data.UIMode = Meridian59.Common.Enums.UIMode.Shop;
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool RecalculateBuySum(CEGUI.EventArgs* a1)
    {
        // Recomputes the buy total each time the bound event fires.
        ControllerUI.Buy.CalculateSum();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CloseBuyWindow(CEGUI.EventArgs* a1)
    {
        // The buy data is hidden, then cleared with true, and ActivateRoot runs last.
        OgreClient.Singleton.Data.Buy.IsVisible = false;
        OgreClient.Singleton.Data.Buy.Clear(true);
        ControllerUI.ActivateRoot();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ConfirmPopupAccept(CEGUI.EventArgs* a1)
    {
        // The popup is hidden and the root activated before _RaiseConfirm. A confirm handler
        // therefore runs with the popup already closed, and a popup it reopens is not hidden again
        // here.
        SetPopupVisible(ControllerUI.ConfirmPopup.Window, false);
        ControllerUI.ActivateRoot();
        ControllerUI.ConfirmPopup._RaiseConfirm();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ConfirmPopupCancel(CEGUI.EventArgs* a1)
    {
        // Uses the same order as ConfirmPopupAccept, ending with _RaiseCancel.
        SetPopupVisible(ControllerUI.ConfirmPopup.Window, false);
        ControllerUI.ActivateRoot();
        ControllerUI.ConfirmPopup._RaiseCancel();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SendClaimShield(CEGUI.EventArgs* a1)
    {
        // Sends the claim-shield user command with true and reports the event as handled.
        OgreClient.Singleton.SendUserCommandClaimShield(true);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ClearGuildInfoWindow(CEGUI.EventArgs* a1)
    {
        // Both guild info and guild shield info are cleared before the root is activated.
        OgreClient.Singleton.Data.GuildInfo.Clear(true);
        OgreClient.Singleton.Data.GuildShieldInfo.Clear(true);
        ControllerUI.ActivateRoot();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HideGuildAskWindow(CEGUI.EventArgs* a1)
    {
        // Only visibility changes; the ask data itself is not cleared.
        OgreClient.Singleton.Data.GuildAskData.IsVisible = false;
        ControllerUI.ActivateRoot();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ResetGuildHallsWindow(CEGUI.EventArgs* a1)
    {
        // Clears, then hides; CloseGuildHallsWindow performs the same steps in the same order.
        OgreClient.Singleton.Data.GuildHallsInfo.Clear(true);
        OgreClient.Singleton.Data.GuildHallsInfo.IsVisible = false;
        ControllerUI.ActivateRoot();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CloseGuildHallsWindow(CEGUI.EventArgs* a1)
    {
        OgreClient.Singleton.Data.GuildHallsInfo.Clear(true);
        OgreClient.Singleton.Data.GuildHallsInfo.IsVisible = false;
        ControllerUI.ActivateRoot();
        return true;
    }

    /// <summary>
    /// These base ResourceGroupListener handlers are all empty; only the LoadingBar handlers above
    /// pass progress on.
    /// </summary>
    internal unsafe static void NotifyResourceGroupScriptingStarted(Ogre.ResourceGroupListener* a1, std.StdString* groupName, ulong scriptCount)
    {
    }

    /// <summary>
    /// skipThisScript is left unchanged, so the script is not skipped by this handler.
    /// </summary>
    internal unsafe static void NotifyScriptParseStarted(Ogre.ResourceGroupListener* a1, std.StdString* scriptName, bool* skipThisScript)
    {
    }

    internal unsafe static void NotifyScriptParseEnded(Ogre.ResourceGroupListener* a1, std.StdString* scriptName, [MarshalAs(UnmanagedType.U1)] bool skipped)
    {
    }

    internal unsafe static void NotifyResourceGroupInitStarted(Ogre.ResourceGroupListener* a1, std.StdString* groupName)
    {
    }

    internal unsafe static void NotifyResourceGroupInitialised(Ogre.ResourceGroupListener* a1, std.StdString* groupName, ulong resourceCount)
    {
    }

    internal unsafe static void NotifyResourceGroupLoadStarted(Ogre.ResourceGroupListener* a1, std.StdString* groupName)
    {
    }

    internal unsafe static void NotifyResourceGroupLoadEnded(Ogre.ResourceGroupListener* a1, std.StdString* groupName, ulong resourceCount)
    {
    }

    internal unsafe static void NotifyResourceLoaded(Ogre.ResourceGroupListener* a1, std.ResourceRef* resource)
    {
    }

    internal unsafe static void NotifyWorldGeometryStageStarted(Ogre.ResourceGroupListener* a1)
    {
    }

    internal unsafe static void NotifyWorldGeometryStageDescribed(Ogre.ResourceGroupListener* a1, std.StdString* description)
    {
    }

    internal unsafe static void NotifyWorldGeometryStageEnded(Ogre.ResourceGroupListener* a1)
    {
    }

    internal unsafe static void NotifyResourceGroupUnloaded(Ogre.ResourceGroupListener* a1, std.StdString* groupName)
    {
    }
}
