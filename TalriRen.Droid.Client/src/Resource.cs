#pragma warning disable 1591

namespace TalriRen.Droid.Client
{
	public partial class Resource
	{
		public partial class Id
		{
			/// <summary>
			/// The value is copied into each compiled caller, so a changed number reaches a caller
			/// only once that caller is rebuilt. Declaration order does not follow numeric order:
			/// BDayRowLL is 2131559185, BdayOpenGroupImgBtn below is 2131559186 and BDayTV is
			/// 2131559187, so stepping from one member to the next by adding one does not work.
			/// </summary>
			public const int BDayRowLL = 2131559185;

			/// <summary>
			/// These members are compile-time constants, so they can be used as case labels in a
			/// switch over an int. If two labels in the same switch have the same value, the switch
			/// fails to compile.
			/// </summary>
			public const int BDayTV = 2131559187;

			public const int BdayOpenGroupImgBtn = 2131559186;

			/// <summary>
			/// BirthdayGrp_HeaderTV holds 2131558555, far from the BDay values near 2131559185. A
			/// shared name prefix therefore does not put values in one numeric range. Group these
			/// members by name, not by number.
			/// </summary>
			public const int BirthdayGrp_HeaderTV = 2131558555;

			/// <summary>
			/// Block (2131558498) and Inline (2131558497) are separate from the lowercase inline
			/// further down, which holds 2131558484. C# names are case-sensitive, so writing Inline
			/// where inline was meant still compiles and quietly gives a different number.
			/// </summary>
			public const int Block = 2131558498;

			public const int Inline = 2131558497;

			public const int LabelTagImg = 2131559128;

			public const int Month = 2131558493;

			public const int Multiple = 2131558492;

			/// <summary>
			/// None is 2131558496 and lowercase none is 2131558403. As with Inline and inline, the
			/// compiler accepts either spelling, so a slip in capitalisation gives the other value
			/// without any error.
			/// </summary>
			public const int None = 2131558496;

			/// <summary>
			/// Single through Block take the nine values 2131558490 to 2131558498, one each: Single
			/// 490, Range 491, Multiple 492, Month 493, Year 494, Week 495, None 496, Inline 497,
			/// Block 498. They are declared in a different order, so that range cannot be rebuilt
			/// by counting declarations.
			/// </summary>
			public const int Range = 2131558491;

			public const int Single = 2131558490;

			public const int Week = 2131558495;

			public const int Year = 2131558494;

			/// <summary>
			/// Row_Contact_iv (2131559114) and Row_Contact_tv_top (2131559115) mix capitals and
			/// underscores. Names are matched exactly, so a lowercase row_contact_iv is an unknown
			/// name and the build fails; it does not resolve to this value.
			/// </summary>
			public const int Row_Contact_iv = 2131559114;

			public const int Row_Contact_tv_top = 2131559115;

			/// <summary>
			/// action0 (2131559062) begins a run of thirteen consecutive values up to end_padder
			/// (2131559074): cancel_action, status_bar_latest_event_content, media_actions,
			/// action_divider, line1, time, chronometer, text2, line3, text and info come between
			/// them. In this list they are scattered, not together.
			/// </summary>
			public const int action0 = 2131559062;

			/// <summary>
			/// action_bar is 2131558533, one above action_bar_container (2131558532), even though
			/// it is declared first. The run from action_bar_root (2131558528) through
			/// action_context_bar (2131558534) also includes decor_content_parent at 2131558531.
			/// </summary>
			public const int action_bar = 2131558533;

			/// <summary>
			/// action_bar_activity_content (2131558426), action_bar_spinner (427),
			/// action_menu_divider (428) and action_menu_presenter (429) form a second action_
			/// block, about a hundred values below the action_bar_root run. The action_ prefix
			/// alone does not give a single range.
			/// </summary>
			public const int action_bar_activity_content = 2131558426;

			public const int action_bar_container = 2131558532;

			public const int action_bar_root = 2131558528;

			public const int action_bar_spinner = 2131558427;

			public const int action_bar_subtitle = 2131558505;

			/// <summary>
			/// action_bar_title (2131558504) and action_bar_subtitle (2131558505) are adjacent.
			/// action_mode_close_button at 2131558506 comes straight after them, and the alertTitle
			/// and contentPanel members further on continue the same run to 2131558518.
			/// </summary>
			public const int action_bar_title = 2131558504;

			public const int action_context_bar = 2131558534;

			public const int action_divider = 2131559066;

			public const int action_menu_divider = 2131558428;

			public const int action_menu_presenter = 2131558429;

			public const int action_mode_bar = 2131558530;

			public const int action_mode_bar_stub = 2131558529;

			public const int action_mode_close_button = 2131558506;

			public const int activity_chooser_view_content = 2131558507;

			public const int add_fab = 2131558664;

			/// <summary>
			/// adjust_width (2131558458) is numerically one below adjust_height (2131558459),
			/// though it is declared after it. Code that tests either one must name it and not
			/// derive it from the other.
			/// </summary>
			public const int adjust_height = 2131558459;

			public const int adjust_width = 2131558458;

			public const int alertTitle = 2131558517;

			/// <summary>
			/// all_day_tv (2131559021) is immediately followed by all_day_switch (2131559022).
			/// center_view sits just below at 2131559020, and frag_top_bar_container just above at
			/// 2131559023.
			/// </summary>
			public const int all_day_switch = 2131559022;

			public const int all_day_tv = 2131559021;

			public const int always = 2131558415;

			public const int approve_page_once_account_et = 2131558749;

			public const int approve_page_once_tv_msg = 2131558746;

			public const int art = 2131559053;

			public const int attribute_fragments_view_pager = 2131558551;

			public const int attributesViewSwitcher = 2131558552;

			/// <summary>
			/// attributes_time_dial_hours (2131559003) and attributes_time_dial_minutes
			/// (2131559004) are adjacent. clock_img is one below them at 2131559002.
			/// </summary>
			public const int attributes_time_dial_hours = 2131559003;

			public const int attributes_time_dial_minutes = 2131559004;

			public const int automatic = 2131558485;

			public const int background = 2131558737;

			public const int beginning = 2131558410;

			/// <summary>
			/// The five birthdays_single_birthday_ members hold 2131559094 to 2131559098:
			/// iv_priority 094, date 095, divider 096, text 097, btn 098. lv_item_birthday directly
			/// precedes them at 2131559093.
			/// </summary>
			public const int birthdays_single_birthday_btn = 2131559098;

			public const int birthdays_single_birthday_date = 2131559095;

			public const int birthdays_single_birthday_divider = 2131559096;

			public const int birthdays_single_birthday_iv_priority = 2131559094;

			public const int birthdays_single_birthday_text = 2131559097;

			public const int book_now = 2131558473;

			public const int bottom = 2131558442;

			public const int bottom_viewStub = 2131559092;

			public const int box_count = 2131558483;

			public const int btn_action = 2131558742;

			public const int btn_action_label = 2131558743;

			public const int btn_action_text = 2131558824;

			public const int btn_deleteText = 2131558928;

			public const int btn_settings_clear_all = 2131558924;

			public const int btnsLayout = 2131559080;

			public const int button = 2131558482;

