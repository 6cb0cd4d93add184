/*
 * A DockPanel that collapses itself when it has no visual children and reports visibility changes
 * through OnVisibilityChanged. It attaches to each added child that implements
 * INotifyContentVisibilityChanged and detaches from removed ones, so a child's content count can
 * drive this panel's visibility.
 */
using System.Windows;
using System.Windows.Controls;

namespace FA.UIFrameShared
{
    public class SplitGridContentElement : DockPanel
    {
        /// <summary>
        /// The new modifier hides the base property. Only assignments made through this type raise
        /// OnVisibilityChanged; setting Visibility through a UIElement reference does not.
        /// </summary>
        public new Visibility Visibility
        {
            get
            {
                return base.Visibility;
            }
            set
            {
                base.Visibility = value;

                if (OnVisibilityChanged != null)
                {
                    OnVisibilityChanged(this, null);
                }
            }
        }

        public event VisibilityChanged OnVisibilityChanged;


        // this is required so that "Misc" toggle button gets enabled
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);


            INotifyContentVisibilityChanged removed = visualRemoved as INotifyContentVisibilityChanged;
            if (removed != null)
            {
                removed.OnContentVisibilityChanged -= new VisibilityChanged(SplitGridContentElement_OnContentVisibilityChanged);
            }

            INotifyContentVisibilityChanged n = visualAdded as INotifyContentVisibilityChanged;
            if (n != null)
            {
                n.OnContentVisibilityChanged += new VisibilityChanged(SplitGridContentElement_OnContentVisibilityChanged);
            }

            // Zero children gives Collapsed, otherwise Visible. The value is set on the base
            // property, so no event is raised here.
            base.Visibility = VisualChildrenCount < 1 ? Visibility.Collapsed : Visibility.Visible;
        }

        void SplitGridContentElement_OnContentVisibilityChanged(object sender, object parent)
        {
            // With no listener attached, a child's change is ignored entirely, including this
            // panel's own visibility update.
            if (OnVisibilityChanged != null)
            {
                INotifyContentVisibilityChanged n = sender as INotifyContentVisibilityChanged;
                if (n != null)
                {
                    if (n.ContentCount > 0)
                    {
                        base.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        base.Visibility = Visibility.Collapsed;
                    }
                }

                // Passes the child as the sender and this panel as the parent argument.
                OnVisibilityChanged(sender, this);
            }
        }
    }
}
