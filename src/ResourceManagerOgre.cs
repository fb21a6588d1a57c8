namespace Meridian59.Ogre
{
    // A type argument of SingletonClient; nothing calls a member of it.
    internal sealed class ResourceManagerOgre
    {
    }
}
