#pragma warning disable 1591

namespace TalriRen.Droid.Client {
	
	
	public partial class Resource {
		
		public partial class Dimension {
			
			// aapt resource value: 0x7f05000d
			public const int abc_action_bar_content_inset_material = 2131165197;
			
			// aapt resource value: 0x7f050002
			public const int abc_action_bar_default_height_material = 2131165186;
			
			// aapt resource value: 0x7f050003
			public const int abc_action_bar_default_padding_material = 2131165187;
			
			// aapt resource value: 0x7f050011
			public const int abc_action_bar_icon_vertical_padding_material = 2131165201;
			
			// aapt resource value: 0x7f05000e
			public const int abc_action_bar_navigation_padding_start_material = 2131165198;
			
			// aapt resource value: 0x7f05000f
			public const int abc_action_bar_overflow_padding_end_material = 2131165199;
			
			// aapt resource value: 0x7f050012
			public const int abc_action_bar_overflow_padding_start_material = 2131165202;
			
			// aapt resource value: 0x7f050004
			public const int abc_action_bar_progress_bar_size = 2131165188;
			
			// aapt resource value: 0x7f050013
			public const int abc_action_bar_stacked_max_height = 2131165203;
			
			// aapt resource value: 0x7f050014
			public const int abc_action_bar_stacked_tab_max_width = 2131165204;
			
			// aapt resource value: 0x7f050015
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131165205;
			
			// aapt resource value: 0x7f050016
			public const int abc_action_bar_subtitle_top_margin_material = 2131165206;
			
			// aapt resource value: 0x7f050017
			public const int abc_action_button_min_height_material = 2131165207;
			
			// aapt resource value: 0x7f050018
			public const int abc_action_button_min_width_material = 2131165208;
			
			// aapt resource value: 0x7f050019
			public const int abc_action_button_min_width_overflow_material = 2131165209;
			
			// aapt resource value: 0x7f050001
			public const int abc_alert_dialog_button_bar_height = 2131165185;
			
			// aapt resource value: 0x7f05001a
			public const int abc_button_inset_horizontal_material = 2131165210;
			
			// aapt resource value: 0x7f05001b
			public const int abc_button_inset_vertical_material = 2131165211;
			
			// aapt resource value: 0x7f05001c
			public const int abc_button_padding_horizontal_material = 2131165212;
			
			// aapt resource value: 0x7f05001d
			public const int abc_button_padding_vertical_material = 2131165213;
			
			// aapt resource value: 0x7f050007
			public const int abc_config_prefDialogWidth = 2131165191;
			
			// aapt resource value: 0x7f05001e
			public const int abc_control_corner_material = 2131165214;
			
			// aapt resource value: 0x7f05001f
			public const int abc_control_inset_material = 2131165215;
			
			// aapt resource value: 0x7f050020
			public const int abc_control_padding_material = 2131165216;
			
			// aapt resource value: 0x7f050021
			public const int abc_dialog_list_padding_vertical_material = 2131165217;
			
			// aapt resource value: 0x7f050022
			public const int abc_dialog_min_width_major = 2131165218;
			
			// aapt resource value: 0x7f050023
			public const int abc_dialog_min_width_minor = 2131165219;
			
			// aapt resource value: 0x7f050024
			public const int abc_dialog_padding_material = 2131165220;
			
			// aapt resource value: 0x7f050025
			public const int abc_dialog_padding_top_material = 2131165221;
			
			// aapt resource value: 0x7f050026
			public const int abc_disabled_alpha_material_dark = 2131165222;
			
			// aapt resource value: 0x7f050027
			public const int abc_disabled_alpha_material_light = 2131165223;
			
			// aapt resource value: 0x7f050028
			public const int abc_dropdownitem_icon_width = 2131165224;
			
			// aapt resource value: 0x7f050029
			public const int abc_dropdownitem_text_padding_left = 2131165225;
			
			// aapt resource value: 0x7f05002a
			public const int abc_dropdownitem_text_padding_right = 2131165226;
			
			// aapt resource value: 0x7f05002b
			public const int abc_edit_text_inset_bottom_material = 2131165227;
			
			// aapt resource value: 0x7f05002c
			public const int abc_edit_text_inset_horizontal_material = 2131165228;
			
			// aapt resource value: 0x7f05002d
			public const int abc_edit_text_inset_top_material = 2131165229;
			
			// aapt resource value: 0x7f05002e
			public const int abc_floating_window_z = 2131165230;
			
			// aapt resource value: 0x7f05002f
			public const int abc_list_item_padding_horizontal_material = 2131165231;
			
			// aapt resource value: 0x7f050030
			public const int abc_panel_menu_list_width = 2131165232;
			
