#pragma warning disable 1591

namespace TalriRen.Droid.Client {
	
	
	/// <summary>
	///  Fake class 'Resource' for compilation purposes only. The real class is generated at build time.
	///  This contains mappings for all of the Android xml resources in your project.
	/// </summary>
	public partial class Resource {
        public partial class Styleable
        {
            public static int[] ActionBar;
            public const int ActionBar_background = 10;
            public const int ActionBar_backgroundSplit = 12;
            public const int ActionBar_backgroundStacked = 11;
            public const int ActionBar_contentInsetEnd = 21;
            public const int ActionBar_contentInsetLeft = 22;
            public const int ActionBar_contentInsetRight = 23;
            public const int ActionBar_contentInsetStart = 20;
            public const int ActionBar_customNavigationLayout = 13;
            public const int ActionBar_displayOptions = 3;
            public const int ActionBar_divider = 9;
            public const int ActionBar_elevation = 24;
            public const int ActionBar_height = 0;
            public const int ActionBar_hideOnContentScroll = 19;
            public const int ActionBar_homeAsUpIndicator = 26;
            public const int ActionBar_homeLayout = 14;
            public const int ActionBar_icon = 7;
            public const int ActionBar_indeterminateProgressStyle = 16;
            public const int ActionBar_itemPadding = 18;
            public const int ActionBar_logo = 8;
            public const int ActionBar_navigationMode = 2;
            public const int ActionBar_popupTheme = 25;
            public const int ActionBar_progressBarPadding = 17;
            public const int ActionBar_progressBarStyle = 15;
            public const int ActionBar_subtitle = 4;
            public const int ActionBar_subtitleTextStyle = 6;
            public const int ActionBar_title = 1;
            public const int ActionBar_titleTextStyle = 5;
            
            public static int[] ActionBarLayout;
            
            // aapt resource value: 0
            public const int ActionBarLayout_android_layout_gravity = 0;
            
            public static int[] ActionMenuItemView;
            
            // aapt resource value: 0
            public const int ActionMenuItemView_android_minWidth = 0;
            
            public static int[] ActionMenuView;
            
            public static int[] ActionMode;
            public const int ActionMode_background = 3;
            public const int ActionMode_backgroundSplit = 4;
            public const int ActionMode_closeItemLayout = 5;
            public const int ActionMode_height = 0;
            public const int ActionMode_subtitleTextStyle = 2;
            public const int ActionMode_titleTextStyle = 1;
            
            public static int[] ActivityChooserView;
            
            // aapt resource value: 1
            public const int ActivityChooserView_expandActivityOverflowButtonDrawable = 1;

            // aapt resource value: 0
            public const int ActivityChooserView_initialActivityCount = 0;
            
            public static int[] AdsAttrs;
            
            // aapt resource value: 0
            public const int AdsAttrs_adSize = 0;
            
            // aapt resource value: 1
            public const int AdsAttrs_adSizes = 1;
            
            // aapt resource value: 2
            public const int AdsAttrs_adUnitId = 2;
            
            public static int[] AlertDialog;
            
            // aapt resource value: 0
            public const int AlertDialog_android_layout = 0;
            
            // aapt resource value: 1
            public const int AlertDialog_buttonPanelSideLayout = 1;
            
            // aapt resource value: 5
            public const int AlertDialog_listItemLayout = 5;
            
            // aapt resource value: 2
            public const int AlertDialog_listLayout = 2;
            
            // aapt resource value: 3
            public const int AlertDialog_multiChoiceItemLayout = 3;
            
            // aapt resource value: 4
            public const int AlertDialog_singleChoiceItemLayout = 4;
            
            public static int[] AppBarLayout;
            
            // aapt resource value: 0
            public const int AppBarLayout_android_background = 0;
            
            // aapt resource value: 1
            public const int AppBarLayout_elevation = 1;
            
            public static int[] AppBarLayout_LayoutParams;
            
            // aapt resource value: 0
            public const int AppBarLayout_LayoutParams_layout_scrollFlags = 0;
            
            // aapt resource value: 1
            public const int AppBarLayout_LayoutParams_layout_scrollInterpolator = 1;
            
            public static int[] AppCompatTextView;
            
            // aapt resource value: 0
            public const int AppCompatTextView_android_textAppearance = 0;
            
            // aapt resource value: 1
            public const int AppCompatTextView_textAllCaps = 1;
            
            public static int[] CalendarCellState;
            
            // aapt resource value: 0
            public const int CalendarCellState_state_calendar_cell_today = 0;
            
            public static int[] CalendarTheme;
            
            // aapt resource value: 0
            public const int CalendarTheme_calendarStyle = 0;
            
            public static int[] CollapsingAppBarLayout_LayoutParams;
            
            // aapt resource value: 0
            public const int CollapsingAppBarLayout_LayoutParams_layout_collapseMode = 0;
            
            // aapt resource value: 1
            public const int CollapsingAppBarLayout_LayoutParams_layout_collapseParallaxMultiplier = 1;
            
            public static int[] CollapsingToolbarLayout;
            
            // aapt resource value: 6
            public const int CollapsingToolbarLayout_collapsedTitleTextAppearance = 6;
            
            // aapt resource value: 7
            public const int CollapsingToolbarLayout_contentScrim = 7;
            
