/*
 * Declares the enumerations the theming code shares. The four public enums are options for this
 * library's own controls. The internal enums carry Windows visual-style part, state and property
 * numbers. XPThemeManager's drawing and measuring methods take a part and a state as plain ints
 * and hand them unchanged to the native theme calls, so a member must be cast to int for those
 * arguments. A state number only has meaning together with its part and the class list opened
 * through OpenThemeData. Part and state enums start at 1, while property-value enums such as
 * BgType, FillType or SizingType start at 0.
 */
namespace TalviVel.Windows.Forms {
	// Publi Enums...

	public enum LineStyle { NoLine, SingleLine, InsetLine, RaisedLine, ColorLine, InsetColorLine, GradientLine, InsetGradientLine, Right, Bottom, Gradient, Solid, Etched, Ridge, DualRaised, Indented, Classic, Office2003LightWeb }
	/// <summary>
	/// No values are given, so Horizontal is 0 and Vertical is 1, and a new field of this type
	/// defaults to Horizontal.
	/// </summary>
	public enum LineAlignment { Horizontal, Vertical }
	public enum AdvancedLabelBorderStyle { None, SingleLine, InsetLine, RaisedLine, InsetBox, RaisedBox, ButtonBorder }
	/// <summary>
	/// ICE_NONE is pinned to 0 so that default(IconEffect) means no effect; the later members
	/// follow as 1 to 4.
	/// </summary>
	public enum IconEffect {  ICE_NONE=0, ICE_GLOW, ICE_SHADOW, ICE_PULSE, ICE_ALPHA }

	// Internal enums...

	internal enum ARROWBTN_STATES {
		ABS_UPNORMAL = 1,
		ABS_UPHOT = 2,
		ABS_UPPRESSED = 3,
		ABS_UPDISABLED = 4,
		ABS_DOWNNORMAL = 5,
		ABS_DOWNHOT = 6,
		ABS_DOWNPRESSED = 7,
		ABS_DOWNDISABLED = 8,
		ABS_LEFTNORMAL = 9,
		ABS_LEFTHOT = 10,
		ABS_LEFTPRESSED = 11,
		ABS_LEFTDISABLED = 12,
		ABS_RIGHTNORMAL = 13,
		ABS_RIGHTHOT = 14,
		ABS_RIGHTPRESSED = 15,
		ABS_RIGHTDISABLED = 16
	}

	internal enum BALLOON_STATES {
		TTBS_NORMAL = 1,
		TTBS_LINK = 2
	}

	/// <summary>
	/// BgType and BorderType both use the BT_ prefix, and BT_IMAGEFILE and BT_RECT are both 0. Each
	/// is reached through its own enum name, so they do not clash, but they are not interchangeable
	/// once cast to int.
	/// </summary>
	internal enum BgType {
		BT_IMAGEFILE = 0,
		BT_BORDERFILL = 1,
		BT_NONE = 2
	}

	internal enum BorderType {
		BT_RECT = 0,
		BT_ROUNDRECT = 1,
		BT_ELLIPSE = 2
	}

	internal enum BUTTON_PARTS {
		BP_PUSHBUTTON = 1,
		BP_RADIOBUTTON = 2,
		BP_CHECKBOX = 3,
		BP_GROUPBOX = 4,
		BP_USERBUTTON = 5
	}

	internal enum CaptionStates {
		CS_ACTIVE = 1,
		CS_INACTIVE = 2,
		CS_DISABLED = 3
	}

	/// <summary>
	/// Three blocks of four states: unchecked is 1 to 4, checked is 5 to 8 and mixed is 9 to 12.
	/// Inside each block the order is Normal, Hot, Pressed, Disabled. For example, CBS_CHECKEDHOT =
	/// 4 + 2 = 6.
	/// </summary>
	internal enum CHECKBOX_STATES {
		CBS_UNCHECKEDNORMAL = 1,
		CBS_UNCHECKEDHOT = 2,
		CBS_UNCHECKEDPRESSED = 3,
		CBS_UNCHECKEDDISABLED = 4,
		CBS_CHECKEDNORMAL = 5,
		CBS_CHECKEDHOT = 6,
		CBS_CHECKEDPRESSED = 7,
		CBS_CHECKEDDISABLED = 8,
		CBS_MIXEDNORMAL = 9,
		CBS_MIXEDHOT = 10,
		CBS_MIXEDPRESSED = 11,
		CBS_MIXEDDISABLED = 12
	}