			// aapt resource value: 0x7f050031
			public const int abc_search_view_preferred_width = 2131165233;
			
			// aapt resource value: 0x7f050008
			public const int abc_search_view_text_min_width = 2131165192;
			
			// aapt resource value: 0x7f050010
			public const int abc_switch_padding = 2131165200;
			
			// aapt resource value: 0x7f050032
			public const int abc_text_size_body_1_material = 2131165234;
			
			// aapt resource value: 0x7f050033
			public const int abc_text_size_body_2_material = 2131165235;
			
			// aapt resource value: 0x7f050034
			public const int abc_text_size_button_material = 2131165236;
			
			// aapt resource value: 0x7f050035
			public const int abc_text_size_caption_material = 2131165237;
			
			// aapt resource value: 0x7f050036
			public const int abc_text_size_display_1_material = 2131165238;
			
			// aapt resource value: 0x7f050037
			public const int abc_text_size_display_2_material = 2131165239;
			
			// aapt resource value: 0x7f050038
			public const int abc_text_size_display_3_material = 2131165240;
			
			// aapt resource value: 0x7f050039
			public const int abc_text_size_display_4_material = 2131165241;
			
			// aapt resource value: 0x7f05003a
			public const int abc_text_size_headline_material = 2131165242;
			
			// aapt resource value: 0x7f05003b
			public const int abc_text_size_large_material = 2131165243;
			
			// aapt resource value: 0x7f05003c
			public const int abc_text_size_medium_material = 2131165244;
			
			// aapt resource value: 0x7f05003d
			public const int abc_text_size_menu_material = 2131165245;
			
			// aapt resource value: 0x7f05003e
			public const int abc_text_size_small_material = 2131165246;
			
			// aapt resource value: 0x7f05003f
			public const int abc_text_size_subhead_material = 2131165247;
			
			// aapt resource value: 0x7f050005
			public const int abc_text_size_subtitle_material_toolbar = 2131165189;
			
			// aapt resource value: 0x7f050040
			public const int abc_text_size_title_material = 2131165248;
			
			// aapt resource value: 0x7f050006
			public const int abc_text_size_title_material_toolbar = 2131165190;
			
			// aapt resource value: 0x7f05004e
			public const int appbar_elevation = 2131165262;
			
			// aapt resource value: 0x7f050077
			public const int button_text_size = 2131165303;
			
			// aapt resource value: 0x7f050060
			public const int com_facebook_likeboxcountview_border_radius = 2131165280;
			
			// aapt resource value: 0x7f050061
			public const int com_facebook_likeboxcountview_border_width = 2131165281;
			
			// aapt resource value: 0x7f050062
			public const int com_facebook_likeboxcountview_caret_height = 2131165282;
			
			// aapt resource value: 0x7f050063
			public const int com_facebook_likeboxcountview_caret_width = 2131165283;
			
			// aapt resource value: 0x7f050064
			public const int com_facebook_likeboxcountview_text_padding = 2131165284;
			
			// aapt resource value: 0x7f050065
			public const int com_facebook_likeboxcountview_text_size = 2131165285;
			
			// aapt resource value: 0x7f050066
			public const int com_facebook_likeview_edge_padding = 2131165286;
			
			// aapt resource value: 0x7f050067
			public const int com_facebook_likeview_internal_padding = 2131165287;
			
			// aapt resource value: 0x7f050068
			public const int com_facebook_likeview_text_size = 2131165288;
			
			// aapt resource value: 0x7f050069
			public const int com_facebook_profilepictureview_preset_size_large = 2131165289;
			
			// aapt resource value: 0x7f05006a
			public const int com_facebook_profilepictureview_preset_size_normal = 2131165290;
			
			// aapt resource value: 0x7f05006b
			public const int com_facebook_profilepictureview_preset_size_small = 2131165291;
			
			// aapt resource value: 0x7f05006c
			public const int com_facebook_share_button_compound_drawable_padding = 2131165292;
			
			// aapt resource value: 0x7f05006d
			public const int com_facebook_share_button_padding_bottom = 2131165293;
			
			// aapt resource value: 0x7f05006e
			public const int com_facebook_share_button_padding_left = 2131165294;
			
			// aapt resource value: 0x7f05006f
			public const int com_facebook_share_button_padding_right = 2131165295;
			
			// aapt resource value: 0x7f050070
			public const int com_facebook_share_button_padding_top = 2131165296;
			
			// aapt resource value: 0x7f050071
			public const int com_facebook_share_button_text_size = 2131165297;
			
			// aapt resource value: 0x7f050072
			public const int com_facebook_tooltip_horizontal_padding = 2131165298;
			