			/// <summary>
			/// button1 is 2131559085, between button1_container (084) and button2_container (086).
			/// imageView2 (087) then falls between button2_container and button2 (088), so the
			/// buttonN members do not follow one another numerically.
			/// </summary>
			public const int button1 = 2131559085;

			public const int button1_container = 2131559084;

			public const int button2 = 2131559088;

			public const int button2_container = 2131559086;

			public const int button3 = 2131559089;

			public const int buttonPanel = 2131558523;

			public const int buttons = 2131559057;

			public const int buyButton = 2131558468;

			public const int buy_now = 2131558472;

			public const int buy_with_google = 2131558471;

			public const int bySwitch = 2131558683;

			/// <summary>
			/// The cal_item_ members are spread over 2131559104 to 2131559113: time 104 and
			/// time_bottom 105, then calendar_color_view, cal_type_iv and three row_task_iv_
			/// members in between, then title_tv 111, location_tv 112 and action 113.
			/// </summary>
			public const int cal_item_action = 2131559113;

			public const int cal_item_location_tv = 2131559112;

			public const int cal_item_time = 2131559104;

			public const int cal_item_time_bottom = 2131559105;

			public const int cal_item_title_tv = 2131559111;

			public const int cal_type_iv = 2131559107;

			public const int calendarBtn_iv = 2131559033;

			public const int calendarView = 2131558557;

			public const int calendar_color_iv = 2131559099;

			public const int calendar_color_view = 2131559106;

			public const int calendar_cv = 2131558612;

			public const int calendar_date_tv = 2131559032;

			public const int calendar_expander = 2131558559;

			public const int calendar_textView = 2131559100;

			public const int calendars_lv = 2131558569;

			public const int cancel_action = 2131559063;

			/// <summary>
			/// The members from top (2131558441) through start (2131558453) run in one unbroken
			/// sequence: bottom 442, left 443, right 444, center_vertical 445, fill_vertical 446,
			/// center_horizontal 447, fill_horizontal 448, center 449, fill 450, clip_vertical 451
			/// and clip_horizontal 452.
			/// </summary>
			public const int center = 2131558449;

			public const int center_horizontal = 2131558447;

			public const int center_vertical = 2131558445;

			public const int center_view = 2131559020;

			public const int check_mark_iv = 2131559102;

			public const int checkbox = 2131558525;

			public const int chronometer = 2131559069;

			public const int classic = 2131558475;

			public const int clickRemove = 2131558499;

			public const int clip_horizontal = 2131558452;

			public const int clip_vertical = 2131558451;

			public const int clock_img = 2131559002;

			public const int collapseActionView = 2131558417;

			public const int com_facebook_body_frame = 2131558563;

			public const int com_facebook_button_xout = 2131558565;

			public const int com_facebook_fragment_container = 2131558561;

			public const int com_facebook_login_activity_progress_bar = 2131558562;

			public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131558567;

			public const int com_facebook_tooltip_bubble_view_text_body = 2131558566;

			public const int com_facebook_tooltip_bubble_view_top_pointer = 2131558564;

			public const int contact_details_bottom = 2131559116;

			public const int container = 2131558703;

			public const int content = 2131558550;

			public const int contentPanel = 2131558518;

			public const int content_area = 2131559091;

			public const int custom = 2131558522;

			public const int customPanel = 2131558521;

			/// <summary>
			/// daily_agenda_tv (2131559191) is one below daily_agenda_switch (2131559192).
			/// weather_alerts_tv and weather_alerts_switch above form the same text-then-switch
			/// pair at 2131559189 and 2131559190.
			/// </summary>
			public const int daily_agenda_switch = 2131559192;

			public const int daily_agenda_tv = 2131559191;

			public const int date_callendar_img = 2131558996;

			public const int decor_content_parent = 2131558531;

			public const int default_activity_button = 2131558510;

			public const int default_control_frame = 2131559052;

			public const int default_label_tv = 2131559101;

			public const int delete_x = 2131558643;

			public const int dialog = 2131558418;

			public const int dialogContent = 2131559077;

			public const int dim = 2131558745;

			public const int dim_top_bar = 2131558674;

			public const int disableHome = 2131558409;

			public const int disconnect = 2131559058;

			public const int display_always = 2131558486;

			public const int div = 2131558829;

			public const int divider = 2131559044;

			public const int donate_with_google = 2131558474;

			public const int done_btn = 2131558570;

			public const int drawer_layout = 2131558548;

			public const int dropdown = 2131558419;

			public const int dummy = 2131558665;

			public const int editItemContent = 2131558571;

			public const int editLabelImg = 2131559131;

			public const int editTask_header = 2131558614;

			public const int edit_query = 2131558535;

			public const int edit_text_frame = 2131558641;

			public const int email_or_pw_toggle = 2131558748;

			public const int empty_view = 2131558560;

			public const int end = 2131558412;

			public const int end_padder = 2131559074;

			/// <summary>
			/// The start and end members mirror each other in four-value blocks. starts_tv,
			/// event_start_year_label, event_starts_date_tv and event_starts_time_tv take
			/// 2131559012 to 015. ends_tv, event_end_year_label, event_ends_date_tv and
			/// event_ends_time_tv take 016 to 019.
			/// </summary>
			public const int ends_tv = 2131559016;

			public const int enterAlways = 2131558437;

			public const int enterAlwaysCollapsed = 2131558438;

			public const int envelope_image = 2131559133;

			public const int event_btn = 2131559030;

			public const int event_end_year_label = 2131559017;

			public const int event_ends_date_tv = 2131559018;

			public const int event_ends_time_tv = 2131559019;

			public const int event_floater = 2131558579;

			public const int event_start_year_label = 2131559013;

			public const int event_starts_date_tv = 2131559014;

			public const int event_starts_time_tv = 2131559015;

			public const int events_recycler_view = 2131558558;

			public const int exitUntilCollapsed = 2131558436;

			public const int expand_activities_button = 2131558508;

			public const int expanded_menu = 2131558524;

			public const int fill = 2131558450;

			public const int fill_horizontal = 2131558448;

			public const int fill_vertical = 2131558446;

			/// <summary>
			/// fixed is a C# keyword, so this member is declared with the verbatim prefix and
			/// written Resource.Id.@fixed in code. The @ is not part of the member's name. Its
			/// value is 2131558456, between scrollable (455) and view_offset_helper (457).
			/// </summary>
			public const int @fixed = 2131558456;

			public const int flingRemove = 2131558500;

			/// <summary>
			/// The forgot-password members fill 2131558631 to 2131558639. forgotpass_tv_header is
			/// 631 and forgotpass_btn is 635. The two progress members are 636 and 637. The _link
			/// member (638) comes one before the plain bottom_instructions member (639), the
			/// reverse of their declared order.
			/// </summary>
			public const int forgot_passwordProgress = 2131558637;

			public const int forgot_password_ll_progress = 2131558636;

			public const int forgotpass_btn = 2131558635;

			public const int forgotpass_et = 2131558634;

			public const int forgotpass_tv_after_reset_bottom_instructions = 2131558639;

			public const int forgotpass_tv_after_reset_bottom_instructions_link = 2131558638;

			public const int forgotpass_tv_header = 2131558631;