	internal enum CHEVRON_STATES {
		CHEVS_NORMAL = 1,
		CHEVS_HOT = 2,
		CHEVS_PRESSED = 3
	}

	internal enum CLOCK_PARTS {
		CLP_TIME = 1
	}

	internal enum CLOCK_STATES {
		CLS_NORMAL = 1
	}

	internal enum CLOSE_STATES {
		TTCS_NORMAL = 1,
		TTCS_HOT = 2,
		TTCS_PRESSED = 3
	}

	/// <summary>
	/// Uses the same CBS_ prefix as CHECKBOX_STATES, but the member names differ, and each is
	/// qualified by its enum. So CBS_NORMAL (1) and CBS_UNCHECKEDNORMAL (1) share a number without
	/// conflicting.
	/// </summary>
	internal enum CLOSEBUTTON_STATES {
		CBS_NORMAL = 1,
		CBS_HOT = 2,
		CBS_PUSHED = 3,
		CBS_DISABLED = 4
	}

	internal enum COMBOBOX_PARTS {
		CP_DROPDOWNBUTTON = 1
	}

	internal enum COMBOBOX_STATES {
		CBXS_NORMAL = 1,
		CBXS_HOT = 2,
		CBXS_PRESSED = 3,
		CBXS_DISABLED = 4
	}

	/// <summary>
	/// CONTENTALIGNMENT and HAlign use the same numbering (left 0, center 1, right 2). A value
	/// therefore keeps its meaning when cast from one to the other.
	/// </summary>
	internal enum CONTENTALIGNMENT {
		CA_LEFT = 0,
		CA_CENTER = 1,
		CA_RIGHT = 2
	}

	internal enum DOWN_STATES {
		DNS_NORMAL = 1,
		DNS_HOT = 2,
		DNS_PRESSED = 3,
		DNS_DISABLED = 4
	}

	internal enum DOWNHORZ_STATES {
		DNHZS_NORMAL = 1,
		DNHZS_HOT = 2,
		DNHZS_PRESSED = 3,
		DNHZS_DISABLED = 4
	}

	internal enum EDIT_PARTS {
		EP_EDITTEXT = 1,
		EP_CARET = 2
	}

	/// <summary>
	/// Edit text has seven states, so code that assumes the common four-state range of 1 to 4 would
	/// miss Focused, ReadOnly and Assist.
	/// </summary>
	internal enum EDITTEXT_STATES {
		ETS_NORMAL = 1,
		ETS_HOT = 2,
		ETS_SELECTED = 3,
		ETS_DISABLED = 4,
		ETS_FOCUSED = 5,
		ETS_READONLY = 6,
		ETS_ASSIST = 7
	}

	internal enum EXPLORERBAR_PARTS {
		EBP_HEADERBACKGROUND = 1,
		EBP_HEADERCLOSE = 2,
		EBP_HEADERPIN = 3,
		EBP_IEBARMENU = 4,
		EBP_NORMALGROUPBACKGROUND = 5,
		EBP_NORMALGROUPCOLLAPSE = 6,
		EBP_NORMALGROUPEXPAND = 7,
		EBP_NORMALGROUPHEAD = 8,
		EBP_SPECIALGROUPBACKGROUND = 9,
		EBP_SPECIALGROUPCOLLAPSE = 10,
		EBP_SPECIALGROUPEXPAND = 11,
		EBP_SPECIALGROUPHEAD = 12
	}

	/// <summary>
	/// FillType is a property value rather than a state, so solid fill is 0, and a zeroed field
	/// reads as FT_SOLID.
	/// </summary>
	internal enum FillType {
		FT_SOLID = 0,
		FT_VERTGRADIENT = 1,
		FT_HORZGRADIENT = 2,
		FT_RADIALGRADIENT = 3,
		FT_TILEIMAGE = 4
	}

	internal enum FrameStates {
		FS_ACTIVE = 1,
		FS_INACTIVE = 2
	}

