/*
 * Holds the names of guild halls; clearing the model empties the list but leaves IsVisible as it
 * was.
 */
using System.Collections.Generic;

namespace Meridian59.Data.Models
{
    internal sealed class GuildHallsInfo : ModelBase
    {
        internal List<string> HallNames { get; } = new List<string>();

        protected override void ClearData()
        {
            HallNames.Clear();
        }
    }
}