			public const int forgotpass_tv_instructions = 2131558632;

			public const int forgotpass_tv_instructions_after_reset = 2131558633;

			/// <summary>
			/// The two naming styles interleave numerically. fragEditTaskBtn1RL is 2131558622,
			/// frag_edit_task_btn_btn1 is 623 and fragEditTaskBtn1TV is 624. The Btn2 trio repeats
			/// this at 625, 626 and 627.
			/// </summary>
			public const int fragEditTaskBtn1RL = 2131558622;

			public const int fragEditTaskBtn1TV = 2131558624;

			public const int fragEditTaskBtn2RL = 2131558625;

			public const int fragEditTaskBtn2TV = 2131558627;

			/// <summary>
			/// The frag_attributes_ members step in fours: ll, tv, btn, tv_bottom. For example,
			/// location is 581 to 584 and time is 585 to 588 (all 21315585xx). ll_floater takes
			/// 2131558601 on its own, which is why ll_priority begins at 602 instead of 601.
			/// </summary>
			public const int frag_attributes_btn_calendar = 2131558595;

			public const int frag_attributes_btn_label = 2131558608;

			public const int frag_attributes_btn_location = 2131558583;

			public const int frag_attributes_btn_notes = 2131558599;

			public const int frag_attributes_btn_priority = 2131558604;

			public const int frag_attributes_btn_share = 2131558591;

			public const int frag_attributes_btn_time = 2131558587;

			public const int frag_attributes_ll_calendars = 2131558593;

			public const int frag_attributes_ll_floater = 2131558601;

			public const int frag_attributes_ll_labels = 2131558606;

			public const int frag_attributes_ll_location = 2131558581;

			public const int frag_attributes_ll_notes = 2131558597;

			public const int frag_attributes_ll_priority = 2131558602;

			public const int frag_attributes_ll_share = 2131558589;

			public const int frag_attributes_ll_slider_container = 2131558580;

			public const int frag_attributes_ll_time = 2131558585;

			public const int frag_attributes_tv_calendar = 2131558594;

			public const int frag_attributes_tv_calendar_bottom = 2131558596;

			public const int frag_attributes_tv_label = 2131558607;

			public const int frag_attributes_tv_label_bottom = 2131558609;

			public const int frag_attributes_tv_location = 2131558582;

			public const int frag_attributes_tv_location_bottom = 2131558584;

			public const int frag_attributes_tv_notes = 2131558598;

			public const int frag_attributes_tv_notes_bottom = 2131558600;

			public const int frag_attributes_tv_priority = 2131558603;

			public const int frag_attributes_tv_priority_bottom = 2131558605;

			public const int frag_attributes_tv_share = 2131558590;

			public const int frag_attributes_tv_share_bottom = 2131558592;

			public const int frag_attributes_tv_time = 2131558586;

			public const int frag_attributes_tv_time_bottom = 2131558588;

			public const int frag_edit_task_bottom_divier = 2131558629;

			public const int frag_edit_task_btn_btn1 = 2131558623;

			public const int frag_edit_task_btn_btn2 = 2131558626;

			public const int frag_edit_task_btn_complete = 2131558628;

			public const int frag_edit_task_btn_delete = 2131558621;

			public const int frag_edit_task_buttons = 2131558620;

			public const int frag_edit_task_container = 2131558615;

			public const int frag_edit_task_et_title = 2131558618;

			public const int frag_edit_task_iv_pencil = 2131558617;

			public const int frag_edit_task_iv_pripority_flag = 2131558616;

			public const int frag_edit_task_pic_friend = 2131558630;

			public const int frag_edit_task_rl_container = 2131558613;

			public const int frag_edit_task_tv_title = 2131558619;

			public const int frag_labels_whole = 2131558640;

			/// <summary>
			/// The frag_menu_ members lie between frag_menu_container_ll (2131558680) and
			/// frag_menu_tv_removed_tasks (2131558702). Members without that prefix, such as
			/// sortByLabel (682) and menu_smart_alerts (687), are interleaved among them.
			/// </summary>
			public const int frag_menu_container_ll = 2131558680;

			public const int frag_menu_iv_my_links = 2131558685;

			public const int frag_menu_iv_settings = 2131558691;

			public const int frag_menu_spread_the_love_btn_email = 2131558700;

			public const int frag_menu_spread_the_love_btn_fb = 2131558699;

			public const int frag_menu_tv_my_links = 2131558686;

			public const int frag_menu_tv_removed_tasks = 2131558702;

			public const int frag_menu_tv_settings = 2131558692;

			public const int frag_notes_btn_deleteText = 2131558813;

			public const int frag_notes_whole = 2131558576;

			public const int frag_notifications = 2131558673;

			public const int frag_shared_whole = 2131558926;

			public const int frag_shortcut_bar_bottom_divider = 2131558951;

			public const int frag_shortcut_bar_btn_call = 2131558938;

			public const int frag_shortcut_bar_btn_email = 2131558944;

			public const int frag_shortcut_bar_btn_errand = 2131558950;

			public const int frag_shortcut_bar_btn_gift = 2131558947;

			public const int frag_shortcut_bar_btn_meeting = 2131558935;

			public const int frag_shortcut_bar_btn_text = 2131558941;

			public const int frag_shortcut_bar_contacts_ll_container = 2131558952;

			/// <summary>
			/// frag_shortcut_bar_container is 2131558931 and frag_shortcut_bar_layout is 932. Each
			/// column then takes a ll, tv, btn triplet in steps of three.
			/// </summary>
			public const int frag_shortcut_bar_container = 2131558931;

			public const int frag_shortcut_bar_layout = 2131558932;

			/// <summary>
			/// The column numbers do not match numeric order. ll_col_6 is lowest at 2131558933,
			/// then col_1 936, col_2 939, col_3 942, col_5 945 and col_4 948. So col_5 comes before
			/// col_4, and a column's position cannot be taken from its suffix.
			/// </summary>
			public const int frag_shortcut_bar_ll_col_1 = 2131558936;

			public const int frag_shortcut_bar_ll_col_2 = 2131558939;

			public const int frag_shortcut_bar_ll_col_3 = 2131558942;

			public const int frag_shortcut_bar_ll_col_4 = 2131558948;

			public const int frag_shortcut_bar_ll_col_5 = 2131558945;

			public const int frag_shortcut_bar_ll_col_6 = 2131558933;

			public const int frag_shortcut_bar_lv_contacts = 2131558953;

			public const int frag_shortcut_bar_tv_call = 2131558937;

			public const int frag_shortcut_bar_tv_close = 2131558954;

			public const int frag_shortcut_bar_tv_email = 2131558943;

			public const int frag_shortcut_bar_tv_errand = 2131558949;

			public const int frag_shortcut_bar_tv_gift = 2131558946;

			public const int frag_shortcut_bar_tv_meeting = 2131558934;

			public const int frag_shortcut_bar_tv_text = 2131558940;

			public const int frag_time_whole = 2131558994;

			public const int frag_top_bar_add_layout = 2131559024;

			public const int frag_top_bar_btn_deleteText = 2131559042;

			public const int frag_top_bar_btn_mic = 2131559041;

			public const int frag_top_bar_cancel = 2131559026;

