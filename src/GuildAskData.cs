namespace Meridian59.Data.Models
{
    // A guild's request to the player; it holds no data beside IsVisible.
    internal sealed class GuildAskData : ModelBase
    {
    }
}
