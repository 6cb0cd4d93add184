/*
 * A templated control that shows top and bottom content in a three-row grid, with rows 0 and 2
 * holding the contents and a draggable splitter. OnApplyTemplate finds the grid and splitter parts
 * and hooks their events, and the grid's Loaded event sets mIsInitialized once the grid has
 * exactly three rows. Until then, every layout helper does nothing. Later size changes, splitter
 * drags and content visibility changes rewrite TopHeight and BottomHeight, and the shared property
 * callback copies these into the row definitions. The handlers share the cached row heights
 * mTopHeight and mBottomHeight, which GetActualGridLengths refreshes after each layout change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace FA.UIFrameShared
{
    /// <summary>
    /// The template must provide a Grid and a GridSplitter with these names; without them the
    /// fields stay null and no layout handlers are attached.
    /// </summary>
    [TemplatePart(Name = "PART_SplitGrid", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_RowSplitter", Type = typeof(GridSplitter))]
    public class RowSplitGrid : Control
    {
        /// <summary>
        /// True only after the template grid has loaded with exactly three rows; every method that
        /// indexes RowDefinitions[0] or [2] checks it first.
        /// </summary>
        private bool mIsInitialized = false;

        /// <summary>
        /// Last measured actual heights of rows 0 and 2, used to restore fixed pixel sizes and as
        /// input to SetProportional.
        /// </summary>
        private double mTopHeight = 0.0;
        private double mBottomHeight = 0.0;
        /// <summary>
        /// Copies of the MinTopHeight and MinBottomHeight values taken in OnApplyTemplate, kept
        /// because SplitGrid_Loaded resets both properties to zero.
        /// </summary>
        private double mMinTopHeight = 0.0;
        private double mMinBottomHeight = 0.0;
        private double mMaxBottomHeight = 0.0;

        private Grid mSplitGrid;
        private System.Windows.Controls.GridSplitter mSplitter;

        //Dependency properties
        public static DependencyProperty MaxBottomHeightProperty = DependencyProperty.Register("MaxBottomHeight", typeof(double), typeof(RowSplitGrid), new PropertyMetadata(-1.0, new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        public static DependencyProperty MinTopHeightProperty = DependencyProperty.Register("MinTopHeight", typeof(double), typeof(RowSplitGrid), new PropertyMetadata(0.0, new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        public static DependencyProperty MinBottomHeightProperty = DependencyProperty.Register("MinBottomHeight", typeof(double), typeof(RowSplitGrid), new PropertyMetadata(0.0, new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        /// <summary>
        /// Both row heights start as Auto until a layout handler replaces them.
        /// </summary>
        public static DependencyProperty TopHeightProperty = DependencyProperty.Register("TopHeight", typeof(GridLength), typeof(RowSplitGrid), new PropertyMetadata(new GridLength(1.0, GridUnitType.Auto), new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        public static DependencyProperty BottomHeightProperty = DependencyProperty.Register("BottomHeight", typeof(GridLength), typeof(RowSplitGrid), new PropertyMetadata(new GridLength(1.0, GridUnitType.Auto), new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        public static DependencyProperty TopContentProperty = DependencyProperty.Register("TopContent", typeof(SplitGridContentElement), typeof(RowSplitGrid), new PropertyMetadata(new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        public static DependencyProperty BottomContentProperty = DependencyProperty.Register("BottomContent", typeof(SplitGridContentElement), typeof(RowSplitGrid), new PropertyMetadata(new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        public static DependencyProperty SplitterVisibilityProperty = DependencyProperty.Register("SplitterVisibility", typeof(Visibility), typeof(RowSplitGrid), new PropertyMetadata(Visibility.Visible, new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        public static DependencyProperty SplitterThicknessProperty = DependencyProperty.Register("SplitterThickness", typeof(double), typeof(RowSplitGrid), new PropertyMetadata(3.0, new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        public static DependencyProperty SplitterBackgroundProperty = DependencyProperty.Register("SplitterBackground", typeof(Brush), typeof(RowSplitGrid), new PropertyMetadata(new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));

        public static DependencyProperty TopVerticalScrollProperty = DependencyProperty.Register("TopVerticalScroll", typeof(System.Windows.Controls.ScrollBarVisibility), typeof(RowSplitGrid), new PropertyMetadata(ScrollBarVisibility.Disabled, new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        public static DependencyProperty TopHorizontalScrollProperty = DependencyProperty.Register("TopHorizontalScroll", typeof(System.Windows.Controls.ScrollBarVisibility), typeof(RowSplitGrid), new PropertyMetadata(ScrollBarVisibility.Disabled, new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        public static DependencyProperty BottomVerticalScrollProperty = DependencyProperty.Register("BottomVerticalScroll", typeof(System.Windows.Controls.ScrollBarVisibility), typeof(RowSplitGrid), new PropertyMetadata(ScrollBarVisibility.Disabled, new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));
        public static DependencyProperty BottomHorizontalScrollProperty = DependencyProperty.Register("BottomHorizontalScroll", typeof(System.Windows.Controls.ScrollBarVisibility), typeof(RowSplitGrid), new PropertyMetadata(ScrollBarVisibility.Disabled, new PropertyChangedCallback(RowSplitGrid_PropertyChanged)));

        /// <summary>
        /// Provides a ctro for the RowSplitGrid class
        /// </summary>
        static RowSplitGrid()
        {
            // Points the default style key at this type, so the theme style for RowSplitGrid
            // supplies the template with the named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RowSplitGrid), new FrameworkPropertyMetadata(typeof(RowSplitGrid)));
        }

        public double SplitterThickness
        {
            get { return (double)GetValue(RowSplitGrid.SplitterThicknessProperty); }
            set { SetValue(RowSplitGrid.SplitterThicknessProperty, value); }
        }

        public double MaxBottomHeight
        {
            get { return (double)GetValue(RowSplitGrid.MaxBottomHeightProperty); }
            set { SetValue(RowSplitGrid.MaxBottomHeightProperty, value); }
        }

        public double MinTopHeight
        {
            get { return (double)GetValue(RowSplitGrid.MinTopHeightProperty); }
            set { SetValue(RowSplitGrid.MinTopHeightProperty, value); }
        }

        public double MinBottomHeight
        {
            get { return (double)GetValue(RowSplitGrid.MinBottomHeightProperty); }
            set { SetValue(RowSplitGrid.MinBottomHeightProperty, value); }
        }

        public GridLength TopHeight
        {
            get { return (GridLength)GetValue(RowSplitGrid.TopHeightProperty); }
            set { SetValue(RowSplitGrid.TopHeightProperty, value); }
        }

        public GridLength BottomHeight
        {
            get { return (GridLength)GetValue(RowSplitGrid.BottomHeightProperty); }
            set { SetValue(RowSplitGrid.BottomHeightProperty, value); }
        }

        public SplitGridContentElement TopContent
        {
            get { return (SplitGridContentElement)GetValue(RowSplitGrid.TopContentProperty); }
            set { SetValue(RowSplitGrid.TopContentProperty, value); }
        }

        public SplitGridContentElement BottomContent
        {
            get { return (SplitGridContentElement)GetValue(RowSplitGrid.BottomContentProperty); }
            set { SetValue(RowSplitGrid.BottomContentProperty, value); }
        }

        public Visibility SplitterVisibility
        {
            get { return (Visibility)GetValue(RowSplitGrid.SplitterVisibilityProperty); }
            set { SetValue(RowSplitGrid.SplitterVisibilityProperty, value); }

        }

        public Brush SplitterBackground
        {
            get { return (Brush)GetValue(RowSplitGrid.SplitterBackgroundProperty); }
            set { SetValue(RowSplitGrid.SplitterBackgroundProperty, value); }
        }

        public ScrollBarVisibility TopVerticalScroll
        {
            get { return (ScrollBarVisibility)GetValue(RowSplitGrid.TopVerticalScrollProperty); }
            set { SetValue(RowSplitGrid.TopVerticalScrollProperty, value); }
        }

        public ScrollBarVisibility TopHorizontalScroll
        {
            get { return (ScrollBarVisibility)GetValue(RowSplitGrid.TopHorizontalScrollProperty); }
            set { SetValue(RowSplitGrid.TopHorizontalScrollProperty, value); }
        }

        public ScrollBarVisibility BottomVerticalScroll
        {
            get { return (ScrollBarVisibility)GetValue(RowSplitGrid.BottomVerticalScrollProperty); }
            set { SetValue(RowSplitGrid.BottomVerticalScrollProperty, value); }
        }

        public ScrollBarVisibility BottomHorizontalScroll
        {
            get { return (ScrollBarVisibility)GetValue(RowSplitGrid.BottomHorizontalScrollProperty); }
            set { SetValue(RowSplitGrid.BottomHorizontalScrollProperty, value); }
        }

        /// <summary>
        /// When a control template is applied (during load or when switching themes)
        /// locate the related Grid and Splitter elements and internally subscribe 
        /// to required events.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (this.Template != null)
            {
                // FindName resolves names within this control's template instance; a missing or
                // differently typed part yields null.
                this.mSplitter = this.Template.FindName("PART_RowSplitter", this) as GridSplitter;

                if (this.mSplitter != null)
                {
                    this.mSplitter.DragStarted += Splitter_DragStarted;
                    this.mSplitter.DragCompleted += Splitter_DragCompleted;
                }

                this.mSplitGrid = this.Template.FindName("PART_SplitGrid", this) as Grid;

                if (this.mSplitGrid != null)
                {
                    this.mSplitGrid.Loaded += SplitGrid_Loaded;
                    this.mSplitGrid.SizeChanged += SplitGrid_SizeChanged;
                    this.mMinBottomHeight = this.MinBottomHeight;
                }

                if (this.TopContent != null)
                {
                    // Removing the handler before adding it keeps a single subscription when the
                    // template is applied again, for example on a theme switch.
                    this.TopContent.OnVisibilityChanged -= TopContent_OnVisibilityChanged;
                    this.TopContent.OnVisibilityChanged += TopContent_OnVisibilityChanged;
                }

                if (this.BottomContent != null)
                {
                    this.BottomContent.OnVisibilityChanged -= BottomContent_OnVisibilityChanged;
                    this.BottomContent.OnVisibilityChanged += BottomContent_OnVisibilityChanged;
                }

                // Captured here, before SplitGrid_Loaded zeroes the properties, so splitter drags
                // can impose them again later.
                this.mMinBottomHeight = this.MinBottomHeight;
                this.mMinTopHeight = this.MinTopHeight;

                // Only applies when the template is reapplied after load: if the last bottom
                // height is below its minimum, the splitter is hidden.
                if (this.mIsInitialized && this.mBottomHeight < this.mMinBottomHeight)
                {
                    this.SplitterVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Gets the lengths of the top and bottom controls
        /// </summary>
        private void GetActualGridLengths()
        {
            if (this.mIsInitialized)
            {
                // Rows 0 and 2 are the content rows; index 1 is skipped.
                this.mTopHeight = this.mSplitGrid.RowDefinitions[0].ActualHeight;
                this.mBottomHeight = this.mSplitGrid.RowDefinitions[2].ActualHeight;
            }
        }

        /// <summary>
        /// Sets the minimum heigth of both controls
        /// Needed at some points to draw them correctly.
        /// </summary>
        private void SetMinHeights()
        {
            if (this.mIsInitialized)
            {
                this.MinTopHeight = this.mMinTopHeight;
                this.MinBottomHeight = this.mMinBottomHeight;
            }
        }

        /// <summary>
        /// Event raised when the splitter drag have started
        /// </summary>
        private void Splitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            // The cached minimum holds only while the user is dragging; Splitter_DragCompleted
            // sets MinBottomHeight back to zero.
            this.MinBottomHeight = this.mMinBottomHeight;
        }

        /// <summary>
        /// Event fired when the bottom element visibility changes
        /// </summary>
        private void BottomContent_OnVisibilityChanged(object sender, object parent)
        {
            if (this.mIsInitialized)
            {
                UIElement uiElement = sender as UIElement;

                // A null sender means the notification carries no element; the handler then acts
                // only when parent is BottomContent, collapsing the splitter and giving the top
                // row the space.
                if (uiElement == null)
                {
                    if (parent == this.BottomContent)
                    {
                        this.MinBottomHeight = 0.0;
                        this.SetTopContentOccupyMost(Visibility.Collapsed);
                        // Forced after SetTopContentOccupyMost, which may have made the splitter
                        // visible again while the top content was visible.
                        this.SplitterVisibility = Visibility.Collapsed;
                    }
                }
                else if ((uiElement == this.BottomContent) || (parent == this.BottomContent))
                {
                    if (uiElement.Visibility == Visibility.Collapsed)
                    {
                        this.SetTopContentOccupyMost(uiElement.Visibility);
                        this.SplitterVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.SplitterVisibility = Visibility.Visible;
                        // With a parent, the top row takes star sizing and the bottom gets
                        // MaxBottomHeight or Auto; without one, the last cached pixel heights of
                        // both rows are restored.
                        if (parent != null)
                        {
                            this.SetTopContentOccupyMost(uiElement.Visibility);
                        }
                        else
                        {
                            this.TopHeight = new GridLength(this.mTopHeight);
                            this.BottomHeight = new GridLength(this.mBottomHeight);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event fired when the Top element visibility changes
        /// </summary>
        private void TopContent_OnVisibilityChanged(object sender, object parent)
        {
            if (this.mIsInitialized)
            {
                UIElement uiElement = sender as UIElement;

                if (uiElement == null)
                {
                    // When the notification has no element and parent is TopContent, the top
                    // minimum is dropped and the bottom row takes the space.
                    if (parent == this.TopContent)
                    {
                        this.MinTopHeight = 0.0;
                        this.SetBottomContentOccupyMost();
                    }
                }
                else if ((uiElement == this.TopContent) || (parent == this.TopContent))
                {
                    if (uiElement.Visibility == Visibility.Collapsed)
                    {
                        this.SetBottomContentOccupyMost();
                    }
                    else
                    {
                        if (parent != null)
                        {
                            // The top content became visible inside a parent, so the layout
                            // returns to top-fills, with the bottom sized by MaxBottomHeight or
                            // Auto.
                            this.SetTopContentOccupyMost(uiElement.Visibility);
                        }
                        else
                        {
                            // The minimum is cleared before restoring the cached pixel heights, so
                            // a top height below the earlier minimum is kept.
                            this.MinTopHeight = 0.0;
                            this.TopHeight = new GridLength(this.mTopHeight);
                            this.BottomHeight = new GridLength(this.mBottomHeight);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Callback for when dp(s) changed
        /// </summary>
        private static void RowSplitGrid_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Each branch assigns the new value back to its own property; because assigning a
            // value the property already has raises no further change, this does not recurse.
            RowSplitGrid splitGrid = d as RowSplitGrid;

            if (splitGrid != null)
            {
                if ((e.Property.ToString() == TopContentProperty.ToString()) && (e.NewValue is SplitGridContentElement))
                {
                    splitGrid.TopContent = e.NewValue as SplitGridContentElement;
                }
                else if ((e.Property.ToString() == BottomContentProperty.ToString()) && (e.NewValue is SplitGridContentElement))
                {
                    splitGrid.BottomContent = e.NewValue as SplitGridContentElement;
                }
                else if ((e.Property.ToString() == BottomHeightProperty.ToString()) && (e.NewValue is GridLength))
                {
                    splitGrid.BottomHeight = (GridLength)e.NewValue;
                    if (splitGrid.mIsInitialized)
                    {
                        // Pushes the length into the grid's bottom row only after load, when the
                        // three-row layout has been checked; earlier values wait until the next
                        // change.
                        splitGrid.mSplitGrid.RowDefinitions[2].Height = splitGrid.BottomHeight;
                    }
                }
                else if ((e.Property.ToString() == MinBottomHeightProperty.ToString()) && (e.NewValue is Double))
                {
                    splitGrid.MinBottomHeight = (Double)e.NewValue;
                }
                else if ((e.Property.ToString() == MaxBottomHeightProperty.ToString()) && (e.NewValue is Double))
                {
                    splitGrid.MaxBottomHeight = (Double)e.NewValue;
                }
                else if ((e.Property.ToString() == TopHeightProperty.ToString()) && (e.NewValue is GridLength))
                {
                    splitGrid.TopHeight = (GridLength)e.NewValue;
                    if (splitGrid.mIsInitialized)
                    {
                        // Same as the bottom case, for row 0.
                        splitGrid.mSplitGrid.RowDefinitions[0].Height = splitGrid.TopHeight;
                    }
                }
                else if ((e.Property.ToString() == MinTopHeightProperty.ToString()) && (e.NewValue is Double))
                {
                    splitGrid.MinTopHeight = (Double)e.NewValue;
                }
                else if ((e.Property.ToString() == SplitterVisibilityProperty.ToString()) && (e.NewValue is Visibility))
                {
                    splitGrid.SplitterVisibility = (Visibility)e.NewValue;
                }
                else if ((e.Property.ToString() == SplitterBackgroundProperty.ToString()) && (e.NewValue is Brush))
                {
                    splitGrid.SplitterBackground = (Brush)e.NewValue;
                }
            }
        }

        /// <summary>
        /// Event raised when the splitgrid changes his size
        /// </summary>
        private void SplitGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.mIsInitialized)
            {
                // The current row heights are re-read first, because SetProportional scales from
                // them.
                this.GetActualGridLengths();

                // A missing or collapsed top gives the bottom the space, a missing or collapsed
                // bottom gives the top the space, and only with both visible are the rows scaled.
                if (this.TopContent == null || this.TopContent.Visibility == Visibility.Collapsed)
                {
                    this.SetBottomContentOccupyMost();
                }
                else
                {
                    if (this.BottomContent == null || this.BottomContent.Visibility == Visibility.Collapsed)
                    {
                        this.SetTopContentOccupyMost(Visibility.Collapsed);
                    }
                    else
                    {
                        this.SetProportional();
                    }
                }
            }
        }

        /// <summary>
        /// Event raised when the splitgrid is loaded
        /// </summary>
        private void SplitGrid_Loaded(object sender, RoutedEventArgs e)
        {
            var splitGrid = sender as Grid;
            // Anything other than exactly three rows leaves the control uninitialized, which turns
            // every layout helper into a no-op.
            this.mIsInitialized = (splitGrid != null) && (splitGrid.RowDefinitions != null) && (splitGrid.RowDefinitions.Count == 3);

            if (this.mIsInitialized)
            {
                // Minimums are cleared once loaded; the template-time values stay in mMinTopHeight
                // and mMinBottomHeight.
                this.MinTopHeight = 0.0;
                this.MinBottomHeight = 0.0;
            }

            this.GetActualGridLengths();
        }

        /// <summary>
        /// Event raised when the splitter drag ends
        /// </summary>
        private void Splitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (this.mIsInitialized)
            {
                this.GetActualGridLengths();
                // The bottom height the user dragged to becomes MaxBottomHeight, which later caps
                // the bottom row in SetProportional and fixes its size in the occupy-most helpers.
                this.MaxBottomHeight = this.mSplitGrid.RowDefinitions[2].ActualHeight;
                this.MinBottomHeight = 0.0;
            }
        }

        /// <summary>
        /// Sets controls heights proportional to their heights
        /// This method it's called to change controls size according to current size
        /// </summary>
        private void SetProportional()
        {
            if (this.mIsInitialized)
            {
                // The amount by which the two cached heights exceed the grid. Example: top 300,
                // bottom 200, grid 450 gives 50, so the star weights become 6 and 4 and keep the
                // 3:2 ratio; a grid of 500 or more gives 0 or less and the method returns.
                double temp = this.mTopHeight + this.mBottomHeight - this.mSplitGrid.ActualHeight;

                if (temp <= 0.0) { return; }

                this.TopHeight = new GridLength(this.mTopHeight / temp, GridUnitType.Star);
                this.BottomHeight = new GridLength(this.mBottomHeight / temp, GridUnitType.Star);

                // If the bottom row ends up taller than the cap, it is fixed at MaxBottomHeight
                // pixels and the top takes the rest as 1*.
                if (this.mSplitGrid.RowDefinitions[2].ActualHeight > this.MaxBottomHeight)
                {
                    this.BottomHeight = new GridLength(this.MaxBottomHeight);
                    this.TopHeight = new GridLength(1.0, GridUnitType.Star);
                }

                // The cache is refreshed so the next resize scales from the new heights.
                this.GetActualGridLengths();
            }
        }

        /// <summary>
        /// Top element will occupy most of the space in the grid
        /// </summary>
        private void SetTopContentOccupyMost(Visibility visibility)
        {
            if (this.mIsInitialized)
            {
                this.TopHeight = new GridLength(1.0, GridUnitType.Star);
                // Example: MaxBottomHeight 120 with a visible bottom gives a fixed 120-pixel
                // bottom row; a value of 0 or less, or a Collapsed argument, gives Auto.
                this.BottomHeight = (this.MaxBottomHeight <= 0.0) || (visibility == Visibility.Collapsed) ?
                    new GridLength(1.0, GridUnitType.Auto) : new GridLength(this.MaxBottomHeight);

                this.GetActualGridLengths();

                // The splitter is shown only when both contents exist and neither is collapsed.
                if ((this.TopContent == null) || (this.TopContent.Visibility == Visibility.Collapsed) ||
                    (this.BottomContent == null) || (this.BottomContent.Visibility == Visibility.Collapsed))
                {
                    this.SplitterVisibility = Visibility.Collapsed;
                }
                else
                {
                    this.SplitterVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Bottom element will occupy most of the space in the grid
        /// </summary>
        private void SetBottomContentOccupyMost()
        {
            if (this.mIsInitialized)
            {
                this.BottomHeight = new GridLength(1.0, GridUnitType.Star);
                // Example: with MaxBottomHeight -1 the top becomes Auto and the bottom keeps 1*;
                // with 120 the bottom is fixed at 120 pixels, replacing the 1* set just above, and
                // the top row keeps its current height.
                if (this.MaxBottomHeight <= 0.0)
                {
                    this.TopHeight = new GridLength(1.0, GridUnitType.Auto);
                }
                else
                {
                    this.BottomHeight = new GridLength(this.MaxBottomHeight);
                }

                this.GetActualGridLengths();
            }
        }
    }


    /// <summary>
    /// Provides a event object for VisibilityChanged event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="parent"></param>
    public delegate void VisibilityChanged(object sender, object parent);

    /// <summary>
    /// Interface to inherit to provide behavior to every element inside the split grid
    /// </summary>
    public interface INotifyContentVisibilityChanged
    {
        int ContentCount { get; }

        event VisibilityChanged OnContentVisibilityChanged;
    }
}
