/*
 * Holds a guild shield's two colours and its design as bytes; each setter stores the value and
 * raises PropertyChanged under its property name, even when the value is unchanged.
 */
namespace Meridian59.Data.Models
{
    internal sealed class GuildShieldInfo : ModelBase
    {
        private byte color1;
        private byte color2;
        private byte design;

        internal byte Color1
        {
            get { return color1; }
            set { Set(ref color1, value, nameof(Color1)); }
        }

        internal byte Color2
        {
            get { return color2; }
            set { Set(ref color2, value, nameof(Color2)); }
        }

        internal byte Design
        {
            get { return design; }
            set { Set(ref design, value, nameof(Design)); }
        }

        /// <summary>
        /// Fields are zeroed directly, so no per-property events fire.
        /// </summary>
        protected override void ClearData()
        {
            color1 = 0;
            color2 = 0;
            design = 0;
        }
    }
}