            // aapt resource value: 0
            public const int CollapsingToolbarLayout_expandedTitleMargin = 0;
            
            // aapt resource value: 4
            public const int CollapsingToolbarLayout_expandedTitleMarginBottom = 4;
            
            // aapt resource value: 3
            public const int CollapsingToolbarLayout_expandedTitleMarginEnd = 3;
            
            // aapt resource value: 1
            public const int CollapsingToolbarLayout_expandedTitleMarginStart = 1;
            
            // aapt resource value: 2
            public const int CollapsingToolbarLayout_expandedTitleMarginTop = 2;
            
            // aapt resource value: 5
            public const int CollapsingToolbarLayout_expandedTitleTextAppearance = 5;
            
            // aapt resource value: 8
            public const int CollapsingToolbarLayout_statusBarScrim = 8;
            
            // aapt resource value: 9
            public const int CollapsingToolbarLayout_toolbarId = 9;
            
            public static int[] CoordinatorLayout;
            
            // aapt resource value: 0
            public const int CoordinatorLayout_keylines = 0;
            
            // aapt resource value: 1
            public const int CoordinatorLayout_statusBarBackground = 1;
            
            public static int[] CoordinatorLayout_LayoutParams;
            
            // aapt resource value: 0
            public const int CoordinatorLayout_LayoutParams_android_layout_gravity = 0;
            
            // aapt resource value: 2
            public const int CoordinatorLayout_LayoutParams_layout_anchor = 2;
            
            // aapt resource value: 4
            public const int CoordinatorLayout_LayoutParams_layout_anchorGravity = 4;
            
            // aapt resource value: 1
            public const int CoordinatorLayout_LayoutParams_layout_behavior = 1;
            
            // aapt resource value: 3
            public const int CoordinatorLayout_LayoutParams_layout_keyline = 3;
            
            public static int[] DragSortListView;
            
            // aapt resource value: 16
            public const int DragSortListView_click_remove_id = 16;
            
            // aapt resource value: 0
            public const int DragSortListView_collapsed_height = 0;
            
            // aapt resource value: 10
            public const int DragSortListView_drag_enabled = 10;
            
            // aapt resource value: 14
            public const int DragSortListView_drag_handle_id = 14;
            
            // aapt resource value: 1
            public const int DragSortListView_drag_scroll_start = 1;
            
            // aapt resource value: 13
            public const int DragSortListView_drag_start_mode = 13;
            
            // aapt resource value: 9
            public const int DragSortListView_drop_animation_duration = 9;
            
            // aapt resource value: 15
            public const int DragSortListView_fling_handle_id = 15;
            
            // aapt resource value: 6
            public const int DragSortListView_float_alpha = 6;
            
            // aapt resource value: 3
            public const int DragSortListView_float_background_color = 3;
            
            // aapt resource value: 2
            public const int DragSortListView_max_drag_scroll_speed = 2;
            
            // aapt resource value: 8
            public const int DragSortListView_remove_animation_duration = 8;
            
            // aapt resource value: 12
            public const int DragSortListView_remove_enabled = 12;
            
            // aapt resource value: 4
            public const int DragSortListView_remove_mode = 4;
            
            // aapt resource value: 7
            public const int DragSortListView_slide_shuffle_speed = 7;
            
            // aapt resource value: 11
            public const int DragSortListView_sort_enabled = 11;
            
            // aapt resource value: 5
            public const int DragSortListView_track_drag_sort = 5;
            
            // aapt resource value: 17
            public const int DragSortListView_use_default_controller = 17;
            
            public static int[] DrawerArrowToggle;
            
            // aapt resource value: 6
            public const int DrawerArrowToggle_barSize = 6;
            
            // aapt resource value: 0
            public const int DrawerArrowToggle_color = 0;
            
            // aapt resource value: 2
            public const int DrawerArrowToggle_drawableSize = 2;
            
            // aapt resource value: 3
            public const int DrawerArrowToggle_gapBetweenBars = 3;
            
            // aapt resource value: 5
            public const int DrawerArrowToggle_middleBarArrowSize = 5;
            
            // aapt resource value: 1
            public const int DrawerArrowToggle_spinBars = 1;
            
            // aapt resource value: 7
            public const int DrawerArrowToggle_thickness = 7;
            
            // aapt resource value: 4
            public const int DrawerArrowToggle_topBottomBarArrowSize = 4;
            
            public static int[] FloatingActionButton;
            
            // aapt resource value: 0
            public const int FloatingActionButton_android_background = 0;
            
            // aapt resource value: 2
            public const int FloatingActionButton_backgroundTint = 2;
            
            // aapt resource value: 3
            public const int FloatingActionButton_backgroundTintMode = 3;
            
            // aapt resource value: 7
            public const int FloatingActionButton_borderWidth = 7;
            
            // aapt resource value: 1
            public const int FloatingActionButton_elevation = 1;
            
            // aapt resource value: 5
            public const int FloatingActionButton_fabSize = 5;
            
            // aapt resource value: 6
            public const int FloatingActionButton_pressedTranslationZ = 6;
            
            // aapt resource value: 4
            public const int FloatingActionButton_rippleColor = 4;
            
            public static int[] LinearLayoutCompat;
            
