namespace Meridian59.Data.Models
{
    internal sealed class BuyItem
    {
        internal string Name { get; set; }

        internal uint Price { get; set; }

        // How many of the item the player chose to buy.
        internal uint Amount { get; set; }
    }
}
