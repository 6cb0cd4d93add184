/*
 * Manages an ordered set of side panels and shows at most one of them at a time, reporting
 * visibility changes through OnContentVisibilityChanged. Panels enter collapsed through
 * AddPanelToContainer or InsertPanelToContainer, and selecting one through SelectedPanel collapses
 * all the others and shows it. The change handler on the lazily created collection subscribes each
 * added panel's close/unpin event. Close is routed to RemovePanelFromContainer, while Unpin
 * collapses the panel and clears the index. OnContentVisibilityChanged receives either a panel's
 * Content or this container as its sender.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;

namespace FA.UIFrameShared
{
    public class MiscViewPanelContainerViewModel : FA.CommonUtil.Controls.ModelBase, INotifyContentVisibilityChanged
    {
        private MiscViewPanelCollection mMiscViewPanels;
        private MiscViewPanel mSelectedPanel = null;
        private Int32 mSelectedIndex;

        /// <summary>
        /// Collapsed when the container holds no panels. The collection handler raises a change
        /// notice for this property after every add or remove.
        /// </summary>
        public Visibility PanelContainerVisible
        {
            get
            {
                var retValue = Visibility.Visible;
                if (this.MiscViewPanels.Count < 1)
                {
                    retValue = Visibility.Collapsed;
                }
                return retValue;
            }
        }

        public Int32 SelectedPanelIndex
        {
            get
            {
                return mSelectedIndex;
            }
            // The value is stored before the range check, so an index at or past Count is kept but
            // raises no notifications. For -1, listeners get this container as the sender; for any
            // other index, they get the selected panel's Content.
            set
            {
                this.mSelectedIndex = value;

                if (this.mSelectedIndex >= this.MiscViewPanels.Count)
                {
                    return;
                }

                OnPropertyChanged("SelectedPanelIndex");

                if ((OnContentVisibilityChanged != null))
                {
                    if (this.mSelectedIndex != -1)
                    {
                        OnContentVisibilityChanged(this.MiscViewPanels[this.mSelectedIndex].Content, null);
                        return;
                    }

                    OnContentVisibilityChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Created on first access, which is also when the change handler that wires each panel's
        /// close/unpin event is attached.
        /// </summary>
        public MiscViewPanelCollection MiscViewPanels
        {
            get
            {
                if (null == this.mMiscViewPanels)
                {
                    this.mMiscViewPanels = new MiscViewPanelCollection();
                    this.mMiscViewPanels.CollectionChanged += new NotifyCollectionChangedEventHandler(mMiscViewPanels_CollectionChanged);
                }
                return this.mMiscViewPanels;
            }
        }

        public MiscViewPanel SelectedPanel
        {
            get
            {
                return this.mSelectedPanel;
            }
            set
            {
                this.mSelectedPanel = value;
                OnPropertyChanged("SelectedPanel");

                // Collapses every panel and then shows only the new selection. A null value leaves
                // all visibilities untouched.
                this.CollapseUnselectedPanels();

                if ((value != null) && (OnContentVisibilityChanged != null))
                {
                    OnContentVisibilityChanged(value.Content, null);
                }
            }
        }

        /// <summary>
        /// After removal, the previous index is kept if it is still valid and otherwise moved back
        /// by one. For example, with panels A, B, C and index 2, removing C leaves Count at 2, so
        /// index 1 and panel B become selected. Nothing is reselected when the index was -1 or when
        /// no panels remain.
        /// </summary>
        public void RemovePanelFromContainer(MiscViewPanel panel)
        {
            if ((panel != null) && (this.MiscViewPanels != null) && this.MiscViewPanels.Contains(panel))
            {
                int oldindex = this.SelectedPanelIndex;
                this.MiscViewPanels.Remove(panel);

                if ((-1 < oldindex) && (0 < this.MiscViewPanels.Count))
                {
                    var newIndex = ((oldindex > (this.MiscViewPanels.Count - 1)) ? (oldindex - 1) : oldindex);
                    SelectedPanelIndex = newIndex;

                    if (SelectedPanelIndex > -1)
                    {
                        this.SelectedPanel = this.MiscViewPanels[this.SelectedPanelIndex];
                    }
                }
            }
        }

        /// <summary>
        /// New panels start collapsed, and a panel already present is ignored, so the same panel
        /// never appears twice.
        /// </summary>
        public void AddPanelToContainer(MiscViewPanel panel)
        {
            if ((panel != null) && (this.MiscViewPanels != null) && (!this.MiscViewPanels.Contains(panel)))
            {
                this.MiscViewPanels.Add(panel);
                panel.Content.Visibility = Visibility.Collapsed;
            }
        }

        public void InsertPanelToContainer(int index, MiscViewPanel panel)
        {
            if ((panel != null) && (this.MiscViewPanels != null) && (!this.MiscViewPanels.Contains(panel)))
            {
                // An index at or past Count appends instead of inserting; for example, index 5
                // with three panels adds a fourth panel at the end.
                if (index < this.MiscViewPanels.Count)
                {
                    this.MiscViewPanels.Insert(index, panel);
                }
                else
                {
                    this.MiscViewPanels.Add(panel);
                }

                panel.Content.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Only the first item in NewItems or OldItems is handled. The container-level notice, with
        /// this container as the sender, fires when the first panel arrives (Count becomes 1) or
        /// when the last one leaves (Count becomes 0).
        /// </summary>
        private void mMiscViewPanels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if ((e.NewItems != null)
                && (e.NewItems.Count > 0))
            {
                MiscViewPanel miscViewPanel = e.NewItems[0] as MiscViewPanel;
                if (miscViewPanel != null)
                {
                    miscViewPanel.OnMiscViewCloseUnpinEvent += new OnMiscViewCloseUnpin(panel_OnMiscViewCloseUnpinEvent);
                    if (this.MiscViewPanels.Count == 1 && OnContentVisibilityChanged != null)
                    {
                        OnContentVisibilityChanged(this, null);
                    }
                    OnPropertyChanged("PanelContainerVisible");
                }
            }

            if ((e.Action == NotifyCollectionChangedAction.Remove)
                && (e.OldItems != null)
                && (e.OldItems.Count > 0))
            {
                MiscViewPanel miscViewPanel = e.OldItems[0] as MiscViewPanel;
                if (miscViewPanel != null)
                {
                    // Detaching here means a removed panel's close/unpin events no longer reach
                    // this container.
                    miscViewPanel.OnMiscViewCloseUnpinEvent -= new OnMiscViewCloseUnpin(panel_OnMiscViewCloseUnpinEvent);
                }
                if (this.MiscViewPanels.Count == 0 && OnContentVisibilityChanged != null)
                {
                    OnContentVisibilityChanged(this, null);
                }
                OnPropertyChanged("PanelContainerVisible");
            }

            OnPropertyChanged("PanelContainerVisible");
        }

        private void panel_OnMiscViewCloseUnpinEvent(MiscViewEventArgs args)
        {
            if (args != null)
            {
                switch (args.EventType)
                {
                    case MiscViewEventType.Close:
                        {
                            //remove panel from panel container
                            if ((args.MiscView != null) && (this.MiscViewPanels.Contains(args.MiscView)))
                            {
                                RemovePanelFromContainer(args.MiscView);
                            }
                        }
                        break;
                    case MiscViewEventType.Unpin:
                        {
                            if ((args.MiscView != null) && (this.MiscViewPanels.Contains(args.MiscView)))
                            {
                                // The unpinned panel is collapsed and the index cleared. Because
                                // the panel is still in the list, Count is at least 1, so
                                // assigning -1 raises the SelectedPanelIndex notice and a
                                // container-level visibility event before the panel-level event
                                // below.
                                args.MiscView.Content.Visibility = Visibility.Collapsed;
                                SelectedPanelIndex = -1;

                                if ((OnContentVisibilityChanged != null))
                                {
                                    OnContentVisibilityChanged(args.MiscView.Content, null);
                                }
                            }
                        }
                        break;
                }
            }
        }

        public event VisibilityChanged OnContentVisibilityChanged;

        public int ContentCount
        {
            get
            {
                return this.MiscViewPanels.Count;
            }
        }

        private void CollapseUnselectedPanels()
        {
            if ((this.SelectedPanel != null) && (this.MiscViewPanels != null))
            {
                foreach (var panel in this.MiscViewPanels)
                {
                    panel.Content.Visibility = Visibility.Collapsed;
                }

                this.SelectedPanel.Content.Visibility = Visibility.Visible;
            }
        }
    }
}