			/// <summary>
			/// The frag_top_bar_ members begin at frag_top_bar_container (2131559023) and end with
			/// frag_top_bar_btn_deleteText (2131559042). task_btn, event_btn and menu_btn are
			/// interleaved among them, at 029, 030 and 038.
			/// </summary>
			public const int frag_top_bar_container = 2131559023;

			public const int frag_top_bar_done = 2131559027;

			public const int frag_top_bar_et_task = 2131559040;

			public const int frag_top_bar_input_fl = 2131559039;

			public const int frag_top_bar_middle_panel = 2131559031;

			public const int frag_top_bar_more = 2131559037;

			public const int frag_top_bar_switch_layout = 2131559028;

			public const int frag_top_bar_tv_header = 2131559025;

			/// <summary>
			/// Declared order is labels, notes, shared, time, but numeric order is fragframetime
			/// 2131558667, fragframeshared 668, fragframelabels 669, fragframenotes 670.
			/// </summary>
			public const int fragframelabels = 2131558669;

			public const int fragframenotes = 2131558670;

			public const int fragframeshared = 2131558668;

			public const int fragframetime = 2131558667;

			public const int frameLayout1 = 2131559090;

			public const int google_plus_share = 2131558698;

			public const int grayscale = 2131558476;

			public const int holo_dark = 2131558463;

			public const int holo_light = 2131558464;

			public const int home = 2131558430;

			public const int homeAsUp = 2131558406;

			public const int hybrid = 2131558462;

			public const int icon = 2131558512;

			public const int ifRoom = 2131558414;

			public const int image = 2131558509;

			/// <summary>
			/// The digit in imageViewN does not order the values. imageView1 is 2131558688,
			/// imageView2 is 2131559087, imageView3 is 2131558707 and imageView4 is 2131558710, so
			/// imageView2 is the largest by several hundred.
			/// </summary>
			public const int imageView1 = 2131558688;

			public const int imageView2 = 2131559087;

			public const int imageView3 = 2131558707;

			public const int imageView4 = 2131558710;

			public const int info = 2131559073;

			public const int inline = 2131558484;

			public const int iv_missed_calls_setting = 2131558712;

			public const int iv_plus = 2131559122;

			public const int labelRow = 2131559127;

			public const int labelTrashImg = 2131559130;

			public const int label_row_tv_text = 2131559129;

			public const int labels_et = 2131558642;

			public const int labels_lv = 2131558644;

			public const int large = 2131558489;

			public const int left = 2131558443;

			public const int leftButton = 2131559201;

			public const int line1 = 2131559067;

			public const int line3 = 2131559071;

			public const int linearLayout1 = 2131558655;

			public const int linearLayout10 = 2131558721;

			public const int linearLayout11 = 2131558724;

			public const int linearLayout12 = 2131558727;

			public const int linearLayout13 = 2131558730;

			public const int linearLayout14 = 2131558733;

			public const int linearLayout2 = 2131558647;

			public const int linearLayout3 = 2131558696;

			/// <summary>
			/// linearLayout8 (2131558715) through linearLayout14 (2131558733) step by three. Each
			/// sits directly below a top/bottom text pair in the snooze members further down; for
			/// example, linearLayout8 is 715 and the 5_min pair is 716 and 717.
			/// </summary>
			public const int linearLayout8 = 2131558715;

			public const int linearLayout9 = 2131558718;

			public const int list = 2131558611;

			public const int listMode = 2131558401;

			public const int list_item = 2131558511;

			public const int ll_add_task = 2131558706;

			public const int ll_dismiss = 2131558709;

			/// <summary>
			/// loader_ll (2131558863), loader_tv_please_wait (864), loader_progress (865),
			/// loader_iv_green_check (866) and loader_tv_bottom_message (867) form the same
			/// five-step pattern as the my_links progress members at 2131558989 to 993.
			/// </summary>
			public const int loader_iv_green_check = 2131558866;

			public const int loader_ll = 2131558863;

			public const int loader_progress = 2131558865;

			public const int loader_tv_bottom_message = 2131558867;

			public const int loader_tv_please_wait = 2131558864;

			public const int location_text_et = 2131558575;

			/// <summary>
			/// The login members run from login_tv_header (2131558645) to login_tv_forgot_password
			/// (658). Each label sits one below its field: login_tv_email 650 and login_et_email
			/// 651, login_tv_password 653 and login_et_password 654.
			/// </summary>
			public const int login_btn_login = 2131558657;

			public const int login_et_email = 2131558651;

			public const int login_et_password = 2131558654;

			public const int login_tl_form = 2131558648;

			public const int login_tv_email = 2131558650;

			public const int login_tv_forgot_password = 2131558658;

			public const int login_tv_header = 2131558645;

			public const int login_tv_password = 2131558653;

			public const int login_tv_validation = 2131558656;

			public const int long_tap_tv = 2131558568;

			public const int lv_item_birthday = 2131559093;

			public const int lv_items = 2131559079;

			public const int main_btn_done_for_slider = 2131558573;

			public const int main_debug_indicator = 2131558679;

			public const int main_dim = 2131558663;

			public const int main_fl_attribute_bar = 2131558672;

			public const int main_fl_edit_task_frag = 2131558675;

			/// <summary>
			/// main_whole (2131558659) begins a run that goes through main_debug_indicator (679).
			/// Members without the main_ prefix, such as add_fab (664), slider (666) and the four
			/// fragframe members (667 to 670), are interleaved in it.
			/// </summary>
			public const int main_fl_tasks = 2131558660;

			public const int main_fl_top_bar = 2131558661;

			public const int main_ll_loader = 2131558676;

			public const int main_loader_tv = 2131558678;

			public const int main_pb = 2131558677;

			public const int main_plate_left_btn_inner = 2131559034;

			public const int main_plate_right_btn_inner = 2131559035;

			public const int main_rl_birthdays = 2131558662;

			public const int main_shortcut_bar_frag = 2131558671;

			/// <summary>
			/// The date parts of main_task_details_time_ll_date run day 2131558997, month 998, year
			/// 999. main_task_details_time_tv_due_date then crosses into the next thousand at
			/// 2131559000, with main_task_details_time_btn_due_time at 001.
			/// </summary>
			public const int main_task_details_time_btn_due_time = 2131559001;

			public const int main_task_details_time_ll_date = 2131558995;

			public const int main_task_details_time_ll_date_tv_bottom_month = 2131558998;

			public const int main_task_details_time_ll_date_tv_bottom_year = 2131558999;

			public const int main_task_details_time_ll_date_tv_top_day_of_month = 2131558997;

			public const int main_task_details_time_tv_due_date = 2131559000;

			public const int main_task_details_time_tv_due_time = 2131559005;

			public const int main_top_notification_circle = 2131559036;

			public const int main_whole = 2131558659;

			public const int map_container = 2131558574;

			public const int match_parent = 2131558470;

			public const int media_actions = 2131559065;

			public const int media_route_control_frame = 2131559051;

			public const int media_route_list = 2131559047;

			public const int menu_btn = 2131559038;

			public const int menu_my_links = 2131558684;

			public const int menu_settings = 2131558690;

			public const int menu_smart_alerts = 2131558687;

