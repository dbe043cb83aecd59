/*
 * Defines string constants used as keys for appearance settings, split into a group marked SURVEY
 * and a later group marked PRONTO. The class holds no state or logic, and callers use the
 * constants in place of literal key strings. Because they are const, each value is copied into the
 * calling code at compile time. A changed value therefore takes effect in another assembly only
 * once that assembly is rebuilt.
 */
namespace A4Survey.App_Start.Converters
{
    /// <summary>
    /// Being static, the class cannot be instantiated and only exposes its constants.
    /// </summary>
    public static class AppearanceProperties
    {
        //SURVEY
        public const string APPLY_TEMPLATE_TO_CHOICE_LIST_KEY = "ATCTOCL";
        public const string BACKGROUND_COLOR_KEY = "CDF";
        public const string BACKGROUND_IMAGE_KEY = "BGIMAGE";
        public const string CHECKBOX_IMAGE_KEY = "CBIMG";
        public const string CUSTOM_INPUT_KEY = "CUSTINPUT";
        public const string FIRST_TEMPLATE_COLUMN_WIDTH_KEY = "TTFCW";
        public const string HEAD_TAG_KEY = "HEADTAG";
        public const string HORIZONTAL_LAYOUT_KEY = "HORIZONTALLAYOUT";
        public const string OPEN_END_COL_COUNT_KEY = "OPENENDEDCOLS";
        public const string OPEN_END_ROW_COUNT_KEY = "ORBGC";
        public const string ODD_ROW_BACKGROUND_COLOR_KEY = "PRBGC";
        public const string ODD_ROW_RADIO_N_CHECKBOX_COLOR_KEY = "ODDCHOICESROWBGC";
        public const string PAGE_FOOTER_KEY = "PFOOTER";
        public const string PAGE_HEADER_KEY = "PHEADER";
        public const string PAR_ROW_BACKGROUND_COLOR_KEY = "ORBGC";
        public const string PAR_ROW_RADIO_N_CHECKBOX_COLOR_KEY = "PARCHOICESROWBGC";
        public const string QUESTION_WIDTH_KEY = "QWIDTH";
        public const string QUESTION_HEIGHT_KEY = "QHEIGHT";
        public const string RADIO_BUTTON_IMAGE_KEY = "RBIMG";
        /// <summary>
        /// Renaming a constant only affects code that refers to it by name. Changing its string
        /// changes the key every such caller uses.
        /// </summary>
        public const string TEMPLATE_TTITLE_COL_BG_COLOR_KEY = "TTCBG";
        public const string TEMPLATE_TTITLE_ROW_BG_COLOR_KEY = "TTRBG";

        /// <summary>
        /// Keys for background image position, fonts, alignment, separator, background repeat and
        /// template border follow.
        /// </summary>
        public const string BG_IMAGE_HORIZONTAL_POSITION_KEY = "BGHPOS";
        public const string BG_IMAGE_VERTICAL_POSITION_KEY = "BGVPOS";
        public const string FONT_CHOICES_KEY = "CCHOIX";
        public const string FONT_ERROR_MESSAGE_KEY = "CEMSG";
        public const string FONT_LONG_LABEL_KEY = "CGT";
        public const string FONT_MESSAGE_KEY = "CMESS";
        public const string FONT_QUESTION_ALIAS_KEY = "ALIASFONT";
        public const string FONT_RECALL_TEXT_KEY = "CREF";
        public const string FONT_SCREEN_TEXT_KEY = "SCREENFONT";
        public const string FONT_SHORT_LABEL_KEY = "CPT";
        public const string HORIZONTAL_ALIGN_KEY = "HALIGN";
        public const string REPEAT_BG_IMAGE_KEY = "BGREPEAT";
        public const string SEPARATOR_KEY = "CSEP";
        public const string TEMPLATE_BORDER_KEY = "TTBORDER";
        public const string VERTICAL_ALIGN_KEY = "VALIGN";

        /// <summary>
        /// Each navigation button gets three keys in the same order: a hint, a visibility flag and
        /// a text. The buttons are back, INT, next, quit and reset, in turn.
        /// </summary>
        public const string BTN_BACK_HINT_KEY = "BACKHINT";
        public const string BTN_BACK_VISIBLE_KEY = "BACKBTNVISIBLE";
        public const string BTN_BACK_TEXT_KEY = "BACKBTN";

        public const string BTN_INT_HINT_KEY = "INTHINT";
        public const string BTN_INT_VISIBLE_KEY = "INTBTNVISIBLE";
        public const string BTN_INT_TEXT_KEY = "INTBTN";

