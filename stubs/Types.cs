// Stand-ins for the native types of OGRE, CEGUI, ParticleUniverse, the C++ standard library and
// the C++/CLI runtime that the client only handles through pointers. They hold nothing here; the
// types that a stand-in keeps state in are declared beside that stand-in.
internal struct HINSTANCE__ { }

namespace Ogre
{
    internal struct BufferHandle { }
    internal struct Camera { }
    internal struct CompositorInstance { internal struct Listener { } }
    internal struct Exception { }
    internal struct FileNotFoundException { }
    internal struct FrameEvent { }
    internal struct IOException { }
    internal struct InternalErrorException { }
    internal struct InvalidCallException { }
    internal struct InvalidParametersException { }
    internal struct InvalidStateException { }
    internal struct ItemIdentityException { }
    internal struct MovableObject { internal struct Listener { } }
    internal struct PixelBox { }
    internal struct RawAllocator { }
    internal struct RenderWindow { }
    internal struct RenderingAPIException { }
    internal struct ResourceGroupListener { }
    internal struct RuntimeAssertionException { }
    internal struct ShadowCaster { }
    internal struct Texture { }
    internal struct UnimplementedException { }
    internal struct Vector3 { }
    internal struct WindowEventListener { }
}

namespace CEGUI
{
    internal struct AlreadyExistsException { }
    internal struct ElementBase { }
    internal struct ElementView { }
    internal struct Exception { }
    internal struct InvalidRequestException { }
    internal struct NamedElement { }
    internal struct Scheme { }
    internal struct StringHolder { }
    internal struct TabControl { }
    internal struct Window { }
}

namespace ParticleUniverse
{
    internal struct DoExpireEventHandler { }
    internal struct ParticleEventHandler { }
    internal struct ParticleSystem { }
}

namespace std
{
    internal struct IteratorState { }
    internal struct ListAllocator { }
    internal struct ListBase { }
    internal struct ListIterator { }
    internal struct ListNode { }
    internal struct ListSentinel { }
    internal struct MapAllocator { }
    internal struct MapBase { }
    internal struct MapHead { }
    internal struct MapNode { }
    internal struct MaterialRef { }
    internal struct ParticleHandlerAllocator { }
    internal struct ParticleHandlerRange { }
    internal struct ParticleSystemAllocator { }
    internal struct PointerHolder { }
    internal struct ResourceRef { }
    internal struct StringBuffer { }
    internal struct StringValue { internal struct _Bxty { } }
    internal struct TreeAllocator { }
    internal struct TreeBase { }
    internal struct TreeIterator { }
    internal struct TreeIteratorCopy { }
    internal struct TreeIteratorSource { }
    internal struct TreeNode { }
    internal struct TreeSentinel { }
    internal struct WindowRange { }

    // A std::string as this stand-in sees it: UTF-16 text and its length in chars.
    internal unsafe struct StdString
    {
        /// <summary>
        /// A real std::string holds 8-bit chars, so its length counts bytes, not UTF-16 chars.
        /// </summary>
        internal char* Text;
        internal ulong Length;
    }
}

namespace msclr.interop.details
{
    internal struct ManagedHandleHolder { }
}
