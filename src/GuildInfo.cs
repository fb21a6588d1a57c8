/*
 * Holds a guild's name and member list; setting the name raises PropertyChanged, while clearing
 * resets both without it.
 */
using System.Collections.Generic;

namespace Meridian59.Data.Models
{
    internal sealed class GuildInfo : ModelBase
    {
        private string guildName = "";

        internal string GuildName
        {
            get { return guildName; }
            set { Set(ref guildName, value, nameof(GuildName)); }
        }

        internal List<string> Members { get; } = new List<string>();

        protected override void ClearData()
        {
            // Writes the field rather than GuildName, so no GuildName event fires; Clear's
            // empty-name event covers it when asked for.
            guildName = "";
            Members.Clear();
        }
    }
}
