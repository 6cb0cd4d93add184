namespace FA.UIFrameShared
{
    using FA.CommonUtil.Controls;
    using FA.ServiceClients;
    using System.Windows.Interop;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// ViewModel for Details window
    /// </summary>
    public class DetailsWindowViewModel : ModelBase
    {
        private bool mWrapText;
        private TextWrapping mTxtWrapping;

        /// <summary>
        /// Gets. Text Wrapping
        /// </summary>
        public TextWrapping TxtWrapping
        {
            get { return mTxtWrapping; }
            private set
            {
                mTxtWrapping = value;
                OnPropertyChanged("TxtWrapping");
            }
        }

        /// <summary>
        /// Gets or sets. Description text
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets. Wrap Text
        /// </summary>
        public bool WrapText
        {
            get { return mWrapText; }
            set
            {
                mWrapText = value;
                TxtWrapping = mWrapText ? TextWrapping.Wrap : TextWrapping.NoWrap;
            }
        }

        /// <summary>
        /// Constructor - Initialize description string
        /// </summary>
        /// <param name="detail">Description to be shown</param>
        public DetailsWindowViewModel(string detail)
        {
            Description = detail;
        }
    }
}
