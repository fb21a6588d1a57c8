/*
 * Modes of the client's GUI: none, or the shop at value 3.
 */
namespace Meridian59.Common.Enums
{
    internal enum UIMode
    {
        None = 0,
        Shop = 3
    }
}
