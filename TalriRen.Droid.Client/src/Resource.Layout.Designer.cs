#pragma warning disable 1591

namespace TalriRen.Droid.Client
{
	
	
	/// <summary>
	///  AAPT generated resource class. Contains an up to date listing of all resources included in 
	/// this project.
	/// </summary>
	public partial class Resource
	{
		
		public partial class Id
		{
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}
		
		/// <summary>
		///  AAPT generated resource class. Contains an up to date listing of all resources included in 
		/// this project.
		/// </summary>
		public class Integer
		{
			
			// aapt resource value: 0x7f0a0001
			public const int abc_config_activityDefaultDur = 2131427329;
			
			// aapt resource value: 0x7f0a0002
			public const int abc_config_activityShortDur = 2131427330;
			
			// aapt resource value: 0x7f0a0000
			public const int abc_max_action_buttons = 2131427328;
			
			// aapt resource value: 0x7f0a0003
			public const int cancel_button_image_alpha = 2131427331;
			
			// aapt resource value: 0x7f0a0006
			public const int google_play_services_version = 2131427334;
			
			// aapt resource value: 0x7f0a0005
			public const int snackbar_text_max_lines = 2131427333;
			
			// aapt resource value: 0x7f0a0004
			public const int status_bar_notification_info_maxnum = 2131427332;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Integer()
			{
			}
		}
		
		/// <summary>
		///  AAPT generated resource class. Contains an up to date listing of all resources included in 
		/// this project.
		/// </summary>
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_bar_view_list_nav_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_menu_item_layout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_menu_layout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_mode_bar = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_action_mode_close_item_material = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_activity_chooser_view_list_item = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_material = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_dialog_title_material = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_expanded_menu_layout = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_list_menu_item_checkbox = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_list_menu_item_icon = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_layout = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_radio = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_popup_menu_item_layout = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_screen_content_include = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_screen_simple = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_screen_simple_overlay_action_mode = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_toolbar = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_search_dropdown_item_icons_2line = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_search_view = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_select_dialog_material = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_simple_dropdown_hint = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int activity_main = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int addItem = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int BirthdaysGrp = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int calendar = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int com_facebook_activity_layout = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int com_facebook_login_fragment = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int com_facebook_tooltip_bubble = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int default_visible_calendars_dialog = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int design_navigation_item = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int design_navigation_item_header = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int design_navigation_item_separator = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int design_navigation_item_subheader = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int design_navigation_menu = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int EditItem = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int empty_cal_row = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int event_calendars_asignment = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int event_location = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int event_note = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int Layout_Attributes_Event = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int Layout_Attributes_Fragment = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int Layout_Birthdays = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int Layout_Calendar = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int Layout_EditTaskFragment = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int Layout_Forgot_Password = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int Layout_Labels = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int Layout_Login = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int Layout_Lv_Footer = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int Layout_Main = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int Layout_Menu_Fragment = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int layout_missed_call_notification = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int Layout_My_Links_Frag_Approve_Page_Once_Account = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int Layout_My_Links_Frag_Step1 = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int Layout_My_Links_Frag_Step2 = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int Layout_My_Links_List = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int Layout_My_Links_Manual_Links = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int Layout_My_Links_New = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int Layout_My_Links_Security_Questions = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int Layout_My_Links_Social_Networks = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int Layout_My_Links_TaskRabbit = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int Layout_NoteImage = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int Layout_Notes = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int Layout_Notification = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int Layout_Notification_Center = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int Layout_PassCodeLock = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int Layout_Popup_Default_Reminder = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int Layout_Popup_Default_Reminder_Sound = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int Layout_Popup_Repeat = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int Layout_Post_On_Wall = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int Layout_Pre_App = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int Layout_Round_Loader_Black = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int Layout_Set_DateTime_Pickers = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int Layout_SetDate = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int Layout_SetTime = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int Layout_Settings_Advanced = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int Layout_Settings_Feedback = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int Layout_Settings_Removed_Tasks = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int Layout_Shared = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int Layout_ShortcutBar_Fragment = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int Layout_SignIn = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int Layout_SignUp = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int layout_snackbar = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int layout_snackbar_include = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int Layout_Tasks = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int Layout_OBVANEX_WV = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int Layout_Time = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int Layout_Time_Event = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int Layout_TopBarFragment = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int Layout_Welcome = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int loading_tasks_widget = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int messenger_button_send_blue_large = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int messenger_button_send_blue_round = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int messenger_button_send_blue_small = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int messenger_button_send_white_large = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int messenger_button_send_white_round = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int messenger_button_send_white_small = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int mr_media_route_chooser_dialog = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int mr_media_route_controller_material_dialog_b = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int mr_media_route_list_item = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int my_links_group_dummy = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int nav_header = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int notification_media_action = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int notification_media_cancel_action = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int notification_template_big_media = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int notification_template_big_media_narrow = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int notification_template_lines = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int notification_template_media = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int notification_template_part_chronometer = 2130903151;
			
