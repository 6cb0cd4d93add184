/*
 * Makes a vertical StackPanel of Expanders behave as an accordion by resizing the other open
 * expanders whenever one of them expands. OnInitialized hooks the Expanded event of each Expander
 * child. The handler then counts the open expanders and divides the panel height left over after
 * the newly opened one, less a fixed 90, among them. That height is assigned only to the other
 * open expanders.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FA.UIFrameShared.CustomControls
{   
    /// <summary>
    /// Modified Accordion class
    /// </summary>
    public class Accordion : StackPanel
    {
        /// <summary>
        /// Initializes static members of the <see cref="Accordion"/> class.
        /// </summary>
        static Accordion()
        {
            // A theme style keyed on the Accordion type is picked up as this panel's default style
            // instead of the StackPanel one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Accordion), new FrameworkPropertyMetadata(typeof(Accordion)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Accordion"/> class.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);          
            // The handlers are attached once, after the base initialization, so only Expanders
            // already in Children at this point take part; Expanders added later are never
            // subscribed.
            InitializeAccordion();
        }

        /// <summary>
        /// Initializes the accordion.
        /// </summary>
        protected void InitializeAccordion()
        {
            foreach (UIElement element in Children)
            {
                Expander expander = element as Expander;
                if (expander != null)
                {
                    expander.Expanded += SelectedExpander_Expanded;
                }
            }
        }

        /// <summary>
        /// Called When Selected Expander Expanded
        /// </summary>
        /// <param name="sender">The Sender Object</param>
        /// <param name="e">The Event Args</param>
        private void SelectedExpander_Expanded(object sender, RoutedEventArgs e)
        {
            // The sender is the Expander whose Expanded event fired; the handler is only attached
            // to direct Expander children.
            Expander expanded = sender as Expander;
            Expander expander   = null;
            ContentPresenter cp = null;
            double headerHeight = 0;
            int expandedCount   = 0;

            if (expanded != null)
            {
                foreach (UIElement element in Children)
                {
                    expander = element as Expander;
                    if (expander != null && expander != expanded)
                    {
                        if (expander.IsExpanded)
                        {
                            cp = expander.Template.FindName("ExpanderSite", expander) as ContentPresenter;
                            if (cp != null)
                                headerHeight -= cp.ActualHeight;
                        }
                        headerHeight += expander.ActualHeight;
                    }

                    // The count includes the newly expanded sender, because IsExpanded is already
                    // true when Expanded fires, so it is at least 1 for an open sender.
                    if (expander != null && expander.IsExpanded)
                        expandedCount++;    
                }

                // Worked example: panel 600 high, newly expanded one 200 high, two open in total,
                // gives (600 - 200 - 90) / 2 = 155 for each other open expander; a panel too low for
                // that gives them no height rather than a negative one.
                double otherExpanderHeight = Math.Max(0, ((this.ActualHeight - expanded.ActualHeight) - 90) / expandedCount);
                if (expanded.IsExpanded)
                {
                    // Resizing only happens when the expander's template has a part named
                    // ExpanderSite; with any other template nothing is resized.
                    cp = expanded.Template.FindName("ExpanderSite", expanded) as ContentPresenter;
                    if (cp != null)
                    {
                        foreach (UIElement element in Children)
                        {
                            if (element is Expander)
                            {
                                expander = element as Expander;
                                if (expander.IsExpanded && expander != expanded)
                                {
                                    // The sender keeps its own height and only the other open
                                    // expanders get a fixed Height; collapsing an expander is not
                                    // handled here, so heights set earlier stay in place.
                                    expander.Height = otherExpanderHeight;
                                }                                   
                            }                               
                        }
                    }
                }            
            }
        }
    }
}