        public const string BTN_NEXT_HINT_KEY = "NEXTHINT";
        public const string BTN_NEXT_VISIBLE_KEY = "NEXTBTNVISIBLE";
        public const string BTN_NEXT_TEXT_KEY = "NEXTBTN";

        public const string BTN_QUIT_HINT_KEY = "QUITHINT";
        public const string BTN_QUIT_VISIBLE_KEY = "QUITBTNVISIBLE";
        public const string BTN_QUIT_TEXT_KEY = "QUITBTN";

        public const string BTN_RESET_HINT_KEY = "RESETHINT";
        public const string BTN_RESET_VISIBLE_KEY = "RESETBTNVISIBLE";
        public const string BTN_RESET_TEXT_KEY = "RESETBTN";

        /// <summary>
        /// These six font attribute keys use plain unprefixed strings such as BOLD and SIZE, unlike
        /// the FONT_ constants above, whose strings are abbreviations.
        /// </summary>
        public const string FONT_BOLD_KEY = "BOLD";
        public const string FONT_COLOR_KEY = "COLOR";
        public const string FONT_ITALIC_KEY = "ITALIC";
        public const string FONT_FACE_KEY = "FACE";
        public const string FONT_SIZE_KEY = "SIZE";
        public const string FONT_UNDERLINE_KEY = "UNDERLINE";

        /// <summary>
        /// Every progress bar key string starts with PB, fourteen constants in all.
        /// </summary>
        public const string PROGRESS_BAR_ALIGN_KEY = "PBALIGN";
        public const string PROGRESS_BAR_BG_COLOR_KEY = "PBBGCOLOR";
        public const string PROGRESS_BAR_END_KEY = "PBENDQ";
        public const string PROGRESS_BAR_FONT_KEY = "PBFONT";
        public const string PROGRESS_BAR_HEIGHT_KEY = "PBHEIGHT";
        public const string PROGRESS_BAR_LOCATION_KEY = "PBLOC";
        public const string PROGRESS_BAR_ORIENTATION_KEY = "PBORIENTATION";
        public const string PROGRESS_BAR_PROGRESS_KEY = "PBPROGRESS";
        public const string PROGRESS_BAR_SHOW_PERC_KEY = "PBSHOWPERCENTAGE";
        public const string PROGRESS_BAR_SHOW_TEXT_KEY = "PBSHOWTEXT";
        public const string PROGRESS_BAR_START_KEY = "PBSTARTQ";
        public const string PROGRESS_BAR_TEXT_KEY = "PBTEXT";
        public const string PROGRESS_BAR_VISIBLE_KEY = "PBVISIBLE";
        public const string PROGRESS_BAR_WIDTH_KEY = "PBWIDTH";

        //PRONTO

        public const string ALIGN_KEY = "ALIGN";
        public const string BORDER_KEY = "BORDER";
        public const string BOT_FRAME_KEY = "BFRAME";
        public const string BOT_NAV_BAR_KEY = "BNB";
        public const string BTN_FONT_KEY = "BTNFONT";
        public const string BTN_COLOR_KEY = "BTNCOLOR";
        public const string CENTERED_KEY = "CENTERED";
        public const string CONTENT_KEY = "CONTENT";
        public const string DROPDOWN_KEY = "DROPDOWN";
        public const string EDIT_KEY = "EDIT";
        public const string FONT_KEY = "FONT";
        public const string FRAME_SET_LAYOUT_KEY = "FSLAYOUT";
        public const string HEIGHT_KEY = "HEIGHT";
        public const string IMAGE_KEY = "IMAGE";
        public const string LEFT_FRAME_KEY = "LFRAME";
        public const string LOCATION_KEY = "LOCATION";
        public const string ORIENTATION_KEY = "ORIENTATION";
        public const string RESIZABLE_KEY = "RESIZABLE";
        public const string RIGHT_FRAME_KEY = "RFRAME";
        public const string SCROLLING_KEY = "SCROLLING";
        public const string SEPARATOR_LOCATION_KEY = "SEPARATORLOC";
        public const string STYLE_KEY = "STYLE";
        public const string TEXTAREA_KEY = "TXTAREA";
        public const string TOP_FRAME_KEY = "TFRAME";
        public const string TOP_NAV_BAR_KEY = "TNB";
        public const string TYPE_KEY = "TYPE";
        public const string VISIBLE_KEY = "VISIBLE";
        public const string WIDTH_KEY = "WIDTH";
    }
}
