namespace FA.UIFrameShared
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using FA.ServiceClients;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Represents a control that displays two panels using a movable splitter between two panels
    /// </summary>
    [TemplatePart(Name = PART_COLUMN_SPLITTER, Type = typeof(GridSplitter))]
    [TemplatePart(Name = PART_SPLIT_GRID, Type = typeof(Grid))]
    public class ColumnSplitGrid : Control
    {
        private const string PART_COLUMN_SPLITTER = "PART_ColumnSplitter";
        private const string PART_SPLIT_GRID = "PART_SplitGrid";

        private bool mIsInitialized;        //to check internally if all the columns in the splitter are available and accessible
        private double mLeftWidth;
        private double mRightWidth;
        private double mMinLeftWidth;
        private double mMinRightWidth;
        private double mMaxLeftWidth;
        private double mMaxRightWidth;

        private GridSplitter mSplitter;
        private Grid mSplitGrid;

        /// <summary>
        /// Dependency Property for MinLeftWidth
        /// </summary>
        public static DependencyProperty MinLeftWidthProperty =
            DependencyProperty.Register("MinLeftWidth", typeof(double), typeof(ColumnSplitGrid),
            new PropertyMetadata(SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for MinRightWidth
        /// </summary>
        public static DependencyProperty MinRightWidthProperty =
            DependencyProperty.Register("MinRightWidth", typeof(double), typeof(ColumnSplitGrid),
            new PropertyMetadata(SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for MaxLeftWidth
        /// </summary>
        public static DependencyProperty MaxLeftWidthProperty =
            DependencyProperty.Register("MaxLeftWidth", typeof(double), typeof(ColumnSplitGrid),
            new PropertyMetadata(double.PositiveInfinity, SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for MaxRightWidth
        /// </summary>
        public static DependencyProperty MaxRightWidthProperty =
            DependencyProperty.Register("MaxRightWidth", typeof(double), typeof(ColumnSplitGrid),
            new PropertyMetadata(double.PositiveInfinity, SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for LeftContent
        /// </summary>
        public static DependencyProperty LeftContentProperty =
            DependencyProperty.Register("LeftContent", typeof(SplitGridContentElement), typeof(ColumnSplitGrid),
            new PropertyMetadata(SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for RightContent
        /// </summary>
        public static DependencyProperty RightContentProperty =
            DependencyProperty.Register("RightContent", typeof(SplitGridContentElement), typeof(ColumnSplitGrid),
            new PropertyMetadata(SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for LeftWidth
        /// </summary>
        public static DependencyProperty LeftWidthProperty =
            DependencyProperty.Register("LeftWidth", typeof(GridLength), typeof(ColumnSplitGrid),
            new PropertyMetadata(new GridLength(1, GridUnitType.Auto), SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for RightWidth
        /// </summary>
        public static DependencyProperty RightWidthProperty =
            DependencyProperty.Register("RightWidth", typeof(GridLength), typeof(ColumnSplitGrid),
            new PropertyMetadata(new GridLength(1, GridUnitType.Auto), SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for SplitterVisibility
        /// </summary>
        public static DependencyProperty SplitterVisibilityProperty =
            DependencyProperty.Register("SplitterVisibility", typeof(Visibility), typeof(ColumnSplitGrid),
            new PropertyMetadata(SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for SplitterThickness
        /// </summary>
        public static DependencyProperty SplitterThicknessProperty =
            DependencyProperty.Register("SplitterThickness", typeof(double), typeof(ColumnSplitGrid),
            new PropertyMetadata(3.0, SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for SplitterBackground
        /// </summary>
        public static DependencyProperty SplitterBackgroundProperty =
            DependencyProperty.Register("SplitterBackground", typeof(Brush), typeof(ColumnSplitGrid),
            new PropertyMetadata(SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for LeftVerticalScroll
        /// </summary>
        public static DependencyProperty LeftVerticalScrollProperty =
            DependencyProperty.Register("LeftVerticalScroll", typeof(ScrollBarVisibility), typeof(ColumnSplitGrid),
            new PropertyMetadata(ScrollBarVisibility.Disabled, SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for RightVerticalScroll
        /// </summary>
        public static DependencyProperty RightVerticalScrollProperty =
            DependencyProperty.Register("RightVerticalScroll", typeof(ScrollBarVisibility), typeof(ColumnSplitGrid),
            new PropertyMetadata(ScrollBarVisibility.Disabled, SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for LeftHorizontalScroll
        /// </summary>
        public static DependencyProperty LeftHorizontalScrollProperty =
            DependencyProperty.Register("LeftHorizontalScroll", typeof(ScrollBarVisibility), typeof(ColumnSplitGrid),
            new PropertyMetadata(ScrollBarVisibility.Disabled, SplitGrid_PropertyChanged));

        /// <summary>
        /// Dependency Property for RightHorizontalScroll
        /// </summary>
        public static DependencyProperty RightHorizontalScrollProperty =
            DependencyProperty.Register("RightHorizontalScroll", typeof(ScrollBarVisibility), typeof(ColumnSplitGrid),
            new PropertyMetadata(ScrollBarVisibility.Disabled, SplitGrid_PropertyChanged));

        /// <summary>
        /// Gets or sets MaxRightWidth at run time
        /// </summary>
        public double MaxRightWidth
        {
            get { return (double)GetValue(MaxRightWidthProperty); }
            set { SetValue(MaxRightWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets MaxLeftWidth at run time
        /// </summary>
        public double MaxLeftWidth
        {
            get { return (double)GetValue(MaxLeftWidthProperty); }
            set { SetValue(MaxLeftWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets MinRightWidth at run time
        /// </summary>
        public double MinRightWidth
        {
            get { return (double)GetValue(MinRightWidthProperty); }
            set { SetValue(MinRightWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets MinLeftWidth at run time
        /// </summary>
        public double MinLeftWidth
        {
            get { return (double)GetValue(MinLeftWidthProperty); }
            set { SetValue(MinLeftWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets SplitterThickness at run time
        /// </summary>
        public double SplitterThickness
        {
            get { return (double)GetValue(SplitterThicknessProperty); }
            set { SetValue(SplitterThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets LeftWidth at run time
        /// </summary>
        public GridLength LeftWidth
        {
            get { return (GridLength)GetValue(LeftWidthProperty); }
            set { SetValue(LeftWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets RightWidth at run time
        /// </summary>
        public GridLength RightWidth
        {
            get { return (GridLength)GetValue(RightWidthProperty); }
            set { SetValue(RightWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets Left content element
        /// </summary>
        public SplitGridContentElement LeftContent
        {
            get { return (SplitGridContentElement)GetValue(LeftContentProperty); }
            set { SetValue(LeftContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets Right content element
        /// </summary>
        public SplitGridContentElement RightContent
        {
            get { return (SplitGridContentElement)GetValue(RightContentProperty); }
            set { SetValue(RightContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets SplitterVisibility
        /// </summary>
        public Visibility SplitterVisibility
        {
            get { return (Visibility)GetValue(SplitterVisibilityProperty); }
            set { SetValue(SplitterVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets SplitterBackground
        /// </summary>
        public Brush SplitterBackground
        {
            get { return (Brush)GetValue(SplitterBackgroundProperty); }
            set { SetValue(SplitterBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets RightVerticalScroll
        /// </summary>
	    public ScrollBarVisibility RightVerticalScroll
	    {
		    get { return (ScrollBarVisibility)GetValue(RightVerticalScrollProperty); }
		    set { SetValue(RightVerticalScrollProperty, value); }
	    }

        /// <summary>
        /// Gets or sets LeftVerticalScroll
        /// </summary>
	    public ScrollBarVisibility LeftVerticalScroll
	    {
		    get { return (ScrollBarVisibility)GetValue(LeftVerticalScrollProperty); }
		    set { SetValue(LeftVerticalScrollProperty, value); }
	    }

        /// <summary>
        /// Gets or sets RightHorizontalScroll
        /// </summary>
	    public ScrollBarVisibility RightHorizontalScroll
	    {
		    get { return (ScrollBarVisibility)GetValue(RightHorizontalScrollProperty); }
		    set { SetValue(RightHorizontalScrollProperty, value); }
	    }

        /// <summary>
        /// Gets or sets LeftHorizontalScroll
        /// </summary>
	    public ScrollBarVisibility LeftHorizontalScroll
	    {
		    get { return (ScrollBarVisibility)GetValue(LeftHorizontalScrollProperty); }
		    set { SetValue(LeftHorizontalScrollProperty, value); }
	    }

        /// <summary>
        /// Initializes the <see cref="ColumnSplitGrid"/> control
        /// </summary>
        static ColumnSplitGrid()
        {
            // Set control template from the style generic.xaml
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColumnSplitGrid),
                new FrameworkPropertyMetadata(typeof(ColumnSplitGrid)));
        }

        /// <summary>
        /// Apply custom Template by using resource key "PART_ColumnSplitter" AND "PART_SplitGrid"
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (Template != null)
            {
                mSplitter = Template.FindName(PART_COLUMN_SPLITTER, this) as GridSplitter;
                if (mSplitter != null)
                {
                    mSplitter.Margin = new Thickness(0.25, 0, 0.25, 0);
                    mSplitter.DragStarted += Splitter_DragStarted;
                    mSplitter.DragCompleted += Splitter_DragCompleted;
                }

                //To handle visibility change dynamically during runtime
                if(LeftContent != null)
                {
                    LeftContent.OnVisibilityChanged -= new VisibilityChanged(LeftContent_OnVisibilityChanged);
                    LeftContent.OnVisibilityChanged += new VisibilityChanged(LeftContent_OnVisibilityChanged);
                }
                if(RightContent != null)
                {
                    RightContent.OnVisibilityChanged -= new VisibilityChanged(RightContent_OnVisibilityChanged);
                    RightContent.OnVisibilityChanged += new VisibilityChanged(RightContent_OnVisibilityChanged);
                }

                mSplitGrid = Template.FindName(PART_SPLIT_GRID, this) as Grid;
                if (mSplitGrid != null)
                {
                    mSplitGrid.Loaded += SplitGrid_Loaded;
                    mSplitGrid.SizeChanged += SplitGrid_SizeChanged;
                }

                mMinLeftWidth = MinLeftWidth;
                mMinRightWidth = MinRightWidth;
                if (RightWidth.Value < MinRightWidth)
                {
                    SplitterVisibility = Visibility.Collapsed;
                }
            }
        }

        #region Private Methods

        private void SetLeftContentOccupyMost()
        {
            if (mIsInitialized)
            {
                LeftWidth = new GridLength(1, GridUnitType.Star);
                RightWidth = new GridLength(1, GridUnitType.Auto);
            }
        }

        private void SetLeftContentOccupyMost(Visibility visibility)
        {
            if (mIsInitialized)
            {
                LeftWidth = new GridLength(1, GridUnitType.Star);

                if (visibility == Visibility.Collapsed)
                {
                    RightWidth = new GridLength(1, GridUnitType.Auto);
                }
                else if (ActualWidth - mMinLeftWidth > MaxRightWidth)
                {
                    RightWidth = new GridLength(MaxRightWidth);
                }
                else
                {
                    LeftWidth = new GridLength(mMinLeftWidth, GridUnitType.Pixel);        //not necessary,but just for sure
                    RightWidth = new GridLength(1, GridUnitType.Auto);
                }

                //Get actual width of Grid columns
                GetActualGridLengths();
                //Show or Hide Splitter line accordingly
                if (this.LeftContent == null || this.LeftContent.Visibility == System.Windows.Visibility.Collapsed ||
                    this.RightContent == null || this.RightContent.Visibility == System.Windows.Visibility.Collapsed)
                {
                    SplitterVisibility = Visibility.Collapsed;
                }
                else
                {
                   SplitterVisibility = Visibility.Visible;
                }
            }
        }

        private void SetRightContentOccupyMost()
        {
            if (mIsInitialized)
            {
                LeftWidth = new GridLength(1, GridUnitType.Auto);
                RightWidth = new GridLength(1, GridUnitType.Star);
            }
        }

        private void SetRightContentOccupyMost(Visibility visibility)
        {
            if (mIsInitialized)
            {
                RightWidth = new GridLength(1, GridUnitType.Star);

                if (visibility == Visibility.Collapsed || Double.IsInfinity(MaxLeftWidth))
                {
                    LeftWidth = new GridLength(1, GridUnitType.Auto);
                }
                else
                {
                    LeftWidth = new GridLength(MaxLeftWidth);
                }

                //Get actual width of Grid columns
                GetActualGridLengths();
                //Show or Hide Splitter line accordingly
                if (this.LeftContent == null || this.LeftContent.Visibility == System.Windows.Visibility.Collapsed ||
                    this.RightContent == null || this.RightContent.Visibility == System.Windows.Visibility.Collapsed)
                {
                    SplitterVisibility = Visibility.Collapsed;
                }
                else
                {
                    SplitterVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Gets the actual sizes of columns and stores them in private fields
        /// </summary>
        private void GetActualGridLengths()
        {
            if (mIsInitialized)
            {
                mLeftWidth = mSplitGrid.ColumnDefinitions[0].ActualWidth;
                mRightWidth = mSplitGrid.ColumnDefinitions[2].ActualWidth;
            }
        }

        /// <summary>
        /// To make splitter window reach the end of grid width
        /// if user releases splitter to left or right fully
        /// </summary>
        private void SetProportional()
        {
            if(mIsInitialized)
            {
                double gridWidthProportional = ActualWidth;
                    
                if (gridWidthProportional == 0)
                {
                    return;
                }
                //as in IDE gridwidth wont go away completely
                gridWidthProportional = (ActualWidth - mSplitGrid.ActualWidth <= 0) ? gridWidthProportional :
                                        (ActualWidth - mSplitGrid.ActualWidth);


                if (mSplitGrid.ColumnDefinitions[0].ActualWidth >= mSplitter.ActualWidth ||
                    mSplitGrid.ColumnDefinitions[2].ActualWidth >= mSplitter.ActualWidth)
                {
                    // User wants to move left side to right side space 
                    if (Double.IsInfinity(MaxRightWidth) == true ||
                        ((this.ActualWidth - mMinLeftWidth) > this.MaxRightWidth))
                    {
                        LeftWidth = new GridLength(mLeftWidth / gridWidthProportional, GridUnitType.Star);
                        RightWidth = new GridLength(mRightWidth / gridWidthProportional, GridUnitType.Star);
                    }
                    else
                    {
                        if (mRightWidth <= mMinRightWidth)
                        {
                            LeftWidth = new GridLength(mLeftWidth / gridWidthProportional, GridUnitType.Star);
                            RightWidth = new GridLength(mRightWidth / gridWidthProportional, GridUnitType.Star);
                        }
                        else
                        {
                            LeftWidth = new GridLength(mMinLeftWidth, GridUnitType.Pixel);        //not necessary,but just for sure
                            RightWidth = new GridLength(1, GridUnitType.Star);
                        }
                    }
                }
                else
                {
                    LeftWidth = new GridLength(mMinLeftWidth, GridUnitType.Pixel);        //not necessary,but just for sure
                    RightWidth = new GridLength(1, GridUnitType.Star);
                }
                //Get actual width of Grid columns
                GetActualGridLengths();
            }
        }        
        #endregion

        #region Event Handlers

        /// <summary>
        /// This event handler sets the control properties accordingly depending upon the property which has been changed
        /// </summary>
        /// <param name="d">dependency Object (ColumnSplitGrid is expected)</param>
        /// <param name="e">dependency Property Changed Event argumnets</param>
        public static void SplitGrid_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColumnSplitGrid splitGrid = d as ColumnSplitGrid;
            if (splitGrid != null)
            {
                    if (e.Property.ToString() == LeftContentProperty.ToString() &&
                        e.NewValue is SplitGridContentElement)
                    {
                        splitGrid.LeftContent = e.NewValue as SplitGridContentElement;
                    }
                    else if (e.Property.ToString() == RightContentProperty.ToString() &&
                        e.NewValue is SplitGridContentElement)
                    {
                        splitGrid.RightContent = e.NewValue as SplitGridContentElement;
                    }
                    else if (e.Property.ToString() == LeftWidthProperty.ToString() &&
                        e.NewValue is GridLength)
                    {
                        splitGrid.LeftWidth = (GridLength)e.NewValue;
                        if (splitGrid.mIsInitialized)
                        {
                            splitGrid.mSplitGrid.ColumnDefinitions[0].Width = splitGrid.LeftWidth;
                            splitGrid.mLeftWidth = splitGrid.mSplitGrid.ColumnDefinitions[0].ActualWidth;
                        }
                    }
                    else if (e.Property.ToString() == RightWidthProperty.ToString() &&
                        e.NewValue is GridLength)
                    {
                        splitGrid.RightWidth = (GridLength)e.NewValue;
                        if (splitGrid.mIsInitialized)
                        {
                            splitGrid.mSplitGrid.ColumnDefinitions[2].Width = splitGrid.RightWidth;
                            splitGrid.mRightWidth = splitGrid.mSplitGrid.ColumnDefinitions[2].ActualWidth;
                        }
                    }
                    else if (e.Property.ToString() == SplitterVisibilityProperty.ToString() &&
                        e.NewValue is Visibility)
                    {
                        splitGrid.SplitterVisibility = (Visibility)e.NewValue;
                    }
                    else if (e.Property.ToString() == SplitterThicknessProperty.ToString() &&
                        e.NewValue is double)
                    {
                        splitGrid.SplitterThickness = (double)e.NewValue;
                    }
                    else if (e.Property.ToString() == SplitterBackgroundProperty.ToString() &&
                        e.NewValue is Brush)
                    {
                        splitGrid.SplitterBackground = (Brush)e.NewValue;
                    }
            }
        }

        /// <summary>
        /// Event Handler for Splitter's DragStarted Event
        /// </summary>
        /// <param name="sender">Splitter</param>
        /// <param name="e">drag event args</param>
        void Splitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            if(mIsInitialized)
            {
                MinLeftWidth = mMinLeftWidth;
                MinRightWidth = mMinRightWidth;
            }
        }

        /// <summary>
        /// Event Handler for RightContent's VisibilityChanged Event
        /// Depending upon which control visibility has changed, it adjusts LeftWidth OR RightWidth accordingly
        /// </summary>
        /// <param name="sender">Sender which triggered this event e.g. column 1 or 3 content</param>
        /// <param name="parent">Parent if element is column grid</param>
        void RightContent_OnVisibilityChanged(object sender, object parent)
        {
            if (mIsInitialized)
            {
                UIElement uiElement = sender as UIElement;
                if (uiElement != null)
                {
                    //if column 3 is collapsed, column 1 will occupy
                    if (uiElement.Visibility == Visibility.Collapsed)
                    {
                        SetLeftContentOccupyMost();
                        SplitterVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        SplitterVisibility = Visibility.Visible;
                        SetLeftContentOccupyMost(uiElement.Visibility);
                    }
                }
                else if (sender == null && parent == RightContent)
                {
                    //If RightContent is null, LeftContent should get entire space available
                    //and Splitter should be invisible
                    MinRightWidth = 0;
                    SetLeftContentOccupyMost(Visibility.Collapsed);
                    SplitterVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Event Handler for LeftContent's VisibilityChanged Event
        /// Depending upon which control visibility has changed, it adjusts LeftWidth OR RightWidth accordingly
        /// </summary>
        /// <param name="sender">Sender which triggered this event e.g. column 1 or 3 content</param>
        /// <param name="parent">Parent if element is column grid</param>
        void LeftContent_OnVisibilityChanged(object sender, object parent)
        {
            if (mIsInitialized)
            {
                UIElement uiElement = sender as UIElement;
                if(uiElement == null && parent == LeftContent)
                {
                    //If LeftContent is null, RightContent should get entire space available
                    //and Splitter should be invisible
                    MinLeftWidth = 0;
                    SetRightContentOccupyMost(Visibility.Collapsed);
                }
                if (uiElement != null)
                {
                    //if column 1 is collapsed, column 3 will occupy
                    if (uiElement.Visibility == Visibility.Collapsed)
                    {
                        SetRightContentOccupyMost();
                        SplitterVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        SplitterVisibility = Visibility.Visible;
                        SetRightContentOccupyMost(uiElement.Visibility);
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for Grid Loaded Event
        /// It checks whether the grid has 3 columns 
        /// It internally keeps a track whether the 3columns (2 content and 1 splitter) are available to operate on 
        /// It gets actual column widths in private properties
        /// </summary>
        /// <param name="sender">mSplitGrid</param>
        /// <param name="e">RoutedEvent args</param>
        private void SplitGrid_Loaded(object sender, RoutedEventArgs e)
        {
            Grid contentGrid = sender as Grid;
            //First check if the all columns are available
            mIsInitialized = (contentGrid != null) && (contentGrid.ColumnDefinitions != null)
                && (contentGrid.ColumnDefinitions.Count == 3);
            if(mIsInitialized)
            {
                MinLeftWidth = 0;       //To make it reach entire width
                MinRightWidth = 0;      //To make it reach entire width
            }
            //then get actual columns width
            GetActualGridLengths();
        }

        /// <summary>
        /// Event handler for Grid Size Changed Event
        /// It updates columns actual size in private properties
        /// It also checks if any column is collapased, then make other control to occupy full width
        /// </summary>
        /// <param name="sender">Grid</param>
        /// <param name="e">Size Changed Event Args</param>
        private void SplitGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (mIsInitialized)
            {
                //Get actual width of Grid columns
                GetActualGridLengths();
                if (this.LeftContent == null || this.LeftContent.Visibility == System.Windows.Visibility.Collapsed)
                {
                    // User wants to move right side to left side space 
                    SetRightContentOccupyMost();
                    return;
                }
                else if (this.RightContent == null || this.RightContent.Visibility == System.Windows.Visibility.Collapsed)
                {
                    // User wants to move left side to right side space 
                    SetLeftContentOccupyMost();
                    return;
                }
                else
                {
                    // Make the Splitter move proportionately
                    if (e.PreviousSize.Width != e.NewSize.Width)
                    {
                        SetProportional();
                    }
                } 
            }
        }

        /// <summary>
        /// calculate splitter movement and makes Right Content or Left content occupy remaining space
        /// </summary>
        /// <param name="sender">splitter</param>
        /// <param name="e">drag completed event args</param>
        private void Splitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (mIsInitialized)
            {
                //Get actual width of Grid columns
                GetActualGridLengths();

                // we are in SplitTerDragCompleted method only. so valude propagated
                // from these properties is also of no use.
                MinLeftWidth = 0;
                MinRightWidth = 0;

                if (!Double.IsPositiveInfinity(MaxRightWidth))
                {
                    mSplitGrid.ColumnDefinitions[0].MaxWidth = double.PositiveInfinity;
                }

                if (!Double.IsPositiveInfinity(MaxLeftWidth))
                {
                    mSplitGrid.ColumnDefinitions[2].MaxWidth = double.PositiveInfinity;
                }
                //Current column 1 and 3 width is set to Max column 1 and 3 width 
                MaxLeftWidth = mSplitGrid.ColumnDefinitions[0].ActualWidth;
                MaxRightWidth = mSplitGrid.ColumnDefinitions[2].ActualWidth;
            }
        }

        #endregion
    }
}