            // aapt resource value: 2
            public const int LinearLayoutCompat_android_baselineAligned = 2;
            
            // aapt resource value: 3
            public const int LinearLayoutCompat_android_baselineAlignedChildIndex = 3;
            
            // aapt resource value: 0
            public const int LinearLayoutCompat_android_gravity = 0;
            
            // aapt resource value: 1
            public const int LinearLayoutCompat_android_orientation = 1;
            
            // aapt resource value: 4
            public const int LinearLayoutCompat_android_weightSum = 4;
            
            // aapt resource value: 5
            public const int LinearLayoutCompat_divider = 5;
            
            // aapt resource value: 8
            public const int LinearLayoutCompat_dividerPadding = 8;
            
            // aapt resource value: 6
            public const int LinearLayoutCompat_measureWithLargestChild = 6;
            
            // aapt resource value: 7
            public const int LinearLayoutCompat_showDividers = 7;
            
            public static int[] LinearLayoutCompat_Layout;
            
            // aapt resource value: 0
            public const int LinearLayoutCompat_Layout_android_layout_gravity = 0;
            
            // aapt resource value: 2
            public const int LinearLayoutCompat_Layout_android_layout_height = 2;
            
            // aapt resource value: 3
            public const int LinearLayoutCompat_Layout_android_layout_weight = 3;
            
            // aapt resource value: 1
            public const int LinearLayoutCompat_Layout_android_layout_width = 1;
            
            public static int[] ListPopupWindow;
            
            // aapt resource value: 0
            public const int ListPopupWindow_android_dropDownHorizontalOffset = 0;
            
            // aapt resource value: 1
            public const int ListPopupWindow_android_dropDownVerticalOffset = 1;
            
            public static int[] LoadingImageView;
            
            // aapt resource value: 2
            public const int LoadingImageView_circleCrop = 2;
            
            // aapt resource value: 1
            public const int LoadingImageView_imageAspectRatio = 1;
            
            // aapt resource value: 0
            public const int LoadingImageView_imageAspectRatioAdjust = 0;
            
            public static int[] MapAttrs;
            
            // aapt resource value: 1
            public const int MapAttrs_cameraBearing = 1;
            
            // aapt resource value: 2
            public const int MapAttrs_cameraTargetLat = 2;
            
            // aapt resource value: 3
            public const int MapAttrs_cameraTargetLng = 3;
            
            // aapt resource value: 4
            public const int MapAttrs_cameraTilt = 4;
            
            // aapt resource value: 5
            public const int MapAttrs_cameraZoom = 5;
            
            // aapt resource value: 6
            public const int MapAttrs_liteMode = 6;
            
            // aapt resource value: 0
            public const int MapAttrs_mapType = 0;
            
            // aapt resource value: 7
            public const int MapAttrs_uiCompass = 7;
            
            // aapt resource value: 15
            public const int MapAttrs_uiMapToolbar = 15;
            
            // aapt resource value: 8
            public const int MapAttrs_uiRotateGestures = 8;
            
            // aapt resource value: 9
            public const int MapAttrs_uiScrollGestures = 9;
            
            // aapt resource value: 10
            public const int MapAttrs_uiTiltGestures = 10;
            
            // aapt resource value: 11
            public const int MapAttrs_uiZoomControls = 11;
            
            // aapt resource value: 12
            public const int MapAttrs_uiZoomGestures = 12;
            
            // aapt resource value: 13
            public const int MapAttrs_useViewLifecycle = 13;
            
            // aapt resource value: 14
            public const int MapAttrs_zOrderOnTop = 14;
            
            public static int[] MediaRouteButton;
            
            // aapt resource value: 0
            public const int MediaRouteButton_android_minWidth = 0;
            
            // aapt resource value: 1
            public const int MediaRouteButton_android_minHeight = 1;
            
            // aapt resource value: 2
            public const int MediaRouteButton_externalRouteEnabledDrawable = 2;
            
            public static int[] MenuGroup;
            
            // aapt resource value: 5
            public const int MenuGroup_android_checkableBehavior = 5;
            
            // aapt resource value: 0
            public const int MenuGroup_android_enabled = 0;
            
            // aapt resource value: 1
            public const int MenuGroup_android_id = 1;
            
            // aapt resource value: 3
            public const int MenuGroup_android_menuCategory = 3;
            
            // aapt resource value: 4
            public const int MenuGroup_android_orderInCategory = 4;
            
            // aapt resource value: 2
            public const int MenuGroup_android_visible = 2;
            
            public static int[] MenuItem;
            
            // aapt resource value: 14
            public const int MenuItem_actionLayout = 14;
            
            // aapt resource value: 16
            public const int MenuItem_actionProviderClass = 16;
            
            // aapt resource value: 15
            public const int MenuItem_actionViewClass = 15;
            
            // aapt resource value: 9
            public const int MenuItem_android_alphabeticShortcut = 9;
            
            // aapt resource value: 11
            public const int MenuItem_android_checkable = 11;
            
            // aapt resource value: 3
            public const int MenuItem_android_checked = 3;
            
            // aapt resource value: 1
            public const int MenuItem_android_enabled = 1;
            
            // aapt resource value: 0
            public const int MenuItem_android_icon = 0;
            