			// aapt resource value: 0x7f030070
			public const int notification_template_part_time = 2130903152;
			
			// aapt resource value: 0x7f030071
			public const int PopupDialog = 2130903153;
			
			// aapt resource value: 0x7f030072
			public const int rate_us_bottom_2buttons = 2130903154;
			
			// aapt resource value: 0x7f030073
			public const int rate_us_bottom_3buttons = 2130903155;
			
			// aapt resource value: 0x7f030074
			public const int rate_us_layout = 2130903156;
			
			// aapt resource value: 0x7f030075
			public const int Row_Birthday = 2130903157;
			
			// aapt resource value: 0x7f030076
			public const int row_calendar_default_visible_selection = 2130903158;
			
			// aapt resource value: 0x7f030077
			public const int row_calendar_list = 2130903159;
			
			// aapt resource value: 0x7f030078
			public const int row_calendar_selection_list = 2130903160;
			
			// aapt resource value: 0x7f030079
			public const int Row_Contact = 2130903161;
			
			// aapt resource value: 0x7f03007a
			public const int Row_Group = 2130903162;
			
			// aapt resource value: 0x7f03007b
			public const int Row_Group_My_Links_Min = 2130903163;
			
			// aapt resource value: 0x7f03007c
			public const int Row_Label = 2130903164;
			
			// aapt resource value: 0x7f03007d
			public const int Row_Layout_Shared = 2130903165;
			
			// aapt resource value: 0x7f03007e
			public const int Row_My_Links_Group = 2130903166;
			
			// aapt resource value: 0x7f03007f
			public const int Row_My_Links_Item = 2130903167;
			
			// aapt resource value: 0x7f030080
			public const int Row_My_Links_List_Item = 2130903168;
			
			// aapt resource value: 0x7f030081
			public const int Row_Note = 2130903169;
			
			// aapt resource value: 0x7f030082
			public const int Row_Notification = 2130903170;
			
			// aapt resource value: 0x7f030083
			public const int Row_Notification_Shared = 2130903171;
			
			// aapt resource value: 0x7f030084
			public const int Row_Popup = 2130903172;
			
			// aapt resource value: 0x7f030085
			public const int Row_Settings_Removed_Task = 2130903173;
			
			// aapt resource value: 0x7f030086
			public const int row_simple_dropdown = 2130903174;
			
			// aapt resource value: 0x7f030087
			public const int Row_Sound = 2130903175;
			
			// aapt resource value: 0x7f030088
			public const int Row_Task = 2130903176;
			
			// aapt resource value: 0x7f030089
			public const int Row_Tasks_Birthdays_Group = 2130903177;
			
			// aapt resource value: 0x7f03008a
			public const int select_dialog_item_material = 2130903178;
			
			// aapt resource value: 0x7f03008b
			public const int select_dialog_multichoice_material = 2130903179;
			
			// aapt resource value: 0x7f03008c
			public const int select_dialog_singlechoice_material = 2130903180;
			
			// aapt resource value: 0x7f03008d
			public const int SimpleListItemActivated = 2130903181;
			
			// aapt resource value: 0x7f03008e
			public const int smart_alerts_settings = 2130903182;
			
			// aapt resource value: 0x7f03008f
			public const int support_simple_spinner_dropdown_item = 2130903183;
			
			// aapt resource value: 0x7f030090
			public const int switch_layout = 2130903184;
			
			// aapt resource value: 0x7f030091
			public const int trial_message = 2130903185;
			
			// aapt resource value: 0x7f030092
			public const int widget_row_header = 2130903186;
			
			// aapt resource value: 0x7f030093
			public const int widget_row_loading = 2130903187;
			
			// aapt resource value: 0x7f030094
			public const int widget_row_task = 2130903188;
			
			// aapt resource value: 0x7f030095
			public const int widget_tasks_layout = 2130903189;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}
		
		/// <summary>
		///  AAPT generated resource class. Contains an up to date listing of all resources included in 
		/// this project.
		/// </summary>
		public class Menu
		{
			
			// aapt resource value: 0x7f0e0000
			public const int drawer_view = 2131623936;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}
		}
		
		/// <summary>
		///  AAPT generated resource class. Contains an up to date listing of all resources included in 
		/// this project.
		/// </summary>
		public partial class Raw
		{
			
			// aapt resource value: 0x7f070000
			public const int clouds = 2131099648;
			
			// aapt resource value: 0x7f070001
			public const int delete = 2131099649;
			
			// aapt resource value: 0x7f070002
			public const int electrobells = 2131099650;
			
			// aapt resource value: 0x7f070003
			public const int gtm_analytics = 2131099651;
			
			// aapt resource value: 0x7f070004
			public const int horn = 2131099652;
			
			// aapt resource value: 0x7f070005
			public const int intro = 2131099653;
			
			// aapt resource value: 0x7f070006
			public const int pop = 2131099654;
			
			// aapt resource value: 0x7f070007
			public const int swoosh = 2131099655;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Raw()
			{
			}
		}
	}
}
#pragma warning restore 1591
