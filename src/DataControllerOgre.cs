using Meridian59.Common.Enums;
using Meridian59.Data.Models;

namespace Meridian59.Ogre
{
    /// <summary>
    /// The game data that the GUI shows, as the server's messages set it.
    /// </summary>
    internal sealed class DataControllerOgre
    {
        internal UIMode UIMode { get; set; }

        internal BuyInfo Buy { get; } = new BuyInfo();

        internal GuildInfo GuildInfo { get; } = new GuildInfo();

        internal GuildShieldInfo GuildShieldInfo { get; } = new GuildShieldInfo();

        internal GuildAskData GuildAskData { get; } = new GuildAskData();

        internal GuildHallsInfo GuildHallsInfo { get; } = new GuildHallsInfo();
    }
}