            // aapt resource value: 2
            public const int MenuItem_android_id = 2;
            
            // aapt resource value: 5
            public const int MenuItem_android_menuCategory = 5;
            
            // aapt resource value: 10
            public const int MenuItem_android_numericShortcut = 10;
            
            // aapt resource value: 12
            public const int MenuItem_android_onClick = 12;
            
            // aapt resource value: 6
            public const int MenuItem_android_orderInCategory = 6;
            
            // aapt resource value: 7
            public const int MenuItem_android_title = 7;
            
            // aapt resource value: 8
            public const int MenuItem_android_titleCondensed = 8;
            
            // aapt resource value: 4
            public const int MenuItem_android_visible = 4;
            
            // aapt resource value: 13
            public const int MenuItem_showAsAction = 13;
            
            public static int[] MenuView;
            
            // aapt resource value: 4
            public const int MenuView_android_headerBackground = 4;
            
            // aapt resource value: 2
            public const int MenuView_android_horizontalDivider = 2;
            
            // aapt resource value: 5
            public const int MenuView_android_itemBackground = 5;
            
            // aapt resource value: 6
            public const int MenuView_android_itemIconDisabledAlpha = 6;
            
            // aapt resource value: 1
            public const int MenuView_android_itemTextAppearance = 1;
            
            // aapt resource value: 3
            public const int MenuView_android_verticalDivider = 3;
            
            // aapt resource value: 0
            public const int MenuView_android_windowAnimationStyle = 0;
            
            // aapt resource value: 7
            public const int MenuView_preserveIconSpacing = 7;
            
            public static int[] NavigationView;
            
            // aapt resource value: 0
            public const int NavigationView_android_background = 0;
            
            // aapt resource value: 1
            public const int NavigationView_android_fitsSystemWindows = 1;
            
            // aapt resource value: 2
            public const int NavigationView_android_maxWidth = 2;
            
            // aapt resource value: 3
            public const int NavigationView_elevation = 3;
            
            // aapt resource value: 8
            public const int NavigationView_headerLayout = 8;
            
            // aapt resource value: 7
            public const int NavigationView_itemBackground = 7;
            
            // aapt resource value: 5
            public const int NavigationView_itemIconTint = 5;
            
            // aapt resource value: 6
            public const int NavigationView_itemTextColor = 6;
            
            // aapt resource value: 4
            public const int NavigationView_menu = 4;
            
            public static int[] PopupWindow;
            
            // aapt resource value: 0
            public const int PopupWindow_android_popupBackground = 0;
            
            // aapt resource value: 1
            public const int PopupWindow_overlapAnchor = 1;
            
            public static int[] PopupWindowBackgroundState;
            
            // aapt resource value: 0
            public const int PopupWindowBackgroundState_state_above_anchor = 0;
            
            public static int[] RadCalendarView;
            
            // aapt resource value: 0
            public const int RadCalendarView_calendarBackground = 0;
            
            // aapt resource value: 6
            public const int RadCalendarView_displayMode = 6;
            
            // aapt resource value: 8
            public const int RadCalendarView_isYearModeCompact = 8;
            
            // aapt resource value: 5
            public const int RadCalendarView_selectionMode = 5;
            
            // aapt resource value: 4
            public const int RadCalendarView_showCellDecorations = 4;
            
            // aapt resource value: 2
            public const int RadCalendarView_showDayNames = 2;
            
            // aapt resource value: 3
            public const int RadCalendarView_showGridLines = 3;
            
            // aapt resource value: 1
            public const int RadCalendarView_showTitle = 1;
            
            // aapt resource value: 7
            public const int RadCalendarView_weekNumberDisplayMode = 7;
            
            public static int[] ScrimInsetsFrameLayout;
            
            // aapt resource value: 0
            public const int ScrimInsetsFrameLayout_insetForeground = 0;
            
            public static int[] ScrollingViewBehavior_Params;
            
            // aapt resource value: 0
            public const int ScrollingViewBehavior_Params_behavior_overlapTop = 0;
            
            public static int[] SearchView;
            
            // aapt resource value: 0
            public const int SearchView_android_focusable = 0;
            
            // aapt resource value: 3
            public const int SearchView_android_imeOptions = 3;
            
            // aapt resource value: 2
            public const int SearchView_android_inputType = 2;
            
            // aapt resource value: 1
            public const int SearchView_android_maxWidth = 1;
            
            // aapt resource value: 8
            public const int SearchView_closeIcon = 8;
            
            // aapt resource value: 13
            public const int SearchView_commitIcon = 13;
            
            // aapt resource value: 7
            public const int SearchView_defaultQueryHint = 7;
            
            // aapt resource value: 9
            public const int SearchView_goIcon = 9;
            
            // aapt resource value: 5
            public const int SearchView_iconifiedByDefault = 5;
            
            // aapt resource value: 4
            public const int SearchView_layout = 4;
            
            // aapt resource value: 15
            public const int SearchView_queryBackground = 15;
            
            // aapt resource value: 6
            public const int SearchView_queryHint = 6;
            
            // aapt resource value: 11
            public const int SearchView_searchHintIcon = 11;
            
            // aapt resource value: 10
            public const int SearchView_searchIcon = 10;
            
            // aapt resource value: 16
            public const int SearchView_submitBackground = 16;
            
