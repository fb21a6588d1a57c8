namespace Meridian59.Ogre
{
    // A native listener that the hosts hand back to the callbacks in Module1; it holds no state.
    internal struct CompositorWhiteoutListener
    {
    }
}