			public const int menu_supportLabel = 2131558694;

			public const int messageTV = 2131558747;

			public const int messenger_send_button = 2131559046;

			public const int middle = 2131558411;

			public const int mini = 2131558454;

			public const int missed_notification_counter = 2131559209;

			public const int missed_notification_counter_bg = 2131559208;

			public const int missed_notification_frame = 2131559207;

			public const int monochrome = 2131558477;

			public const int month_title = 2131558556;

			public const int multiply = 2131558424;

			public const int my_links_exlv = 2131558782;

			public const int my_links_finincials_wv = 2131558988;

			public const int my_links_fl_steps = 2131558768;

			public const int my_links_group_row__minindicator_left = 2131559123;

			public const int my_links_group_row_add = 2131559139;

			public const int my_links_group_row_btn_add = 2131559140;

			public const int my_links_group_row_explaination = 2131559141;

			public const int my_links_group_row_header = 2131559138;

			public const int my_links_group_row_min_add = 2131559125;

			public const int my_links_group_row_min_btn_add = 2131559126;

			public const int my_links_group_row_min_header = 2131559124;

			public const int my_links_header = 2131558762;

			public const int my_links_iv_green_check = 2131558992;

			public const int my_links_list_btn_deleteText = 2131558753;

			public const int my_links_list_btn_search = 2131558752;

			public const int my_links_list_container = 2131558761;

			public const int my_links_list_header_container = 2131558788;

			public const int my_links_list_lv = 2131558755;

			public const int my_links_list_manual_links_btn = 2131558763;

			public const int my_links_list_search_et = 2131558751;

			public const int my_links_list_sub_header = 2131558766;

			public const int my_links_list_sub_header_popular = 2131558754;

			public const int my_links_list_sub_header_tv = 2131558767;

			public const int my_links_list_tv_header = 2131558765;

			public const int my_links_ll_progress = 2131558989;

			public const int my_links_manual_links_account_name_et = 2131558771;

			public const int my_links_manual_links_account_name_tv = 2131558770;

			public const int my_links_manual_links_cancel_btn = 2131558778;

			public const int my_links_manual_links_create_ll = 2131558776;

			public const int my_links_manual_links_done_btn = 2131558779;

			public const int my_links_manual_links_due_date_et = 2131558773;

			public const int my_links_manual_links_due_date_tv = 2131558772;

			/// <summary>
			/// The manual-links form alternates label and field. account_name_tv is 2131558770 and
			/// its et is 771, due_date is 772 and 773, url is 774 and 775. create_ll, switch,
			/// cancel_btn and done_btn follow at 776 to 779.
			/// </summary>
			public const int my_links_manual_links_ll = 2131558769;

			public const int my_links_manual_links_switch = 2131558777;

			public const int my_links_manual_links_url_et = 2131558775;

			public const int my_links_manual_links_url_tv = 2131558774;

			public const int my_links_pb = 2131558991;

			public const int my_links_pb_tv_bottom_message = 2131558993;

			public const int my_links_row_item_btn_disconnect = 2131559142;

			public const int my_links_row_item_tv = 2131559143;

			public const int my_links_social_networks_ll_1 = 2131558793;

			public const int my_links_social_networks_ll_1_facebook = 2131558794;

			public const int my_links_social_networks_ll_1_iv_fb_check = 2131558797;

			public const int my_links_social_networks_ll_1_iv_fb_link = 2131558798;

			public const int my_links_social_networks_ll_1_tv_fb_subtitle = 2131558796;

			public const int my_links_social_networks_ll_1_tv_fb_title = 2131558795;

			public const int my_links_social_networks_ll_2 = 2131558800;

			public const int my_links_social_networks_ll_2_btn_gplus_link = 2131558805;

			public const int my_links_social_networks_ll_2_gplus = 2131558801;

			public const int my_links_social_networks_ll_2_iv_gplus_check = 2131558804;

			public const int my_links_social_networks_ll_2_tv_gplus_subtitle = 2131558803;

			public const int my_links_social_networks_ll_2_tv_gplus_title = 2131558802;

			public const int my_links_social_networks_sep1 = 2131558792;

			public const int my_links_social_networks_sep2 = 2131558799;

			public const int my_links_social_networks_sub_header = 2131558789;

			public const int my_links_social_networks_sub_header_left_marker = 2131558790;

			public const int my_links_social_networks_sub_header_tv = 2131558791;

			public const int my_links_step_2_btn_connect = 2131558750;

			public const int my_links_step_2_ll_form = 2131558759;

			public const int my_links_step_2_tv_enter_login_information = 2131558758;

			public const int my_links_step_2_tv_provider_name = 2131558757;

			public const int my_links_step_2_tv_validations = 2131558760;

			public const int my_links_step_3_ll_form = 2131558785;

			public const int my_links_step_3_tv_validations = 2131558786;

			public const int my_links_step_security_btn_connect = 2131558787;

			public const int my_links_step_security_tv_body = 2131558784;

			public const int my_links_tr_btn = 2131558806;

			public const int my_links_tr_foot_note = 2131558808;

			public const int my_links_tr_tv_below_btn = 2131558807;

			public const int my_links_tv_header = 2131558781;

			public const int my_links_whole = 2131558780;

			public const int mylinks_security_question_header = 2131558783;

			public const int mylinks_btn_back = 2131558764;

			public const int mylinks_pb_tv_please_wait = 2131558990;

			public const int nav_invite = 2131559219;

			/// <summary>
			/// The nav_ members take 2131559212 to 2131559220 in an order unlike their names:
			/// my_links 212, smart_alerts 213, settings 214, tutorials 216, support 217, rate_us
			/// 218, invite 219, removed_tasks 220. sub_group holds 215.
			/// </summary>
			public const int nav_my_links = 2131559212;

			public const int nav_rate_us = 2131559218;

			/// <summary>
			/// nav_removed_tasks is 2131559220, which is 15924427 below int.MaxValue (2147483647).
			/// Every value in this class is a ten-digit literal starting 213155, so each one fits
			/// in a signed int with no overflow.
			/// </summary>
			public const int nav_removed_tasks = 2131559220;

			public const int nav_settings = 2131559214;

			public const int nav_smart_alerts = 2131559213;

			public const int nav_support = 2131559217;

			public const int nav_tutorials = 2131559216;

			public const int nav_view = 2131558549;

			/// <summary>
			/// negativeBtn (2131559081), neutralBtn (082) and positiveBtn (083) are consecutive.
			/// btnsLayout at 080 and lv_items at 079 come just below them.
			/// </summary>
			public const int negativeBtn = 2131559081;

			public const int neutralBtn = 2131559082;

			public const int never = 2131558413;

			public const int never_display = 2131558487;

			public const int none = 2131558403;

			public const int normal = 2131558400;

			public const int note_btn_edit_delete = 2131559149;

			public const int note_delBtn = 2131559150;

			public const int note_image_btn_back = 2131558810;

			public const int note_image_iv = 2131558811;

			public const int note_image_tv_name = 2131558809;

			public const int note_item = 2131559146;

			public const int note_row_iv_type = 2131559147;

			public const int note_row_tv_text = 2131559148;

			public const int note_text_tv = 2131558577;

