/*
 * Holds the items of a buy offer; clearing the model empties the list.
 */
using System.Collections.Generic;

namespace Meridian59.Data.Models
{
    internal sealed class BuyInfo : ModelBase
    {
        internal List<BuyItem> Items { get; } = new List<BuyItem>();

        protected override void ClearData()
        {
            Items.Clear();
        }
    }
}
