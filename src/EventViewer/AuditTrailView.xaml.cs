/*
 * Shows audit-trail entries in a data grid and keeps the newest entry in view. When the view
 * loads, it subscribes to the view model's entry collection, and on every Add it scrolls to the
 * last added item. When the view unloads, it drops that subscription. GoToEnd scrolls to the
 * collection's last item on demand. Selecting a row hooks the grid's scroll presenter so that its
 * bring-into-view requests are swallowed.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace FA.UIFrameShared.EventViewer
{
	/// <summary>
	/// Interaction logic for AuditTrailView.xaml
	/// </summary>
	public partial class AuditTrailView : UserControl, IEventView
	{
        public AuditTrailView()
		{
            InitializeComponent();
            // loadedイベント、unloadedイベント追加
            this.Loaded += new RoutedEventHandler(AuditTrailView_Loaded);
            // Loaded and Unloaded are paired so the collection handler is attached while the view
            // is shown and removed when it leaves; both steps act only if DataContext is an
            // AuditTrailViewModel at that moment.
            this.Unloaded += new RoutedEventHandler(AuditTrailView_Unloaded);

            // データグリッドコントロールの行選択イベント追加
            dgAuditTrail.SelectionChanged += new SelectionChangedEventHandler(SelectionChanged);
        }

        // 選択アイテムが切り替わったときに発生
        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The view model's SelectedAudits follow the grid's selection.
            AuditTrailViewModel viewModel = this.DataContext as AuditTrailViewModel;
            if (viewModel != null)
            {
                viewModel.SelectedAudits.ApplySelectionChange(e);
            }

            // The presenter is looked up again on each selection change; when none is found,
            // nothing is hooked.
            ScrollContentPresenter scrollContentPresenter = DataGridHelper.GetVisualChild<ScrollContentPresenter>(this);
            if (null != scrollContentPresenter)
            {
                scrollContentPresenter.RequestBringIntoView -= new RequestBringIntoViewEventHandler(OnRequestBringIntoView);
                scrollContentPresenter.RequestBringIntoView += new RequestBringIntoViewEventHandler(OnRequestBringIntoView);
            }
        }
        
        /// <summary>
        /// 表示要求を処理済みにする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Marking the request handled keeps it from being acted on further up the tree, so
            // selecting a row does not make the surrounding scroller jump to it.
            e.Handled = true;
        }

        /// <summary>
        /// ビューがアンロードされるタイミングでコレクション変更イベントを開放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AuditTrailView_Unloaded(object sender, RoutedEventArgs e)
        {
            // DataContextがAuditTrailViewModelならば
            if (this.DataContext is AuditTrailViewModel)
            {
                // AuditTrailViewModelに変換
                AuditTrailViewModel viewModel = this.DataContext as AuditTrailViewModel;
                // コレクション変更イベント解除
                viewModel.AuditTrailLoggerInfoCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(AuditTrailLoggerInfoCollection_CollectionChanged); 
            }
        }

        /// <summary>
        /// AuditTrailのビューがロードされるときに、コレクション変更イベントを取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AuditTrailView_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContextがAuditTrailViewModelならば
            if (this.DataContext is AuditTrailViewModel)
            {
                // AuditTrailViewModelに変換
                AuditTrailViewModel viewModel = this.DataContext as AuditTrailViewModel;
                // コレクション変更イベント追加
                viewModel.AuditTrailLoggerInfoCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(AuditTrailLoggerInfoCollection_CollectionChanged); 
            }
        }

        /// <summary>
        /// コレクション変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AuditTrailLoggerInfoCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // 変更がAddだったとき
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // 追加されたアイテムがあるならば
                if (e.NewItems != null)
                {
                    // Only Add actions are acted on; a batch of three new entries, for example,
                    // gives count 3 and scrolls to NewItems[2], the last one added.
                    int count = e.NewItems.Count;
                    // アイテムの最後を表示する
                    if (count > 0)
                    {
                        // The layout pass runs first so the grid has taken the new rows into
                        // account before it is asked to scroll to one of them.
                        dgAuditTrail.UpdateLayout();
                        dgAuditTrail.ScrollIntoView(e.NewItems[count - 1]);
                    }

                }
            }
        }

        /// <summary>
        /// ViewModelによって指令を受けて、最後の行まで移動
        /// </summary>
        public void GoToEnd()
        {
            // DataContextがAuditTrailViewModelならば
            if (this.DataContext is AuditTrailViewModel)
            {
                // AuditTrailViewModelに変換
                AuditTrailViewModel viewModel = this.DataContext as AuditTrailViewModel;
                // 最後の行まで移動
                int count = viewModel.AuditTrailLoggerInfoCollection.Count;
                // With an empty collection nothing happens; with five entries count is 5 and the
                // item at index 4 is brought into view.
                if (count > 0)
                {
                    object item = viewModel.AuditTrailLoggerInfoCollection[count - 1];
                    dgAuditTrail.UpdateLayout();
                    dgAuditTrail.ScrollIntoView(item);
                }
            }
        }
	}
}