            // aapt resource value: 14
            public const int SearchView_suggestionRowLayout = 14;
            
            // aapt resource value: 12
            public const int SearchView_voiceIcon = 12;
            
            public static int[] SnackbarLayout;
            
            // aapt resource value: 0
            public const int SnackbarLayout_android_maxWidth = 0;
            
            // aapt resource value: 1
            public const int SnackbarLayout_elevation = 1;
            
            // aapt resource value: 2
            public const int SnackbarLayout_maxActionInlineWidth = 2;
            
            public static int[] Spinner;
            
            // aapt resource value: 0
            public const int Spinner_android_gravity = 0;
            
            // aapt resource value: 1
            public const int Spinner_android_background = 1;
            
            // aapt resource value: 5
            public const int Spinner_android_dropDownHorizontalOffset = 5;
            
            // aapt resource value: 2
            public const int Spinner_android_dropDownSelector = 2;
            
            // aapt resource value: 6
            public const int Spinner_android_dropDownVerticalOffset = 6;
            
            // aapt resource value: 4
            public const int Spinner_android_dropDownWidth = 4;
            
            // aapt resource value: 3
            public const int Spinner_android_popupBackground = 3;
            
            // aapt resource value: 9
            public const int Spinner_popupPromptView = 9;
            
            // aapt resource value: 7
            public const int Spinner_prompt = 7;
            
            // aapt resource value: 8
            public const int Spinner_spinnerMode = 8;
            
            // aapt resource value: 10
            public const int Spinner_disableChildrenWhenDisabled = 10;
            
            public static int[] SwitchCompat;
            
            // aapt resource value: 1
            public const int SwitchCompat_android_textOff = 1;
            
            // aapt resource value: 0
            public const int SwitchCompat_android_textOn = 0;
            
            // aapt resource value: 2
            public const int SwitchCompat_android_thumb = 2;
            
            // aapt resource value: 9
            public const int SwitchCompat_showText = 9;
            
            // aapt resource value: 8
            public const int SwitchCompat_splitTrack = 8;
            
            // aapt resource value: 6
            public const int SwitchCompat_switchMinWidth = 6;
            
            // aapt resource value: 7
            public const int SwitchCompat_switchPadding = 7;
            
            // aapt resource value: 5
            public const int SwitchCompat_switchTextAppearance = 5;
            
            // aapt resource value: 4
            public const int SwitchCompat_thumbTextPadding = 4;
            
            // aapt resource value: 3
            public const int SwitchCompat_track = 3;
            
            public static int[] TabLayout;
            
            // aapt resource value: 3
            public const int TabLayout_tabBackground = 3;
            
            // aapt resource value: 2
            public const int TabLayout_tabContentStart = 2;
            
            // aapt resource value: 5
            public const int TabLayout_tabGravity = 5;
            
            // aapt resource value: 0
            public const int TabLayout_tabIndicatorColor = 0;
            
            // aapt resource value: 1
            public const int TabLayout_tabIndicatorHeight = 1;
            
            // aapt resource value: 7
            public const int TabLayout_tabMaxWidth = 7;
            
            // aapt resource value: 6
            public const int TabLayout_tabMinWidth = 6;
            
            // aapt resource value: 4
            public const int TabLayout_tabMode = 4;
            
            // aapt resource value: 15
            public const int TabLayout_tabPadding = 15;
            
            // aapt resource value: 14
            public const int TabLayout_tabPaddingBottom = 14;
            
            // aapt resource value: 13
            public const int TabLayout_tabPaddingEnd = 13;
            
            // aapt resource value: 11
            public const int TabLayout_tabPaddingStart = 11;
            
            // aapt resource value: 12
            public const int TabLayout_tabPaddingTop = 12;
            
            // aapt resource value: 10
            public const int TabLayout_tabSelectedTextColor = 10;
            
            // aapt resource value: 8
            public const int TabLayout_tabTextAppearance = 8;
            
            // aapt resource value: 9
            public const int TabLayout_tabTextColor = 9;
            
            public static int[] TextAppearance;
            
            // aapt resource value: 3
            public const int TextAppearance_android_textColor = 3;
            
            // aapt resource value: 0
            public const int TextAppearance_android_textSize = 0;
            
            // aapt resource value: 2
            public const int TextAppearance_android_textStyle = 2;
            
            // aapt resource value: 1
            public const int TextAppearance_android_typeface = 1;
            
            // aapt resource value: 4
            public const int TextAppearance_textAllCaps = 4;
            
            public static int[] TextInputLayout;
            
            // aapt resource value: 0
            public const int TextInputLayout_android_hint = 0;
            
            // aapt resource value: 2
            public const int TextInputLayout_errorEnabled = 2;
            
            // aapt resource value: 3
            public const int TextInputLayout_errorTextAppearance = 3;
            
            // aapt resource value: 1
            public const int TextInputLayout_hintTextAppearance = 1;
            
            public static int[] Theme;
            
            // aapt resource value: 0
            public const int Theme_android_windowIsFloating = 0;
            
            // aapt resource value: 1
            public const int Theme_android_windowAnimationStyle = 1;
            
            // aapt resource value: 23
            public const int Theme_actionBarDivider = 23;
            