			/// <summary>
			/// notes_et (2131558812), frag_notes_btn_deleteText (813), notes_btn_cam (814),
			/// notes_btn_mic (815) and notes_lv (816) are consecutive. The top-bar members use the
			/// opposite order, with the mic button (2131559041) before deleteText (042).
			/// </summary>
			public const int notes_btn_cam = 2131558814;

			public const int notes_btn_mic = 2131558815;

			public const int notes_et = 2131558812;

			public const int notes_lv = 2131558816;

			public const int notification_actions_bottom = 2131558705;

			public const int notification_actions_bottom_btn_dismiss = 2131558819;

			public const int notification_actions_bottom_btn_review = 2131558820;

			public const int notification_actions_bottom_btn_snooze = 2131558817;

			public const int notification_actions_bottom_snooze_choices = 2131558714;

			public const int notification_actions_bottom_snooze_scrollview = 2131558713;

			/// <summary>
			/// Each snooze choice has a top value and a bottom value one apart: 5_min 716 and 717,
			/// 15_min 719 and 720, 30_min 722 and 723, 1_hour 725 and 726, 2_hour 728 and 729,
			/// 1_day 731 and 732, 2_days 734 and 735 (all 2131558xxx).
			/// </summary>
			public const int notification_actions_bottom_snooze_scrollview_15_min_bottom_tv = 2131558720;

			public const int notification_actions_bottom_snooze_scrollview_15_min_top_tv = 2131558719;

			public const int notification_actions_bottom_snooze_scrollview_1_day_bottom_tv = 2131558732;

			public const int notification_actions_bottom_snooze_scrollview_1_day_top_tv = 2131558731;

			public const int notification_actions_bottom_snooze_scrollview_1_hour_bottom_tv = 2131558726;

			public const int notification_actions_bottom_snooze_scrollview_1_hour_top_tv = 2131558725;

			public const int notification_actions_bottom_snooze_scrollview_2_days_bottom_tv = 2131558735;

			public const int notification_actions_bottom_snooze_scrollview_2_days_top_tv = 2131558734;

			public const int notification_actions_bottom_snooze_scrollview_2_hour_bottom_tv = 2131558729;

			public const int notification_actions_bottom_snooze_scrollview_2_hour_top_tv = 2131558728;

			public const int notification_actions_bottom_snooze_scrollview_30_min_bottom_tv = 2131558723;

			public const int notification_actions_bottom_snooze_scrollview_30_min_top_tv = 2131558722;

			public const int notification_actions_bottom_snooze_scrollview_5_min_bottom_tv = 2131558717;

			public const int notification_actions_bottom_snooze_scrollview_5_min_top_tv = 2131558716;

			/// <summary>
			/// The notification center members are consecutive from notifications_center
			/// (2131558825) to notification_center_btn_done (831). header_layout is 826, header is
			/// 827, header_count is 828, div is 829 and lv_notifications is 830.
			/// </summary>
			public const int notification_center_btn_done = 2131558831;

			public const int notification_center_header = 2131558827;

			public const int notification_center_header_count = 2131558828;

			public const int notification_center_header_layout = 2131558826;

			public const int notification_center_ll_dismiss = 2131559159;

			public const int notification_center_ll_review = 2131559162;

			public const int notification_center_ll_snooze = 2131559156;

			public const int notification_center_lv_notifications = 2131558830;

			public const int notification_layout_anim = 2131558823;

			public const int notification_layout_header = 2131558736;

			public const int notification_layout_header_task_sub_title = 2131558740;

			public const int notification_layout_header_task_sub_title_right = 2131558741;

			public const int notification_layout_header_task_title = 2131558822;

			public const int notification_logo = 2131558738;

			public const int notification_slider = 2131558704;

			public const int notifications_center = 2131558825;

			public const int onDown = 2131558501;

			public const int onLongPress = 2131558503;

			public const int onMove = 2131558502;

			public const int open_graph = 2131558479;

			public const int page = 2131558480;

			public const int parallax = 2131558440;

			public const int parentPanel = 2131558514;

			/// <summary>
			/// Unlike imageViewN and linearLayoutN, passcode_1 to passcode_4 follow their digits:
			/// 2131558837, 838, 839 and 840. passcode_ll_code sits one below them at 836.
			/// </summary>
			public const int passcode_1 = 2131558837;

			public const int passcode_2 = 2131558838;

			public const int passcode_3 = 2131558839;

			public const int passcode_4 = 2131558840;

			public const int passcode_btn_back = 2131558833;

			public const int passcode_header = 2131558832;

			public const int passcode_ll_code = 2131558836;

			public const int passcode_text_instructions = 2131558835;

			public const int passcode_tv_header = 2131558834;

			public const int pin = 2131558439;

			public const int play_pause = 2131559054;

			public const int plus_button = 2131559210;

			public const int popup_content = 2131559076;

			public const int popup_lv = 2131558843;

			public const int popup_tv = 2131558842;

			public const int popup_userInput = 2131559078;

			public const int positiveBtn = 2131559083;

			public const int post_icon = 2131558861;

			/// <summary>
			/// post_on_wall_header (2131558850), post_on_wall_btn_back (851) and
			/// post_on_wall_tv_header (852) repeat the header, back-button, header-text order of
			/// passcode_header, passcode_btn_back and passcode_tv_header at 832 to 834.
			/// </summary>
			public const int post_on_wall_btn_back = 2131558851;

			public const int post_on_wall_btn_post = 2131558860;

			public const int post_on_wall_et = 2131558859;

			public const int post_on_wall_greet = 2131558856;

			public const int post_on_wall_header = 2131558850;

			public const int post_on_wall_iv_person = 2131558855;

			public const int post_on_wall_text_section = 2131558858;

			public const int post_on_wall_top_section = 2131558854;

			public const int post_on_wall_tv_header = 2131558852;

			public const int post_on_wall_tv_name = 2131558857;

			public const int post_text = 2131558862;

			public const int production = 2131558465;

			public const int progress_circle = 2131558756;

			public const int progress_circular = 2131558431;

			public const int progress_horizontal = 2131558432;

			public const int radio = 2131558527;

			public const int rate_us = 2131558695;

			public const int reminder_tv_reminder = 2131559007;

			public const int reminder_tv_reminder_details = 2131559008;

			public const int removed_items_item = 2131559168;

			public const int removed_items_item_tv_task = 2131559169;

			public const int removed_items_item_tv_task_btn_delete = 2131559170;

			public const int repeat_btn_set = 2131558848;

			public const int repeat_tv_repeat = 2131559010;

			public const int repeat_tv_repeat_details = 2131559011;

			public const int right = 2131558444;

			public const int rightButton = 2131559202;

			public const int route_name = 2131559049;

			public const int rowTask_divider = 2131559182;

			public const int rowTask_shadowView = 2131559179;

			public const int row_group_date = 2131559119;

			public const int row_group_divider = 2131559118;

			public const int row_group_title = 2131559117;

			public const int row_group_weather = 2131559120;

			public const int row_my_links_list_item_btn_add = 2131559145;

			public const int row_my_links_list_item_tv = 2131559144;

			public const int row_notification_attributes = 2131559155;