	internal enum GLYPH_STATES {
		GLPS_CLOSED = 1,
		GLPS_OPENED = 2
	}

	internal enum GlyphFontSizingType {
		GFST_NONE = 0,
		GFST_SIZE = 1,
		GFST_DPI = 2
	}

	internal enum GlyphType {
		GT_NONE = 0,
		GT_IMAGEGLYPH = 1,
		GT_FONTGLYPH = 2
	}

	internal enum GROUPBOX_STATES {
		GBS_NORMAL = 1,
		GBS_DISABLED = 2
	}

	internal enum HAlign {
		HA_LEFT = 0,
		HA_CENTER = 1,
		HA_RIGHT = 2
	}

	internal enum HEADER_PARTS {
		HP_HEADERITEM = 1,
		HP_HEADERITEMLEFT = 2,
		HP_HEADERITEMRIGHT = 3,
		HP_HEADERSORTARROW = 4
	}

	internal enum HEADERCLOSE_STATES {
		EBHC_NORMAL = 1,
		EBHC_HOT = 2,
		EBHC_PRESSED = 3
	}

	internal enum HEADERITEM_STATES {
		HIS_NORMAL = 1,
		HIS_HOT = 2,
		HIS_PRESSED = 3
	}

	internal enum HEADERITEMLEFT_STATES {
		HILS_NORMAL = 1,
		HILS_HOT = 2,
		HILS_PRESSED = 3
	}

	internal enum HEADERITEMRIGHT_STATES {
		HIRS_NORMAL = 1,
		HIRS_HOT = 2,
		HIRS_PRESSED = 3
	}

	internal enum HEADERPIN_STATES {
		EBHP_NORMAL = 1,
		EBHP_HOT = 2,
		EBHP_PRESSED = 3,
		EBHP_SELECTEDNORMAL = 4,
		EBHP_SELECTEDHOT = 5,
		EBHP_SELECTEDPRESSED = 6
	}

	internal enum HEADERSORTARROW_STATES {
		HSAS_SORTEDUP = 1,
		HSAS_SORTEDDOWN = 2
	}

	internal enum HELPBUTTON_STATES {
		HBS_NORMAL = 1,
		HBS_HOT = 2,
		HBS_PUSHED = 3,
		HBS_DISABLED = 4
	}

	internal enum HORZTHUMB_STATES {
		HTS_NORMAL = 1,
		HTS_HOT = 2,
		HTS_PUSHED = 3,
		HTS_DISABLED = 4
	}

	internal enum HorzScrollStates {
		HSS_NORMAL = 1,
		HSS_HOT = 2,
		HSS_PUSHED = 3,
		HSS_DISABLED = 4
	}

	internal enum IEBARMENU_STATES {
		EBM_NORMAL = 1,
		EBM_HOT = 2,
		EBM_PRESSED = 3
	}

	internal enum ImageLayout {
		IL_VERTICAL = 0,
		IL_HORIZONTAL = 1
	}

	internal enum ImageSelectType {
		IST_NONE = 0,
		IST_SIZE = 1,
		IST_DPI = 2
	}

	internal enum LISTITEM_STATES {
		LIS_NORMAL = 1,
		LIS_HOT = 2,
		LIS_SELECTED = 3,
		LIS_DISABLED = 4,
		LIS_SELECTEDNOTFOCUS = 5
	}

	internal enum LISTVIEW_PARTS {
		LVP_LISTITEM = 1,
		LVP_LISTGROUP = 2,
		LVP_LISTDETAIL= 3,
		LVP_LISTSORTEDDETAIL = 4,
		LVP_EMPTYTEXT = 5
	}

	internal enum LOGOFFBUTTONS_STATES {
		SPLS_NORMAL = 1,
		SPLS_HOT = 2,
		SPLS_PRESSED = 3
	}

	internal enum MAXBUTTON_STATES {
		MAXBS_NORMAL = 1,
		MAXBS_HOT = 2,
		MAXBS_PUSHED = 3,
		MAXBS_DISABLED = 4
	}

	internal enum MaxCaptionStates {
		MXCS_ACTIVE = 1,
		MXCS_INACTIVE = 2,
		MXCS_DISABLED = 3
	}