            // aapt resource value: 24
            public const int Theme_actionBarItemBackground = 24;
            
            // aapt resource value: 17
            public const int Theme_actionBarPopupTheme = 17;
            
            // aapt resource value: 22
            public const int Theme_actionBarSize = 22;
            
            // aapt resource value: 19
            public const int Theme_actionBarSplitStyle = 19;
            
            // aapt resource value: 18
            public const int Theme_actionBarStyle = 18;
            
            // aapt resource value: 13
            public const int Theme_actionBarTabBarStyle = 13;
            
            // aapt resource value: 12
            public const int Theme_actionBarTabStyle = 12;
            
            // aapt resource value: 14
            public const int Theme_actionBarTabTextStyle = 14;
            
            // aapt resource value: 20
            public const int Theme_actionBarTheme = 20;
            
            // aapt resource value: 21
            public const int Theme_actionBarWidgetTheme = 21;
            
            // aapt resource value: 49
            public const int Theme_actionButtonStyle = 49;
            
            // aapt resource value: 45
            public const int Theme_actionDropDownStyle = 45;
            
            // aapt resource value: 25
            public const int Theme_actionMenuTextAppearance = 25;
            
            // aapt resource value: 26
            public const int Theme_actionMenuTextColor = 26;
            
            // aapt resource value: 29
            public const int Theme_actionModeBackground = 29;
            
            // aapt resource value: 28
            public const int Theme_actionModeCloseButtonStyle = 28;
            
            // aapt resource value: 31
            public const int Theme_actionModeCloseDrawable = 31;
            
            // aapt resource value: 33
            public const int Theme_actionModeCopyDrawable = 33;
            
            // aapt resource value: 32
            public const int Theme_actionModeCutDrawable = 32;
            
            // aapt resource value: 37
            public const int Theme_actionModeFindDrawable = 37;
            
            // aapt resource value: 34
            public const int Theme_actionModePasteDrawable = 34;
            
            // aapt resource value: 39
            public const int Theme_actionModePopupWindowStyle = 39;
            
            // aapt resource value: 35
            public const int Theme_actionModeSelectAllDrawable = 35;
            
            // aapt resource value: 36
            public const int Theme_actionModeShareDrawable = 36;
            
            // aapt resource value: 30
            public const int Theme_actionModeSplitBackground = 30;
            
            // aapt resource value: 27
            public const int Theme_actionModeStyle = 27;
            
            // aapt resource value: 38
            public const int Theme_actionModeWebSearchDrawable = 38;
            
            // aapt resource value: 15
            public const int Theme_actionOverflowButtonStyle = 15;
            
            // aapt resource value: 16
            public const int Theme_actionOverflowMenuStyle = 16;
            
            // aapt resource value: 57
            public const int Theme_activityChooserViewStyle = 57;
            
            // aapt resource value: 90
            public const int Theme_alertDialogButtonGroupStyle = 90;
            
            // aapt resource value: 91
            public const int Theme_alertDialogCenterButtons = 91;
            
            // aapt resource value: 89
            public const int Theme_alertDialogStyle = 89;
            
            // aapt resource value: 92
            public const int Theme_alertDialogTheme = 92;
            
            // aapt resource value: 97
            public const int Theme_autoCompleteTextViewStyle = 97;
            
            // aapt resource value: 54
            public const int Theme_borderlessButtonStyle = 54;
            
            // aapt resource value: 51
            public const int Theme_buttonBarButtonStyle = 51;
            
            // aapt resource value: 95
            public const int Theme_buttonBarNegativeButtonStyle = 95;
            
            // aapt resource value: 96
            public const int Theme_buttonBarNeutralButtonStyle = 96;
            
            // aapt resource value: 94
            public const int Theme_buttonBarPositiveButtonStyle = 94;
            
            // aapt resource value: 50
            public const int Theme_buttonBarStyle = 50;
            
            // aapt resource value: 98
            public const int Theme_buttonStyle = 98;
            
            // aapt resource value: 99
            public const int Theme_buttonStyleSmall = 99;
            
            // aapt resource value: 100
            public const int Theme_checkboxStyle = 100;
            
            // aapt resource value: 101
            public const int Theme_checkedTextViewStyle = 101;
            
            // aapt resource value: 83
            public const int Theme_colorAccent = 83;
            
            // aapt resource value: 87
            public const int Theme_colorButtonNormal = 87;
            
            // aapt resource value: 85
            public const int Theme_colorControlActivated = 85;
            
            // aapt resource value: 86
            public const int Theme_colorControlHighlight = 86;
            
            // aapt resource value: 84
            public const int Theme_colorControlNormal = 84;
            
            // aapt resource value: 81
            public const int Theme_colorPrimary = 81;
            
            // aapt resource value: 82
            public const int Theme_colorPrimaryDark = 82;
            
            // aapt resource value: 88
            public const int Theme_colorSwitchThumbNormal = 88;
            
            // aapt resource value: 43
            public const int Theme_dialogPreferredPadding = 43;
            
            // aapt resource value: 42
            public const int Theme_dialogTheme = 42;
            
            // aapt resource value: 56
            public const int Theme_dividerHorizontal = 56;
            
            // aapt resource value: 55
            public const int Theme_dividerVertical = 55;
            
