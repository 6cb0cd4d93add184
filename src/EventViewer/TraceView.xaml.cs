/*
 * Shows trace entries in a data grid and keeps the newest entry in view. While the control is
 * loaded, it listens to the TraceViewModel's entry collection and scrolls to the last item of each
 * added batch, and GoToEnd does the same on demand. On each selection change, bring-into-view
 * requests on the grid's scroll presenter are marked handled, so selecting a row does not itself
 * scroll that presenter, and the view model's SelectedTraces follow the grid's selection.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace FA.UIFrameShared.EventViewer
{
    /// <summary>
    /// Interaction logic for TraceView.xaml
    /// </summary>
    public partial class TraceView : IEventView
    {
        public TraceView()
        {
            InitializeComponent();
            Loaded += TraceView_Loaded;
            Unloaded += TraceView_Unloaded;
            this.dgTrace.SelectionChanged += SelectionChanged;
        }

        /// <summary>
        /// Undoes the subscription made on Loaded. Both handlers act only when the DataContext is a
        /// TraceViewModel at that moment.
        /// </summary>
        void TraceView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is TraceViewModel)
            {
                TraceViewModel traceViewModel = DataContext as TraceViewModel;
                traceViewModel.TraceLoggerInfoCollection.CollectionChanged -= TraceLoggerInfoCollection_CollectionChanged;
            }
        }

        void TraceView_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is TraceViewModel)
            {
                TraceViewModel traceViewModel = DataContext as TraceViewModel;
                traceViewModel.TraceLoggerInfoCollection.CollectionChanged += TraceLoggerInfoCollection_CollectionChanged;
            }
        }

        public void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TraceViewModel traceViewModel = DataContext as TraceViewModel;
            if (traceViewModel != null)
                traceViewModel.SelectedTraces.ApplySelectionChange(e);

            ScrollContentPresenter presenter = DataGridHelper.GetVisualChild<ScrollContentPresenter>(this);
            if (presenter != null)
            {
                presenter.RequestBringIntoView -= OnRequestBringIntoView;
                presenter.RequestBringIntoView += OnRequestBringIntoView;
            }
        }

        private static void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        void TraceLoggerInfoCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                int count = e.NewItems.Count;
                if (count > 0)
                {
                    // UpdateLayout runs first so the grid has processed the newly added rows
                    // before ScrollIntoView looks for the last one; for example, a batch of three
                    // added entries scrolls to the third.
                    this.dgTrace.UpdateLayout();
                    this.dgTrace.ScrollIntoView(e.NewItems[count - 1]);
                }
            }
        }

        /// <summary>
        /// Scrolls to the final entry in the collection. With an empty collection or a DataContext
        /// that is not a TraceViewModel, it does nothing.
        /// </summary>
        public void GoToEnd()
        {
            if (DataContext is TraceViewModel)
            {
                TraceViewModel traceViewModel = DataContext as TraceViewModel;
                int count = traceViewModel.TraceLoggerInfoCollection.Count;
                if (count > 0)
                {
                    var itemToEnd = traceViewModel.TraceLoggerInfoCollection[count - 1];
                    this.dgTrace.UpdateLayout();
                    this.dgTrace.ScrollIntoView(itemToEnd);
                }
            }
        }
    }
}
