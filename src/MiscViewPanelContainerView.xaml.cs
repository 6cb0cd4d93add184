/*
 * A user control that hosts a NotifyingTabControl named MiscViews and exposes some of its state. A
 * TabStripPlacement property on the control is forwarded to the inner tab control through a
 * property-changed callback. When the DataContext is a view model that raises content visibility
 * changes, this control re-raises the event with itself as the parent argument. ContentCount
 * reports how many tabs the inner control holds.
 */
using System.Windows;
using System.Windows.Controls;
using FA.UIFrameShared.CustomControls;

namespace FA.UIFrameShared
{
    /// <summary>
    /// MiscViewPanelContainerView
    /// </summary>
    public partial class MiscViewPanelContainerView : UserControl, INotifyContentVisibilityChanged
    {
        #region Events

        /// <summary>
        /// Event raised when this userControl is visibile
        /// </summary>
        public event VisibilityChanged OnContentVisibilityChanged;
        #endregion
        
        #region Dependency Properties

        /// <summary>
        /// Dependency Properties
        /// </summary>
        public static DependencyProperty TabStripPlacementProperty = TabControl.TabStripPlacementProperty.AddOwner(typeof(MiscViewPanelContainerView), new PropertyMetadata(TabStripPlacementChanged));

      #endregion

        #region Construction / Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="MiscViewPanelContainerView"/> class.
        /// </summary>
        public MiscViewPanelContainerView()
        {
            // InitializeComponent creates MiscViews, which TabStripPlacementChanged relies on, so
            // it must run before any placement value is set.
            InitializeComponent();

            // The hook runs on each DataContext change, so view models assigned after construction
            // are picked up too.
            DataContextChanged += MiscViewPanelContainerView_DataContextChanged;
        }
        #endregion
        
        #region Dependency Properties

        /// <summary>
        /// Gets or sets the TabStripPlacement property.  This dependency property 
        /// indicates where to draw the tab strip for the items control.
        /// </summary>
        public Dock TabStripPlacement
        {
            // Reads and writes go through the property shared with TabControl, so setting it here
            // triggers the callback that copies it to the inner tab control.
            get { return (Dock)GetValue(TabStripPlacementProperty); }
            set { SetValue(TabStripPlacementProperty, value); }
        }

        #endregion
        
        #region Event Handlers
     
        /// <summary>
        /// MiscViewPanelContainerView_DataContextChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void MiscViewPanelContainerView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only a DataContext implementing INotifyContentVisibilityChanged is hooked; any other
            // object is ignored. The view model that is replaced is unhooked.
            INotifyContentVisibilityChanged oldViewModel = e.OldValue as INotifyContentVisibilityChanged;
            if (oldViewModel != null)
            {
                oldViewModel.OnContentVisibilityChanged -= MiscViewPanelContainerView_OnContentVisibilityChanged;
            }

            INotifyContentVisibilityChanged viewModel = DataContext as INotifyContentVisibilityChanged;

            if (viewModel != null)
            {
                viewModel.OnContentVisibilityChanged += MiscViewPanelContainerView_OnContentVisibilityChanged;
            }
        }

        /// <summary>
        /// Miscs the view panel container view_ on content visibility changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="parent">The parent.</param>
        private void MiscViewPanelContainerView_OnContentVisibilityChanged(object sender, object parent)
        {
            if (OnContentVisibilityChanged != null)
            {
                // The view model's sender is passed on, but the parent argument is replaced with
                // this control so listeners receive the hosting view.
                OnContentVisibilityChanged(sender, this);
            }
        }

        /// <summary>
        /// Called when [tab strip placement changed] by the DP system.
        /// </summary>
        /// <param name="sender">DependencyObject</param>
        /// <param name="e">DependencyProperyChangedEventArgs</param>
        private static void TabStripPlacementChanged(DependencyObject sender,
                                         DependencyPropertyChangedEventArgs e)
        {
            MiscViewPanelContainerView pv = sender as MiscViewPanelContainerView;
            // The callback is registered only for this owner type, so the sender is this control;
            // the new Dock value is copied straight onto the inner tab control.
            pv.MiscViews.TabStripPlacement = (Dock)e.NewValue;
        }
        #endregion

        //---------------------------------------------------------------------
        #region Public Properties

        /// <summary>
        /// Gets the number of content for this control
        /// </summary>
        /// <value>The content count.</value>
        public int ContentCount
        {
            get
            {
                int count = 0;
                // Returns 0 when the inner tab control or its items are missing; otherwise every
                // item counts as one tab.
                if(MiscViews != null
                    && MiscViews.Items != null)
                {
                    count = MiscViews.Items.Count;
                }
                return count;
            }
        }
        #endregion
    }
}