			// aapt resource value: 0x7f050073
			public const int date_text_size_year_mode = 2131165299;
			
			// aapt resource value: 0x7f050009
			public const int dialog_fixed_height_major = 2131165193;
			
			// aapt resource value: 0x7f05000a
			public const int dialog_fixed_height_minor = 2131165194;
			
			// aapt resource value: 0x7f05000b
			public const int dialog_fixed_width_major = 2131165195;
			
			// aapt resource value: 0x7f05000c
			public const int dialog_fixed_width_minor = 2131165196;
			
			// aapt resource value: 0x7f050041
			public const int disabled_alpha_material_dark = 2131165249;
			
			// aapt resource value: 0x7f050042
			public const int disabled_alpha_material_light = 2131165250;
			
			// aapt resource value: 0x7f05004f
			public const int fab_border_width = 2131165263;
			
			// aapt resource value: 0x7f050050
			public const int fab_content_size = 2131165264;
			
			// aapt resource value: 0x7f050051
			public const int fab_elevation = 2131165265;
			
			// aapt resource value: 0x7f050052
			public const int fab_size_mini = 2131165266;
			
			// aapt resource value: 0x7f050053
			public const int fab_size_normal = 2131165267;
			
			// aapt resource value: 0x7f050054
			public const int fab_translation_z_pressed = 2131165268;
			
			// aapt resource value: 0x7f050078
			public const int menu_row_height = 2131165304;
			
			// aapt resource value: 0x7f050000
			public const int mr_media_route_controller_art_max_height = 2131165184;
			
			// aapt resource value: 0x7f050055
			public const int navigation_elevation = 2131165269;
			
			// aapt resource value: 0x7f050056
			public const int navigation_icon_padding = 2131165270;
			
			// aapt resource value: 0x7f050057
			public const int navigation_icon_size = 2131165271;
			
			// aapt resource value: 0x7f050058
			public const int navigation_max_width = 2131165272;
			
			// aapt resource value: 0x7f050059
			public const int navigation_padding_bottom = 2131165273;
			
			// aapt resource value: 0x7f05004d
			public const int navigation_padding_top_default = 2131165261;
			
			// aapt resource value: 0x7f05005a
			public const int navigation_separator_vertical_padding = 2131165274;
			
			// aapt resource value: 0x7f05007a
			public const int notification_extra_top_margin = 2131165306;
			
			// aapt resource value: 0x7f050043
			public const int notification_large_icon_height = 2131165251;
			
			// aapt resource value: 0x7f050044
			public const int notification_large_icon_width = 2131165252;
			
			// aapt resource value: 0x7f050045
			public const int notification_subtext_size = 2131165253;
			
			// aapt resource value: 0x7f050046
			public const int snackbar_action_inline_max_width = 2131165254;
			
			// aapt resource value: 0x7f050047
			public const int snackbar_background_corner_radius = 2131165255;
			
			// aapt resource value: 0x7f05005b
			public const int snackbar_elevation = 2131165275;
			
			// aapt resource value: 0x7f050048
			public const int snackbar_extra_spacing_horizontal = 2131165256;
			
			// aapt resource value: 0x7f050049
			public const int snackbar_max_width = 2131165257;
			
			// aapt resource value: 0x7f05004a
			public const int snackbar_min_width = 2131165258;
			
			// aapt resource value: 0x7f05005c
			public const int snackbar_padding_horizontal = 2131165276;
			
			// aapt resource value: 0x7f05005d
			public const int snackbar_padding_vertical = 2131165277;
			
			// aapt resource value: 0x7f05004b
			public const int snackbar_padding_vertical_2lines = 2131165259;
			
			// aapt resource value: 0x7f05005e
			public const int snackbar_text_size = 2131165278;
			
			// aapt resource value: 0x7f05005f
			public const int tab_max_width = 2131165279;
			
			// aapt resource value: 0x7f05004c
			public const int tab_min_width = 2131165260;
			
			// aapt resource value: 0x7f05007b
			public const int task_date_width = 2131165307;
			
			// aapt resource value: 0x7f05007c
			public const int task_icon_width = 2131165308;
			
			// aapt resource value: 0x7f050075
			public const int task_left_margin = 2131165301;
			
			// aapt resource value: 0x7f05007d
			public const int task_passed_icon_width = 2131165309;
			
			// aapt resource value: 0x7f050076
			public const int task_row_height = 2131165302;
			
			// aapt resource value: 0x7f050074
			public const int task_text_size = 2131165300;
			
			// aapt resource value: 0x7f050079
			public const int title_height = 2131165305;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
	}
}
#pragma warning restore 1591