            // aapt resource value: 73
            public const int Theme_dropDownListViewStyle = 73;
            
            // aapt resource value: 46
            public const int Theme_dropdownListPreferredItemHeight = 46;
            
            // aapt resource value: 63
            public const int Theme_editTextBackground = 63;
            
            // aapt resource value: 62
            public const int Theme_editTextColor = 62;
            
            // aapt resource value: 102
            public const int Theme_editTextStyle = 102;
            
            // aapt resource value: 48
            public const int Theme_homeAsUpIndicator = 48;
            
            // aapt resource value: 80
            public const int Theme_listChoiceBackgroundIndicator = 80;
            
            // aapt resource value: 44
            public const int Theme_listDividerAlertDialog = 44;
            
            // aapt resource value: 74
            public const int Theme_listPopupWindowStyle = 74;
            
            // aapt resource value: 68
            public const int Theme_listPreferredItemHeight = 68;
            
            // aapt resource value: 70
            public const int Theme_listPreferredItemHeightLarge = 70;
            
            // aapt resource value: 69
            public const int Theme_listPreferredItemHeightSmall = 69;
            
            // aapt resource value: 71
            public const int Theme_listPreferredItemPaddingLeft = 71;
            
            // aapt resource value: 72
            public const int Theme_listPreferredItemPaddingRight = 72;
            
            // aapt resource value: 77
            public const int Theme_panelBackground = 77;
            
            // aapt resource value: 79
            public const int Theme_panelMenuListTheme = 79;
            
            // aapt resource value: 78
            public const int Theme_panelMenuListWidth = 78;
            
            // aapt resource value: 60
            public const int Theme_popupMenuStyle = 60;
            
            // aapt resource value: 61
            public const int Theme_popupWindowStyle = 61;
            
            // aapt resource value: 103
            public const int Theme_radioButtonStyle = 103;
            
            // aapt resource value: 104
            public const int Theme_ratingBarStyle = 104;
            
            // aapt resource value: 67
            public const int Theme_searchViewStyle = 67;
            
            // aapt resource value: 52
            public const int Theme_selectableItemBackground = 52;
            
            // aapt resource value: 53
            public const int Theme_selectableItemBackgroundBorderless = 53;
            
            // aapt resource value: 47
            public const int Theme_spinnerDropDownItemStyle = 47;
            
            // aapt resource value: 105
            public const int Theme_spinnerStyle = 105;
            
            // aapt resource value: 106
            public const int Theme_switchStyle = 106;
            
            // aapt resource value: 40
            public const int Theme_textAppearanceLargePopupMenu = 40;
            
            // aapt resource value: 75
            public const int Theme_textAppearanceListItem = 75;
            
            // aapt resource value: 76
            public const int Theme_textAppearanceListItemSmall = 76;
            
            // aapt resource value: 65
            public const int Theme_textAppearanceSearchResultSubtitle = 65;
            
            // aapt resource value: 64
            public const int Theme_textAppearanceSearchResultTitle = 64;
            
            // aapt resource value: 41
            public const int Theme_textAppearanceSmallPopupMenu = 41;
            
            // aapt resource value: 93
            public const int Theme_textColorAlertDialogListItem = 93;
            
            // aapt resource value: 66
            public const int Theme_textColorSearchUrl = 66;
            
            // aapt resource value: 59
            public const int Theme_toolbarNavigationButtonStyle = 59;
            
            // aapt resource value: 58
            public const int Theme_toolbarStyle = 58;
            
            // aapt resource value: 2
            public const int Theme_windowActionBar = 2;
            
            // aapt resource value: 4
            public const int Theme_windowActionBarOverlay = 4;
            
            // aapt resource value: 5
            public const int Theme_windowActionModeOverlay = 5;
            
            // aapt resource value: 9
            public const int Theme_windowFixedHeightMajor = 9;
            
            // aapt resource value: 7
            public const int Theme_windowFixedHeightMinor = 7;
            
            // aapt resource value: 6
            public const int Theme_windowFixedWidthMajor = 6;
            
            // aapt resource value: 8
            public const int Theme_windowFixedWidthMinor = 8;
            
            // aapt resource value: 10
            public const int Theme_windowMinWidthMajor = 10;
            
            // aapt resource value: 11
            public const int Theme_windowMinWidthMinor = 11;
            
            // aapt resource value: 3
            public const int Theme_windowNoTitle = 3;
            
            public static int[] Toolbar;
            
            // aapt resource value: 0
            public const int Toolbar_android_gravity = 0;
            
            // aapt resource value: 1
            public const int Toolbar_android_minHeight = 1;
            
            // aapt resource value: 18
            public const int Toolbar_collapseContentDescription = 18;
            
            // aapt resource value: 17
            public const int Toolbar_collapseIcon = 17;
            
            // aapt resource value: 5
            public const int Toolbar_contentInsetEnd = 5;
            
            // aapt resource value: 6
            public const int Toolbar_contentInsetLeft = 6;
            
            // aapt resource value: 7
            public const int Toolbar_contentInsetRight = 7;
            
            // aapt resource value: 4
            public const int Toolbar_contentInsetStart = 4;
            
            // aapt resource value: 16
            public const int Toolbar_maxButtonHeight = 16;
            
