using System.ComponentModel;

namespace FA.CommonUtil.Controls
{
    /// <summary>
    /// Base of the view models: tells bound views that a property has changed.
    /// </summary>
    public abstract class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