			/// <summary>
			/// From notification_center_ll_snooze (2131559156) the row actions step in ll, tv, btn
			/// triplets. Snooze is 156 to 158, dismiss 159 to 161 and review 162 to 164. tv_accept
			/// (165) and tv_decline (166) follow alone.
			/// </summary>
			public const int row_notification_attributes_btn_dismiss = 2131559161;

			public const int row_notification_attributes_btn_review = 2131559164;

			public const int row_notification_attributes_btn_snooze = 2131559158;

			public const int row_notification_attributes_tv_accept = 2131559165;

			public const int row_notification_attributes_tv_decline = 2131559166;

			public const int row_notification_attributes_tv_dismiss = 2131559160;

			public const int row_notification_attributes_tv_review = 2131559163;

			public const int row_notification_attributes_tv_snooze = 2131559157;

			public const int row_notification_btn_action = 2131559154;

			public const int row_notification_iv_icon = 2131559151;

			public const int row_notification_tv_date = 2131559152;

			public const int row_notification_tv_text = 2131559153;

			public const int row_popup_tv = 2131559167;

			public const int row_shared_email = 2131559136;

			public const int row_shared_iv_contact = 2131559132;

			public const int row_shared_name = 2131559134;

			public const int row_shared_status = 2131559135;

			public const int row_sound_tv = 2131559171;

			/// <summary>
			/// The row_task members around here lie between task_item (2131559172) and
			/// row_task_tv_due_date_changed (184). rowTask_shadowView (179) and rowTask_divider
			/// (182) are interleaved, and BDayRowLL continues at 185.
			/// </summary>
			public const int row_task_bd_panel = 2131559180;

			public const int row_task_bday_panel_with_shadow = 2131559178;

			public const int row_task_btn_action = 2131559176;

			public const int row_task_btn_action_ll = 2131559177;

			public const int row_task_btn_complete = 2131559205;

			public const int row_task_btn_delete = 2131559137;

			public const int row_task_btn_fb = 2131559181;

			public const int row_task_btn_gift = 2131559183;

			public const int row_task_iv_note = 2131559110;

			public const int row_task_iv_passed = 2131559174;

			public const int row_task_iv_priority = 2131559103;

			public const int row_task_iv_repeat = 2131559108;

			public const int row_task_iv_shared = 2131559109;

			public const int row_task_tv_date = 2131559173;

			public const int row_task_tv_due_date_changed = 2131559184;

			public const int row_task_tv_text = 2131559175;

			public const int sandbox = 2131558466;

			public const int satellite = 2131558460;

			public const int screen = 2131558425;

			public const int scroll = 2131558435;

			public const int scrollView = 2131558519;

			public const int scrollable = 2131558455;

			public const int search_badge = 2131558537;

			public const int search_bar = 2131558536;

			public const int search_button = 2131558538;

			public const int search_close_btn = 2131558543;

			public const int search_edit_frame = 2131558539;

			public const int search_go_btn = 2131558545;

			public const int search_mag_icon = 2131558540;

			public const int search_plate = 2131558541;

			public const int search_src_text = 2131558542;

			public const int search_voice_btn = 2131558546;

			public const int select_dialog_listview = 2131558547;

			public const int selectionDetails = 2131558469;

			public const int setDateTimePicker_btn_cancel = 2131558876;

			public const int setDateTimePicker_btn_set = 2131558877;

			public const int setDateTimePicker_datePicker = 2131558873;

			public const int setDateTimePicker_divider = 2131558874;

			public const int setDateTimePicker_timePicker = 2131558875;

			public const int setDateTimePicker_tv_header = 2131558869;

			/// <summary>
			/// In each clear/set pair, clear is one below set. setDate_btn_clear is 2131558880 and
			/// setDate_btn_set is 881. setTime_btn_clear is 884 and setTime_btn_set is 885.
			/// set_default_reminder_btn_clear and set_default_reminder_btn_set are 844 and 845.
			/// </summary>
			public const int setDate_btn_clear = 2131558880;

			public const int setDate_btn_set = 2131558881;

			public const int setDate_datePicker = 2131558879;

			public const int setDate_tv_header = 2131558878;

			public const int setTime_btn_clear = 2131558884;

			public const int setTime_btn_set = 2131558885;

			public const int setTime_timePicker = 2131558883;

			public const int setTime_tv_time = 2131558882;

			public const int set_default_reminder_btn_clear = 2131558844;

			public const int set_default_reminder_btn_set = 2131558845;

			public const int set_reminder_container = 2131558868;

			public const int set_reminder_scroller = 2131558871;

			public const int set_reminder_scroller_container = 2131558870;

			public const int set_reminder_sound_btn_clear = 2131558846;

			public const int set_reminder_sound_set = 2131558847;

			public const int set_reminder_tv_date = 2131558872;

			public const int settings = 2131559050;

			public const int settings_LogOut = 2131558916;

			public const int settings__removed_tasks_tv_header = 2131558917;

			/// <summary>
			/// The settings_advanced rows step in threes, with each row value followed by its text
			/// and then its control. tr_first_day 888, tv_first_day 889 and settings_firstDayOfWeek
			/// 890. tr_passcode_lock 891, its tv 892 and settings_lockSwitch 893. This continues
			/// through settings_advanced_rl_log_out (915) and settings_LogOut (916).
			/// </summary>
			public const int settings_advanced_header = 2131558886;

			public const int settings_advanced_rl_calendars = 2131558912;

			public const int settings_advanced_rl_languages = 2131558909;

			public const int settings_advanced_rl_log_out = 2131558915;

			public const int settings_advanced_sv = 2131558887;

			public const int settings_advanced_tr_default_event_reminder = 2131558906;

			public const int settings_advanced_tr_default_reminder = 2131558903;

			public const int settings_advanced_tr_default_reminder_sounds = 2131558900;

			public const int settings_advanced_tr_first_day = 2131558888;

			public const int settings_advanced_tr_passcode_lock = 2131558891;

			public const int settings_advanced_tr_sound_effects = 2131558894;

			public const int settings_advanced_tv_calendars = 2131558913;

			public const int settings_advanced_tv_default_event_reminder = 2131558907;

			public const int settings_advanced_tv_default_event_reminder_setting = 2131558908;

			public const int settings_advanced_tv_default_reminder = 2131558904;

			public const int settings_advanced_tv_default_reminder_setting = 2131558905;

			public const int settings_advanced_tv_default_reminder_sounds = 2131558901;

			public const int settings_advanced_tv_default_reminder_sounds_option = 2131558902;

			public const int settings_advanced_tv_first_day = 2131558889;

			public const int settings_advanced_tv_languages = 2131558910;

			/// <summary>
			/// settings_advanced_tv_missed_calls (2131559199) and its _value member (2131559200)
			/// sit far from the other settings_advanced members, which lie between 2131558886 and
			/// 2131558916.
			/// </summary>
			public const int settings_advanced_tv_missed_calls = 2131559199;

			public const int settings_advanced_tv_missed_calls_value = 2131559200;

			public const int settings_advanced_tv_passcode_lock = 2131558892;

			public const int settings_advanced_tv_sound_effects = 2131558895;

			public const int settings_calendars = 2131558914;

			public const int settings_feedback_btn_bug = 2131558920;