            // aapt resource value: 20
            public const int Toolbar_navigationContentDescription = 20;
            
            // aapt resource value: 19
            public const int Toolbar_navigationIcon = 19;
            
            // aapt resource value: 8
            public const int Toolbar_popupTheme = 8;
            
            // aapt resource value: 3
            public const int Toolbar_subtitle = 3;
            
            // aapt resource value: 10
            public const int Toolbar_subtitleTextAppearance = 10;
            
            // aapt resource value: 2
            public const int Toolbar_title = 2;
            
            // aapt resource value: 15
            public const int Toolbar_titleMarginBottom = 15;
            
            // aapt resource value: 13
            public const int Toolbar_titleMarginEnd = 13;
            
            // aapt resource value: 12
            public const int Toolbar_titleMarginStart = 12;
            
            // aapt resource value: 14
            public const int Toolbar_titleMarginTop = 14;
            
            // aapt resource value: 11
            public const int Toolbar_titleMargins = 11;
            
            // aapt resource value: 9
            public const int Toolbar_titleTextAppearance = 9;
            
            public static int[] View;
            
            // aapt resource value: 0
            public const int View_android_theme = 0;
            
            // aapt resource value: 1
            public const int View_android_focusable = 1;
            
            // aapt resource value: 5
            public const int View_backgroundTint = 5;
            
            // aapt resource value: 6
            public const int View_backgroundTintMode = 6;
            
            // aapt resource value: 3
            public const int View_paddingEnd = 3;
            
            // aapt resource value: 2
            public const int View_paddingStart = 2;
            
            // aapt resource value: 4
            public const int View_theme = 4;
            
            public static int[] ViewStubCompat;
            
            // aapt resource value: 0
            public const int ViewStubCompat_android_id = 0;
            
            // aapt resource value: 2
            public const int ViewStubCompat_android_inflatedId = 2;
            
            // aapt resource value: 1
            public const int ViewStubCompat_android_layout = 1;
            
            public static int[] WalletFragmentOptions;
            
            // aapt resource value: 0
            public const int WalletFragmentOptions_appTheme = 0;
            
            // aapt resource value: 1
            public const int WalletFragmentOptions_environment = 1;
            
            // aapt resource value: 3
            public const int WalletFragmentOptions_fragmentMode = 3;
            
            // aapt resource value: 2
            public const int WalletFragmentOptions_fragmentStyle = 2;
            
            public static int[] WalletFragmentStyle;
            
            // aapt resource value: 3
            public const int WalletFragmentStyle_buyButtonAppearance = 3;
            
            // aapt resource value: 0
            public const int WalletFragmentStyle_buyButtonHeight = 0;
            
            // aapt resource value: 2
            public const int WalletFragmentStyle_buyButtonText = 2;
            
            // aapt resource value: 1
            public const int WalletFragmentStyle_buyButtonWidth = 1;
            
            // aapt resource value: 6
            public const int WalletFragmentStyle_maskedWalletDetailsBackground = 6;
            
            // aapt resource value: 8
            public const int WalletFragmentStyle_maskedWalletDetailsButtonBackground = 8;
            
            // aapt resource value: 7
            public const int WalletFragmentStyle_maskedWalletDetailsButtonTextAppearance = 7;
            
            // aapt resource value: 5
            public const int WalletFragmentStyle_maskedWalletDetailsHeaderTextAppearance = 5;
            
            // aapt resource value: 10
            public const int WalletFragmentStyle_maskedWalletDetailsLogoImageType = 10;
            
            // aapt resource value: 9
            public const int WalletFragmentStyle_maskedWalletDetailsLogoTextColor = 9;
            
            // aapt resource value: 4
            public const int WalletFragmentStyle_maskedWalletDetailsTextAppearance = 4;
            
            public static int[] com_facebook_like_view;
            
            // aapt resource value: 4
            public const int com_facebook_like_view_com_facebook_auxiliary_view_position = 4;
            
            // aapt resource value: 0
            public const int com_facebook_like_view_com_facebook_foreground_color = 0;
            
            // aapt resource value: 5
            public const int com_facebook_like_view_com_facebook_horizontal_alignment = 5;
            
            // aapt resource value: 1
            public const int com_facebook_like_view_com_facebook_object_id = 1;
            
            // aapt resource value: 2
            public const int com_facebook_like_view_com_facebook_object_type = 2;
            
            // aapt resource value: 3
            public const int com_facebook_like_view_com_facebook_style = 3;
            
            public static int[] com_facebook_login_view;
            
            // aapt resource value: 0
            public const int com_facebook_login_view_com_facebook_confirm_logout = 0;
            
            // aapt resource value: 1
            public const int com_facebook_login_view_com_facebook_login_text = 1;
            
            // aapt resource value: 2
            public const int com_facebook_login_view_com_facebook_logout_text = 2;
            
            // aapt resource value: 3
            public const int com_facebook_login_view_com_facebook_tooltip_mode = 3;
            
            public static int[] com_facebook_profile_picture_view;
            
            // aapt resource value: 1
            public const int com_facebook_profile_picture_view_com_facebook_is_cropped = 1;
            
            // aapt resource value: 0
            public const int com_facebook_profile_picture_view_com_facebook_preset_size = 0;
        }
	}
}
#pragma warning restore 1591
