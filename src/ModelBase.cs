using System.ComponentModel;

namespace Meridian59.Data.Models
{
    /// <summary>
    /// Tells the GUI when a model's property changes; an empty name means all of them.
    /// </summary>
    internal abstract class ModelBase : INotifyPropertyChanged
    {
        private bool isVisible;

        public event PropertyChangedEventHandler PropertyChanged;

        internal bool IsVisible
        {
            get { return isVisible; }
            set { Set(ref isVisible, value, nameof(IsVisible)); }
        }

        /// <summary>
        /// Resets the data, not IsVisible.
        /// </summary>
        internal void Clear(bool RaiseChangedEvent)
        {
            ClearData();
            if (RaiseChangedEvent)
            {
                RaisePropertyChanged(string.Empty);
            }
        }

        protected virtual void ClearData()
        {
        }

        protected void Set<V>(ref V field, V value, string name)
        {
            field = value;
            RaisePropertyChanged(name);
        }

        private void RaisePropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