	internal enum MENU_PARTS {
		MP_MENUITEM = 1,
		MP_MENUDROPDOWN = 2,
		MP_MENUBARITEM = 3,
		MP_MENUBARDROPDOWN = 4,
		MP_CHEVRON = 5,
		MP_SEPARATOR = 6
	}

	internal enum MENU_STATES {
		MS_NORMAL = 1,
		MS_SELECTED = 2,
		MS_DEMOTED = 3
	}

	internal enum MENUBAND_PARTS {
		MDP_NEWAPPBUTTON = 1,
		MDP_SEPERATOR = 2
	}

	internal enum MENUBAND_STATES {
		MDS_NORMAL = 1,
		MDS_HOT = 2,
		MDS_PRESSED = 3,
		MDS_DISABLED = 4,
		MDS_CHECKED = 5,
		MDS_HOTCHECKED = 6
	}

	internal enum MINBUTTON_STATES {
		MINBS_NORMAL = 1,
		MINBS_HOT = 2,
		MINBS_PUSHED = 3,
		MINBS_DISABLED = 4
	}

	internal enum MinCaptionStates {
		MNCS_ACTIVE = 1,
		MNCS_INACTIVE = 2,
		MNCS_DISABLED = 3
	}

	internal enum MOREPROGRAMSARROW_STATES {
		SPS_NORMAL = 1,
		SPS_HOT = 2,
		SPS_PRESSED = 3
	}

	internal enum NORMALGROUPCOLLAPSE_STATES {
		EBNGC_NORMAL = 1,
		EBNGC_HOT = 2,
		EBNGC_PRESSED = 3
	}

	internal enum NORMALGROUPEXPAND_STATES {
		EBNGE_NORMAL = 1,
		EBNGE_HOT = 2,
		EBNGE_PRESSED = 3
	}

	/// <summary>
	/// Fourteen anchors numbered 0 to 13. Values 8 to 13 are relative to a caption or to the last
	/// button, not to a corner or edge.
	/// </summary>
	internal enum OffsetType {
		OT_TOPLEFT = 0,
		OT_TOPRIGHT = 1,
		OT_TOPMIDDLE = 2,
		OT_BOTTOMLEFT = 3,
		OT_BOTTOMRIGHT = 4,
		OT_BOTTOMMIDDLE = 5,
		OT_MIDDLELEFT = 6,
		OT_MIDDLERIGHT = 7,
		OT_LEFTOFCAPTION = 8,
		OT_RIGHTOFCAPTION = 9,
		OT_LEFTOFLASTBUTTON = 10,
		OT_RIGHTOFLASTBUTTON = 11,
		OT_ABOVELASTBUTTON = 12,
		OT_BELOWLASTBUTTON = 13
	}

	internal enum PAGE_PARTS {
		PGRP_UP = 1,
		PGRP_DOWN = 2,
		PGRP_UPHORZ = 3,
		PGRP_DOWNHORZ = 4
	}

	internal enum PROGRESS_PARTS {
		PP_BAR = 1,
		PP_BARVERT = 2,
		PP_CHUNK = 3,
		PP_CHUNKVERT = 4
	}

	/// <summary>
	/// Unlike the other state enums, these names have no prefix. Defaulted (5) is one step past the
	/// usual Normal, Hot, Pressed, Disabled run of 1 to 4.
	/// </summary>
	internal enum PushButtonStates {
		Normal = 1,
		Hot = 2,
		Pressed = 3,
		Disabled = 4,
		Defaulted = 5
	}

	/// <summary>
	/// Two blocks of four states, unchecked 1 to 4 and checked 5 to 8, with no mixed block as
	/// CHECKBOX_STATES has. For example, RBS_CHECKEDDISABLED = 4 + 4 = 8.
	/// </summary>
	internal enum RADIOBUTTON_STATES {
		RBS_UNCHECKEDNORMAL = 1,
		RBS_UNCHECKEDHOT = 2,
		RBS_UNCHECKEDPRESSED = 3,
		RBS_UNCHECKEDDISABLED = 4,
		RBS_CHECKEDNORMAL = 5,
		RBS_CHECKEDHOT = 6,
		RBS_CHECKEDPRESSED = 7,
		RBS_CHECKEDDISABLED = 8
	}

