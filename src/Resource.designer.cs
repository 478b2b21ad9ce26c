#pragma warning disable 1591

namespace WordsWithSwag {
	
	
	/// <summary>
	///  All Resources for the Application
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues() {
			global::Xamarin.InAppBilling.Resource.String.library_name = global::WordsWithSwag.Resource.String.library_name;
		}

		public partial class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Color {
			
			public const int actionBarTabText = 2131034131;
			
			public const int aqua = 2131034123;
			
			public const int black = 2131034129;
			
			public const int blue = 2131034127;
			
			public const int dark_grey = 2131034130;
			
			public const int fuchsia = 2131034116;
			
			public const int green = 2131034126;
			
			public const int grey = 2131034119;
			
			public const int lime = 2131034124;
			
			public const int maroon = 2131034122;
			
			public const int navy = 2131034128;
			
			public const int olive = 2131034120;
			
			public const int purple = 2131034121;
			
			public const int red = 2131034117;
			
			public const int silver = 2131034118;
			
			public const int teal = 2131034125;
			
			public const int theme_blue = 2131034113;
			
			public const int theme_green = 2131034112;
			
			public const int white = 2131034114;
			
			public const int yellow = 2131034115;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Drawable {
			
			public const int algeria = 2130837504;
			
			public const int aliquam = 2130837505;
			
			public const int appbar_color = 2130837506;
			
			public const int appbar_done = 2130837507;
			
			public const int appbar_fonts = 2130837508;
			
			public const int appbar_layout = 2130837509;
			
			public const int appbar_removewatermark = 2130837510;
			
			public const int bark = 2130837511;
			
			public const int barkbirch = 2130837512;
			
			public const int beach = 2130837513;
			
			public const int blacksquare = 2130837514;
			
			public const int blessedday = 2130837515;
			
			public const int blossoms = 2130837516;
			
			public const int blue_button = 2130837517;
			
			public const int bluecarpet = 2130837518;
			
			public const int bluetree = 2130837519;
			
			public const int bluewood = 2130837520;
			
			public const int cat = 2130837521;
			
			public const int chalkhand = 2130837522;
			
			public const int chockablock = 2130837523;
			
			public const int coneria = 2130837524;
			
			public const int cookiemonster = 2130837525;
			
			public const int copperplate = 2130837526;
			
			public const int cutiepatootiehollow = 2130837527;
			
			public const int diamonddust = 2130837528;
			
			public const int dreamland = 2130837529;
			
			public const int droplet = 2130837530;
			
			public const int error = 2130837531;
			
			public const int feathergraphy = 2130837532;
			
			public const int ffftusj = 2130837533;
			
			public const int fields = 2130837534;
			
			public const int flowers = 2130837535;
			
			public const int foreststeps = 2130837536;
			
			public const int fridaynightlights = 2130837537;
			
			public const int greatvibes = 2130837538;
			
			public const int green_button = 2130837539;
			
			public const int greytexture = 2130837540;
			
			public const int heartsky = 2130837541;
			
			public const int Icon = 2130837542;
			
			public const int impact = 2130837543;
			
			public const int impregnable = 2130837544;
			
			public const int ironman = 2130837545;
			
			public const int jackportcollege = 2130837546;
			
			public const int josefinsans = 2130837547;
			
			public const int lanterns = 2130837548;
			
			public const int lighthouse = 2130837549;
			
			public const int limetart = 2130837550;
			
			public const int loveoflove = 2130837551;
			
			public const int lucida = 2130837552;
			
			public const int michaeljackson = 2130837553;
			
			public const int milkyway = 2130837554;
			
			public const int moon = 2130837555;
			
			public const int mountains = 2130837556;
			
			public const int mtfuji = 2130837557;
			
			public const int neoteric = 2130837558;
			
			public const int newwaltdisney = 2130837559;
			
			public const int ocean = 2130837560;
			
			public const int oldenglish = 2130837561;
			
			public const int pinkcar = 2130837562;
			
			public const int placeholder = 2130837563;
			
			public const int plant = 2130837564;
			
			public const int playball = 2130837565;
			
			public const int red_button = 2130837566;
			
			public const int remachine = 2130837567;
			
			public const int respective = 2130837568;
			
			public const int shoes = 2130837569;
			
			public const int showcard = 2130837570;
			
			public const int soccer = 2130837571;
			
			public const int somethingstrange = 2130837572;
			
			public const int space = 2130837573;
			
			public const int starjedi = 2130837574;
			
			public const int stripes = 2130837575;
			
			public const int sunset = 2130837576;
			
			public const int toolbar_bold = 2130837577;
			
			public const int toolbar_grow = 2130837578;
			
			public const int toolbar_italic = 2130837579;
			
			public const int toolbar_shrink = 2130837580;
			
			public const int toolbar_underline = 2130837581;
			
			public const int watermark = 2130837582;
			
			public const int whitesquare = 2130837583;
			
			public const int woodpanels = 2130837584;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			public const int backgroundImage = 2131165237;
			
			public const int bold_icon = 2131165202;
			
			public const int btn_done = 2131165192;
			
			public const int btn_quote = 2131165185;
			
			public const int btn_save = 2131165234;
			
			public const int btn_share = 2131165235;
			
			public const int btn_startover = 2131165236;
			
			public const int btnAddQuoteNext = 2131165238;
			
			public const int btnBold = 2131165239;
			
			public const int btnFinish = 2131165240;
			
			public const int btnGrow = 2131165241;
			
			public const int btnHelp = 2131165242;
			
			public const int btnItalic = 2131165243;
			
			public const int btnSearchImages = 2131165244;
			
			public const int btnSelectColor = 2131165245;
			
			public const int btnSelectFont = 2131165246;
			
			public const int btnShrink = 2131165247;
			
			public const int btnTakePhoto = 2131165248;
			
			public const int btnTextFontSelector = 2131165249;
			
			public const int btnUnderline = 2131165250;
			
			public const int container = 2131165194;
			
			public const int content = 2131165193;
			
			public const int editLinearLayout = 2131165251;
			
			public const int etSearch = 2131165252;
			
			public const int font_list = 2131165211;
			
			public const int footer = 2131165212;
			
			public const int footer_border = 2131165200;
			
			public const int format_toolbar = 2131165199;
			
			public const int gallery_btn = 2131165229;
			
			public const int gridview = 2131165230;
			
			public const int gridview2 = 2131165231;
			
			public const int grow_icon = 2131165208;
			
			public const int gvDefaultImages = 2131165253;
			
			public const int gvSearchImages = 2131165254;
			
			public const int header = 2131165187;
			
			public const int header_menu_left = 2131165188;
			
			public const int header_title = 2131165190;
			
			public const int heading_text = 2131165191;
			
			public const int image = 2131165195;
			
			public const int infoDetailText = 2131165232;
			
			public const int infoVersionTitle = 2131165233;
			
			public const int instructions_text = 2131165198;
			
			public const int italic_icon = 2131165204;
			
			public const int ivHelpView = 2131165255;
			
			public const int ivWatermark = 2131165256;
			
			public const int linearLayout_focus = 2131165225;
			
			public const int lvFonts = 2131165257;
			
			public const int main_content = 2131165186;
			
			public const int menu_left = 2131165189;
			
			public const int messageTxt = 2131165258;
			
			public const int search_btn = 2131165228;
			
			public const int search_edit_frame = 2131165226;
			
			public const int search_src_text = 2131165227;
			
			public const int shrink_icon = 2131165210;
			
			public const int tab1 = 2131165213;
			
			public const int tab1_icon = 2131165214;
			
			public const int tab1_text = 2131165215;
			
			public const int tab2 = 2131165216;
			
			public const int tab2_icon = 2131165217;
			
			public const int tab2_text = 2131165218;
			
			public const int tab3 = 2131165219;
			
			public const int tab3_icon = 2131165220;
			
			public const int tab3_text = 2131165221;
			
			public const int tab4 = 2131165222;
			
			public const int tab4_icon = 2131165223;
			
			public const int tab4_text = 2131165224;
			
			public const int toolbar1 = 2131165201;
			
			public const int toolbar2 = 2131165203;
			
			public const int toolbar3 = 2131165205;
			
			public const int toolbar4 = 2131165207;
			
			public const int toolbar5 = 2131165209;
			
			public const int tvAddQuote = 2131165259;
			
			public const int tvEditText = 2131165260;
			
			public const int tvTextList = 2131165261;
			
			public const int txt_quote = 2131165184;
			
			public const int txt_quote_on_photo = 2131165197;
			
			public const int underline_icon = 2131165206;
			
			public const int watermark = 2131165196;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			public const int AddQuote = 2130903040;
			
			public const int Edit = 2130903041;
			
			public const int Home = 2130903045;
			
			public const int Main = 2130903042;
			
			public const int messagebox = 2130903046;
			
			public const int MessageBoxWithPhoneEmail = 2130903043;
			
			public const int SavePhoto = 2130903044;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class String {
			
			public const int AppCredit = 2130968578;
			
			public const int ApplicationName = 2130968579;
			
			public const int browse_photo = 2130968605;
			
			public const int google_app_id = 2130968606;
			
			public const int Hello = 2130968577;
			
			public const int color = 2130968591;
			
			public const int color_picker_title = 2130968598;
			
			public const int congratulations = 2130968599;
			
			public const int done = 2130968584;
			
			public const int font = 2130968590;
			
			public const int instructions = 2130968597;
			
			public const int layout = 2130968589;
			
			public const int library_name = 2130968576;
			
			public const int no = 2130968603;
			
			public const int no_search_text = 2130968607;
			
			public const int no_text = 2130968594;
			
			public const int photo_chooser = 2130968593;
			
			public const int photo_saved = 2130968592;
			
			public const int purchase_complete = 2130968600;
			
			public const int purchase_pitch = 2130968604;
			
			public const int purchase_required = 2130968601;
			
			public const int purchase_successful = 2130968608;
			
			public const int quote_text = 2130968583;
			
			public const int rate_app = 2130968580;
			
			public const int remind_me = 2130968581;
			
			public const int remove_watermark = 2130968595;
			
			public const int save = 2130968585;
			
			public const int save_error = 2130968586;
			
			public const int search_prompt = 2130968582;
			
			public const int searching = 2130968596;
			
			public const int share = 2130968587;
			
			public const int start_over = 2130968588;
			
			public const int unlock_message = 2130968609;
			
			public const int unlock_message_title = 2130968610;
			
			public const int yes = 2130968602;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			public const int SBT_ActionBar_Style = 2131099649;
			
			public const int SBT_ActionBarTabText_Style = 2131099648;
			
			public const int Theme_Splash = 2131099650;
			
			public const int TransparentExpandableListView = 2131099653;
			
			public const int TransparentListView = 2131099652;
			
			public const int app_theme = 2131099651;
			
			public const int button_text = 2131099654;
			
			public const int hint_skip_button_text = 2131099656;
			
			public const int store_button_text = 2131099655;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