			public const int settings_feedback_btn_suggestion = 2131558923;

			/// <summary>
			/// The feedback rows repeat the rl, tv, btn triplet. The bug row is 2131558918 to 920
			/// and the suggestion row is 921 to 923. btn_settings_clear_all follows at 924.
			/// </summary>
			public const int settings_feedback_rl_bug = 2131558918;

			public const int settings_feedback_rl_suggestion = 2131558921;

			public const int settings_feedback_tv_bug = 2131558919;

			public const int settings_feedback_tv_suggestion = 2131558922;

			public const int settings_firstDayOfWeek = 2131558890;

			public const int settings_language = 2131558911;

			public const int settings_lockSwitch = 2131558893;

			public const int settings_removed_tasks_lv = 2131558925;

			public const int settings_soundEffectsSwitch = 2131558896;

			public const int shared_et = 2131558927;

			public const int shared_lv = 2131558929;

			public const int shared_lv_contacts = 2131558930;

			public const int shortcut = 2131558526;

			public const int shortcut_bar_frag = 2131558553;

			public const int showCustom = 2131558408;

			public const int showHome = 2131558405;

			public const int showTitle = 2131558407;

			public const int signInBtns = 2131558956;

			public const int sign_in_btn_gp = 2131558961;

			public const int signin_btn_fb = 2131558958;

			public const int signin_btn_google = 2131558962;

			public const int signin_btn_login = 2131558966;

			public const int signin_btn_signup = 2131558964;

			public const int signin_btn_skip = 2131558965;

			public const int signin_rl_fb = 2131558957;

			public const int signin_rl_gplus = 2131558960;

			public const int signin_rl_signup = 2131558963;

			public const int signin_tv_fb = 2131558959;

			public const int signip_tv_terms = 2131558967;

			/// <summary>
			/// In the signup members each label precedes its field by one. signup_tv_first_name is
			/// 2131558973 and signup_et_first_name is 974. signup_tv_email is 978 and
			/// signup_et_email is 979. signup_tv_password is 982 and signup_et_password is 983.
			/// </summary>
			public const int signup_btn_signup = 2131558985;

			public const int signup_et_email = 2131558979;

			public const int signup_et_first_name = 2131558974;

			public const int signup_et_last_name = 2131558976;

			public const int signup_et_password = 2131558983;

			public const int signup_table_container = 2131558970;

			public const int signup_tl_form = 2131558972;

			public const int signup_tv_email = 2131558978;

			public const int signup_tv_first_name = 2131558973;

			public const int signup_tv_header = 2131558969;

			public const int signup_tv_name_last_name = 2131558975;

			public const int signup_tv_password = 2131558982;

			public const int signup_tv_terms = 2131558971;

			public const int signup_tv_validation = 2131558984;

			public const int signup_whole = 2131558968;

			public const int slider = 2131558666;

			public const int small = 2131558488;

			public const int smartAlertsLbl = 2131558689;

			/// <summary>
			/// snackbar_action is 2131558987, one above snackbar_text (2131558986), though it is
			/// declared first.
			/// </summary>
			public const int snackbar_action = 2131558987;

			public const int snackbar_text = 2131558986;

			public const int social_network_icon = 2131558853;

			public const int sortByLabel = 2131558682;

			public const int split_action_bar = 2131558433;

			public const int src_atop = 2131558423;

			public const int src_in = 2131558422;

			public const int src_over = 2131558421;

			public const int standard = 2131558481;

			public const int start = 2131558453;

			public const int starts_tv = 2131559012;

			public const int status_bar_latest_event_content = 2131559064;

			public const int stop = 2131559059;

			public const int strict_sandbox = 2131558467;

			public const int stub = 2131558572;

			public const int sub_group = 2131559215;

			public const int submit_area = 2131558544;

			public const int subtitle = 2131559056;

			public const int tabMode = 2131558402;

			public const int tableRow1 = 2131558649;

			public const int tableRow2 = 2131558652;

			public const int tableRow3 = 2131558981;

			public const int table_container = 2131558646;

			public const int task_btn = 2131559029;

			public const int task_item = 2131559172;

			public const int task_more_details_action_buttons = 2131558578;

			public const int tasks_lv_container = 2131558610;

			public const int terrain = 2131558461;

			public const int text = 2131559072;

			public const int text2 = 2131559070;

			public const int textSpacerNoButtons = 2131558520;

			public const int textView1 = 2131559188;

			public const int textView6 = 2131558697;

			public const int textView9 = 2131558701;

			public const int textViewPassCodeValidation = 2131558841;

			public const int text_wrapper = 2131559055;

			public const int time = 2131559068;

			public const int time_reminder_icon = 2131559006;

			public const int time_repeat_icon = 2131559009;

			public const int title = 2131558513;

			public const int title_bar = 2131559048;

			public const int title_divider = 2131559075;

			public const int title_template = 2131558516;

			/// <summary>
			/// The tomorrow block comes numerically before the today block. tomorrow_agenda,
			/// tomorrow_agenda_tv and tomorrow_agenda_value_tv are 2131559193 to 195. today_agenda
			/// and its two text members are 196 to 198.
			/// </summary>
			public const int today_agenda = 2131559196;

			public const int today_agenda_tv = 2131559197;

			public const int today_agenda_value_tv = 2131559198;

			public const int tomorrow_agenda = 2131559193;

			public const int tomorrow_agenda_tv = 2131559194;

			public const int tomorrow_agenda_value_tv = 2131559195;

			public const int top = 2131558441;

			public const int topPanel = 2131558515;

			public const int top_bar_frag = 2131558554;

			public const int tutorials_tv = 2131558693;

			public const int tv_add_task = 2131558708;

			public const int tv_contact_details = 2131558739;

			public const int tv_dismiss = 2131558711;

			public const int tv_missed_call_time = 2131558744;

			public const int tv_review = 2131558821;

			public const int tv_snooze = 2131558818;

			public const int unknown = 2131558478;

			public const int up = 2131558434;

			public const int useLogo = 2131558404;

			public const int user_email = 2131559061;

			public const int username = 2131559060;

			public const int view1 = 2131558849;

			public const int view2 = 2131558977;

			public const int view3 = 2131558980;

			public const int view_by = 2131559043;

			public const int view_by_container = 2131558681;

			public const int view_offset_helper = 2131558457;

			public const int weather_alerts_switch = 2131559190;

			public const int weather_alerts_tv = 2131559189;

			public const int weather_temp = 2131559121;

			public const int weather_temp_toggle = 2131558899;

			public const int weather_temp_units = 2131558897;

			public const int weather_units_tv = 2131558898;

			public const int welcome_tv_skip = 2131559045;

			public const int welcome_video = 2131558955;

			/// <summary>
			/// widget_row (2131559203) and widget_row_header (204) are split from widget_whole
			/// (206) by row_task_btn_complete at 205. widget_tasks_listView is 211.
			/// </summary>
			public const int widget_row = 2131559203;

			public const int widget_row_header = 2131559204;

			public const int widget_tasks_listView = 2131559211;

			public const int widget_whole = 2131559206;

			public const int withText = 2131558416;

			public const int wrap_content = 2131558420;
		}
	}
}
#pragma warning restore 1591