	internal enum REBAR_PARTS {
		RP_GRIPPER = 1,
		RP_GRIPPERVERT = 2,
		RP_BAND = 3,
		RP_CHEVRON = 4,
		RP_CHEVRONVERT = 5
	}

	internal enum RESTOREBUTTON_STATES {
		/// <summary>
		/// The RBS_ prefix is shared with RADIOBUTTON_STATES, whose members have other names.
		/// </summary>
		RBS_NORMAL = 1,
		RBS_HOT = 2,
		RBS_PUSHED = 3,
		RBS_DISABLED = 4
	}

	internal enum SCROLLBAR_PARTS {
		SBP_ARROWBTN = 1,
		SBP_THUMBBTNHORZ = 2,
		SBP_THUMBBTNVERT = 3,
		SBP_LOWERTRACKHORZ = 4,
		SBP_UPPERTRACKHORZ = 5,
		SBP_LOWERTRACKVERT = 6,
		SBP_UPPERTRACKVERT = 7,
		SBP_GRIPPERHORZ = 8,
		SBP_GRIPPERVERT = 9,
		SBP_SIZEBOX = 10
	}

	/// <summary>
	/// The generic four-state run of Normal, Hot, Pressed and Disabled as 1 to 4; other parts such
	/// as the scrollbar thumbs have their own enum with the same numbers.
	/// </summary>
	internal enum SCROLLBAR_STATES {
		SCRBS_NORMAL = 1,
		SCRBS_HOT = 2,
		SCRBS_PRESSED = 3,
		SCRBS_DISABLED = 4
	}

	internal enum SIZEBOX_STATES {
		SZB_RIGHTALIGN = 1,
		SZB_LEFTALIGN = 2
	}

	internal enum SPECIALGROUPCOLLAPSE_STATES {
		EBSGC_NORMAL = 1,
		EBSGC_HOT = 2,
		EBSGC_PRESSED = 3
	}

	internal enum SPECIALGROUPEXPAND_STATES {
		EBSGE_NORMAL = 1,
		EBSGE_HOT = 2,
		EBSGE_PRESSED = 3
	}

	internal enum SPIN_PARTS {
		SPNP_UP = 1,
		SPNP_DOWN = 2,
		SPNP_UPHORZ = 3,
		SPNP_DOWNHORZ = 4
	}

	internal enum STANDARD_STATES {
		TTSS_NORMAL = 1,
		TTSS_LINK = 2
	}

	internal enum STARTPANEL_PARTS {
		SPP_USERPANE = 1,
		SPP_MOREPROGRAMS = 2,
		SPP_MOREPROGRAMSARROW = 3,
		SPP_PROGLIST = 4,
		SPP_PROGLISTSEPARATOR = 5,
		SPP_PLACESLIST = 6,
		SPP_PLACESLISTSEPARATOR = 7,
		SPP_LOGOFF = 8,
		SPP_LOGOFFBUTTONS = 9,
		SPP_USERPICTURE = 10,
		SPP_PREVIEW = 11
	}

	internal enum STATUS_PARTS {
		SP_PANE = 1,
		SP_GRIPPERPANE = 2,
		SP_GRIPPER = 3
	}

	internal enum SYSBUTTON_STATES {
		SBS_NORMAL = 1,
		SBS_HOT = 2,
		SBS_PUSHED = 3,
		SBS_DISABLED = 4
	}

	/// <summary>
	/// True size is 0, so a zeroed value draws an image at its own size rather than stretching or
	/// tiling it.
	/// </summary>
	internal enum SizingType {
		ST_TRUESIZE = 0,
		ST_STRETCH = 1,
		ST_TILE = 2
	}

	/// <summary>
	/// Focused (5) comes after Disabled (4), so a range test written as "up to Disabled" leaves it
	/// out.
	/// </summary>
	internal enum TABITEMBOTHEDGES_STATES {
		TIBES_NORMAL = 1,
		TIBES_HOT = 2,
		TIBES_SELECTED = 3,
		TIBES_DISABLED = 4,
		TIBES_FOCUSED = 5
	}
}
