using System;
using System.Drawing;

using Torrira.Common.Logging;

using Torrira.Common.DataAccessLayer;


using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{

    /// <summary>
    /// Root of the appearance settings; every property reads or writes one stored key, and the
    /// getters that return nested wrappers hand them this object's Settings and
    /// SettingAccessorPrefix.
    /// </summary>
    [Serializable]
    public class AppearanceSettings : ProjectDeploymentSettings
    {
        /// <summary>
        /// Passes the property collection and the owning deployment straight to the base; nothing
        /// else is set up here.
        /// </summary>
        public AppearanceSettings(SortedListEx _properties, ProjectDeployment _deployment)
            : base(_properties, _deployment)
        {
        }

        /// <summary>
        /// Builds over a page property collection only, with no deployment given to the base.
        /// </summary>
        public AppearanceSettings(SortedListEx _pageProperties) : base(_pageProperties) { }
        public AppearanceSettings() : base() { }

        /// <summary>
        /// Converts between Color and the Win32 integer form used for every stored color in this
        /// file, adding a marker for Color.Empty.
        /// </summary>
        [Serializable]
        private class TorriraColorTranslator
        {
            public static int ToWin32(Color _color)
            {
                // ColorTranslator.ToWin32 packs R | G<<8 | B<<16 and so never returns a negative
                // number, which leaves -1 free to mean "no color"; Color.Red becomes 255.
                if (_color == Color.Empty) return -1;
                return System.Drawing.ColorTranslator.ToWin32(_color);
            }

            public static Color FromWin32(int _win32)
            {
                // Reverses the marker above; any other value goes through
                // ColorTranslator.FromWin32, which gives an opaque ARGB color rather than a named
                // one, so compare results with ToArgb instead of ==.
                if (_win32 == -1) return Color.Empty;
                return System.Drawing.ColorTranslator.FromWin32(_win32);
            }
        }

        /// <summary>
        /// Parses a stored color string with Convert.ToInt32, so "255" gives red and "-1" gives
        /// Color.Empty; a null string converts to 0 (black), and non-numeric text throws
        /// FormatException.
        /// </summary>
        public static Color GetColor(string value)
        {
            int c = Convert.ToInt32(value);
            return TorriraColorTranslator.FromWin32(c);
        }

        /// <summary>
        /// Default is Color.White, which reaches the store as 16777215 (0xFFFFFF) and comes back as
        /// an unnamed white.
        /// </summary>
        public Color BackgroundColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt("CDF", TorriraColorTranslator.ToWin32(Color.White))); } set { SetSettingValueInt("CDF", TorriraColorTranslator.ToWin32(value)); } }
        /// <summary>
        /// Row and column counts for open-ended answers, defaulting to 3 and 30 when no value is
        /// stored.
        /// </summary>
        public int OpenEndRowCount { get { return GetSettingValueInt("OPENENDEDROWS", 3); } set { SetSettingValueInt("OPENENDEDROWS", value); } }
        public int OpenEndColCount { get { return GetSettingValueInt("OPENENDEDCOLS", 30); } set { SetSettingValueInt("OPENENDEDCOLS", value); } }
        /// <summary>
        /// Sizes default to the base class's AutoValue when unset, rather than to a fixed number.
        /// </summary>
        public int QuestionWidth { get { return GetSettingValueInt("QWIDTH", AutoValue); } set { SetSettingValueInt("QWIDTH", value); } }
        public int QuestionHeight { get { return GetSettingValueInt("QHEIGHT", AutoValue); } set { SetSettingValueInt("QHEIGHT", value); } }
        public int FirstTemplateColumnWidth { get { return GetSettingValueInt("TTFCW", AutoValue); } set { SetSettingValueInt("TTFCW", value); } }
        /// <summary>
        /// These row, choice and title colors default to AutoValue, and that integer goes through
        /// FromWin32 like any stored color, so the color seen when unset depends on that constant.
        /// </summary>
        public Color ParRowBackgroundColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt("PRBGC", AutoValue)); } set { SetSettingValueInt("PRBGC", TorriraColorTranslator.ToWin32(value)); } }
        public Color OddRowBackgroundColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt("ORBGC", AutoValue)); } set { SetSettingValueInt("ORBGC", TorriraColorTranslator.ToWin32(value)); } }
        public Color ParRowRadioAndCheckBoxColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt("PARCHOICESROWBGC", AutoValue)); } set { SetSettingValueInt("PARCHOICESROWBGC", TorriraColorTranslator.ToWin32(value)); } }
        public Color OddRowRadioAndCheckBoxColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt("ODDCHOICESROWBGC", AutoValue)); } set { SetSettingValueInt("ODDCHOICESROWBGC", TorriraColorTranslator.ToWin32(value)); } }
        public Color TemplateTitleColumnBackgroundColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt("TTCBG", AutoValue)); } set { SetSettingValueInt("TTCBG", TorriraColorTranslator.ToWin32(value)); } }
        public Color TemplateTitleRowBackgroundColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt("TTRBG", AutoValue)); } set { SetSettingValueInt("TTRBG", TorriraColorTranslator.ToWin32(value)); } }
        /// <summary>
        /// Image paths and header, footer and head-tag text all default to an empty string when
        /// unset.
        /// </summary>
        public string BackgroundImage { get { return GetSettingValueString("BGIMAGE", ""); } set { SetSettingValueString("BGIMAGE", value); } }
        public string RadioButtonImage { get { return GetSettingValueString("RBIMG", ""); } set { SetSettingValueString("RBIMG", value); } }
        public string CheckboxImage { get { return GetSettingValueString("CBIMG", ""); } set { SetSettingValueString("CBIMG", value); } }
        public string PageHeader { get { return GetSettingValueString("PHEADER", ""); } set { SetSettingValueString("PHEADER", value); } }
        public string PageFooter { get { return GetSettingValueString("PFOOTER", ""); } set { SetSettingValueString("PFOOTER", value); } }
        public string HeadTag { get { return GetSettingValueString("HEADTAG", ""); } set { SetSettingValueString("HEADTAG", value); } }
        /// <summary>
        /// Layout and custom-input flags default to false when unset.
        /// </summary>
        public bool HorizontalLayout { get { return GetSettingValueBool("HORIZONTALLAYOUT", false); } set { SetSettingValueBool("HORIZONTALLAYOUT", value); } }
        public bool UseCustomInputs { get { return GetSettingValueBool("CUSTINPUT", false); } set { SetSettingValueBool("CUSTINPUT", value); } }
        public bool ApplyTemplateColorsToChoiceList { get { return GetSettingValueBool("ATCTOCL", false); } set { SetSettingValueBool("ATCTOCL", value); } }

        /// <summary>
        /// Each font getter builds a new HtmlFont that loads its packed string at once; changes
        /// made through its setters are written back right away, so a font object can be dropped
        /// after it is edited.
        /// </summary>
        public HtmlFont FontMessage { get { HtmlFont _value = new HtmlFont(SettingAccessorPrefix, "CMESS", Settings); return _value; } }
        public HtmlFont FontLongLabel { get { return new HtmlFont(SettingAccessorPrefix, "CGT", Settings); } }
        public HtmlFont FontChoices { get { HtmlFont _value = new HtmlFont(SettingAccessorPrefix, "CCHOIX", Settings); return _value; } }
        public HtmlFont FontRecalledText { get { HtmlFont _value = new HtmlFont(SettingAccessorPrefix, "CREF", Settings); return _value; } }
        public HtmlFont FontShortLabel { get { return new HtmlFont(SettingAccessorPrefix, "CPT", Settings); } }
        /// <summary>
        /// Error messages use their own defaults (Arial, red, size 3, bold) in place of the black
        /// Arial size 3 used by the shorter constructor.
        /// </summary>
        public HtmlFont FontErrorMessage { get { HtmlFont _value = new HtmlFont(SettingAccessorPrefix, "CEMSG", "Arial", Color.Red, 3, true, false, false, Settings); return _value; } }
        public HtmlFont FontScreenText { get { return new HtmlFont(SettingAccessorPrefix, "SCREENFONT", Settings); } }
        public HtmlFont FontQuestionAlias { get { HtmlFont _value = new HtmlFont(SettingAccessorPrefix, "ALIASFONT", Settings); return _value; } }
        /// <summary>
        /// The stored integer is cast to the enum without a range check, so a value outside the
        /// enum gives an undefined member rather than an error.
        /// </summary>
        public VerticalAlignment VerticalAlign { get { return (VerticalAlignment)GetSettingValueInt("VALIGN", (int)VerticalAlignment.Top); } set { SetSettingValueInt("VALIGN", (int)value); } }
        public Alignment HorizontalAlign { get { return (Alignment)GetSettingValueInt("HALIGN", (int)Alignment.LeftJustify); } set { SetSettingValueInt("HALIGN", (int)value); } }

        /// <summary>
        /// Both bars read the same Settings, but each subclass supplies its own prefix, so the top
        /// and bottom bar keep separate values under identical key names.
        /// </summary>
        public TopNavigationBar NavigationBarTop { get { return new TopNavigationBar(Settings); } }
        public BottomNavigationBar NavigationBarBottom { get { return new BottomNavigationBar(Settings); } }

        /// <summary>
        /// The separator keys are built from "CSEP" plus a suffix, such as CSEPWIDTH, under this
        /// object's prefix.
        /// </summary>
        public HtmlSeparator Separator { get { return new HtmlSeparator(SettingAccessorPrefix, "CSEP", Settings); } }

        /// <summary>
        /// Progress bar and frame set wrappers keep their own fixed key names and do not take this
        /// object's prefix.
        /// </summary>
        public HtmlProgressBar ProgressBar { get { return new HtmlProgressBar(Settings); } }

        public HtmlFrameSet FrameSet { get { return new HtmlFrameSet(Settings); } }

        /// <summary>
        /// The three input kinds share the HtmlInputControl members and differ only in the prefix
        /// their subclass returns.
        /// </summary>
        public HtmlInputControl InputEdit { get { return new HtmlInputControlEdit(Settings); } }
        public HtmlInputControl InputTextArea { get { return new HtmlInputControlTextArea(Settings); } }
        public HtmlInputControl InputDropDown { get { return new HtmlInputControlDropDown(Settings); } }

        /// <summary>
        /// Template border keys become TTBORDERWIDTH, TTBORDERCOLOR, TTBORDERSTYLE and
        /// TTBORDERLOCATION.
        /// </summary>
        public HtmlBorder TemplateBorder { get { return new HtmlBorder(SettingAccessorPrefix, "TTBORDER", Settings); } }

        /// <summary>
        /// Stored as 0, 1 and 2, so reordering these members would change what already-saved
        /// settings mean.
        /// </summary>
        public enum Alignment
        {
            LeftJustify,
            RightJustify,
            Center
        }

        public enum BackgroundPositionHorizontal
        {
            Top, Bottom, Center, None
        }

        public enum BackgroundPositionVertical
        {
            /// <summary>
            /// Values start at 2, so a stored 0 or 1 casts to an undefined member; the unset
            /// default is None, which is 3.
            /// </summary>
            Center = 2, None = 3, Left = 4, Right = 5
        }

        public enum Location
        {
            All, Top, Right, Bottom, Left
        }

        public enum VerticalAlignment
        {
            Top, Bottom, Center
        }

        public enum BackgroundRepeat
        {
            Repeat, RepeatX, RepeatY, NoRepeat
        }
        /// <summary>
        /// Background image placement and repeat mode are kept as enum integers, with None, None
        /// and Repeat returned when unset.
        /// </summary>
        public BackgroundPositionHorizontal BackgroundImageHorizontalPosition { get { return (BackgroundPositionHorizontal)GetSettingValueInt("BGHPOS", (int)BackgroundPositionHorizontal.None); } set { SetSettingValueInt("BGHPOS", (int)value); } }
        public BackgroundPositionVertical BackgroundImageVerticalPosition { get { return (BackgroundPositionVertical)GetSettingValueInt("BGVPOS", (int)BackgroundPositionVertical.None); } set { SetSettingValueInt("BGVPOS", (int)value); } }
        public BackgroundRepeat RepeatBackgroundImage { get { return (BackgroundRepeat)GetSettingValueInt("BGREPEAT", (int)BackgroundRepeat.Repeat); } set { SetSettingValueInt("BGREPEAT", (int)value); } }

        /// <summary>
        /// Font settings kept as one "KEY=value;..." string under settingName, parsed once when the
        /// object is built and rewritten in full on every property change.
        /// </summary>
        [Serializable]
        public class HtmlFont : ProjectDeploymentSettings
        {

            private bool bold = false;
            private bool italic = false;
            private bool underlined = false;

            private int size;
            /// <summary>
            /// Held in Win32 form, with -1 for Color.Empty, so that ToString can write it straight
            /// into the stored string.
            /// </summary>
            private int color;

            private string face;

            #region HELPERS
            /// <summary>
            /// Supplied by the creating wrapper, so a font takes the prefix of whatever owns it,
            /// such as TNB for a top navigation bar font.
            /// </summary>
            private string settingprefix;
            protected override string SettingAccessorPrefix { get { return settingprefix; } }
            private string settingName;

            /// <summary>
            /// Writes the whole serialized font back under settingName, so changing any single
            /// property also rewrites the other five fields.
            /// </summary>
            private void DoChange() { SetSettingValueString(settingName, ToString()); }
            #endregion

            /// <summary>
            /// Fills in the default Arial, black, size 3 and no style flags before the stored
            /// string is applied.
            /// </summary>
            public HtmlFont(string _settingprefix, string _settingname, SortedListEx _pageProperties) : this(_settingprefix, _settingname, "Arial", Color.Black, 3, false, false, false, _pageProperties) { }

            public HtmlFont(string _settingprefix, string _settingname, string _fontFace, Color _defaultColor, int _size, bool _bold, bool _italic, bool _underlined, SortedListEx _pageProperties)
                : base(_pageProperties)
            {
                // Prefix and name must be assigned before the Load call below, because the read
                // goes through SettingAccessorPrefix and settingName.
                settingprefix = _settingprefix;
                settingName = _settingname;
                face = _fontFace;
                color = TorriraColorTranslator.ToWin32(_defaultColor);
                size = _size;
                bold = _bold;
                italic = _italic;
                underlined = _underlined;

                // Stored values override the defaults above; an unset key yields "", which splits
                // to a single empty token that matches no case, so the defaults stay.
                Load(GetSettingValueString(settingName, ""));
            }
            /// <summary>
            /// Applies "KEY=value" pairs separated by ';'; keys are matched case-insensitively,
            /// unknown keys are skipped, and a field with no pair keeps its current value.
            /// </summary>
            public void Load(string _value)
            {

                foreach (string tv in _value.Split(new char[] { ';' }))
                {
                    String[] V = tv.Split(new char[] { '=' });
                    switch (V[0].ToUpper())
                    {
                        case "FACE":
                            face = V[1];
                            break;
                        case "COLOR":
                            // A color that fails to parse becomes 0, which is black, not the Empty
                            // marker.
                            if (!int.TryParse(V[1], out color))
                                color = 0;
                            break;
                        case "SIZE":
                            // A size that fails to parse falls back to 3.
                            if (!int.TryParse(V[1], out size))
                                size = 3;
                            break;
                        case "BOLD":
                            bold = StrToBool(V[1]);
                            break;
                        case "ITALIC":
                            italic = StrToBool(V[1]);
                            break;
                        case "UNDERLINE":
                            underlined = StrToBool(V[1]);
                            break;
                    }
                }
            }
            /// <summary>
            /// Builds the string that Load reads back, for example
            /// FACE=Arial;COLOR=255;SIZE=3;BOLD=..., where each flag is written as BoolToStr's
            /// text.
            /// </summary>
            public override string ToString()
            {
                if (this.Face.Trim().Length == 0)
                {
                    // This goes through the Face setter and so calls DoChange, which calls
                    // ToString again; that inner call sees a non-empty face and stores the string,
                    // so calling ToString on a blank-faced font also persists it.
                    this.Face = "Times New Roman";
                }

                string _value = "FACE=" + this.Face + ";COLOR=" + color.ToString() + ";SIZE=" + this.Size.ToString() + ";BOLD=" + BoolToStr(Bold) + ";ITALIC=" + BoolToStr(Italic) + ";UNDERLINE=" + BoolToStr(Underlined);
                // CR-LF pairs are removed so that a face containing a line break cannot split the
                // stored value across lines.
                return (_value.Replace("\r\n", ""));
            }

            /// <summary>
            /// Every setter stores the new value and then persists the whole font through DoChange.
            /// </summary>
            public bool Bold { get { return bold; } set { bold = value; DoChange(); } }
            public bool Italic { get { return italic; } set { italic = value; DoChange(); } }
            public bool Underlined { get { return underlined; } set { underlined = value; DoChange(); } }

            public int Size { get { return size; } set { size = value; DoChange(); } }
            /// <summary>
            /// Converts through the translator both ways, so setting Color.Empty stores COLOR=-1
            /// and reading it back gives Color.Empty.
            /// </summary>
            public Color FontColor { get { return TorriraColorTranslator.FromWin32(color); } set { color = TorriraColorTranslator.ToWin32(value); DoChange(); } }

            public string Face { get { return face; } set { face = value; DoChange(); } }
        }

        /// <summary>
        /// Navigation bar settings; this class uses the base prefix, while the top and bottom
        /// subclasses give their own so the same key names hold separate values.
        /// </summary>
        public class NavigationBar : ProjectDeploymentSettings
        {
            public NavigationBar(SortedListEx _pageProperties) : base(_pageProperties) { }

            /// <summary>
            /// When unset, the Next and Back buttons and the bar itself are shown, and the Quit,
            /// Reset and INT buttons are hidden.
            /// </summary>
            public bool ShowNextButton { get { return GetSettingValueBool("NEXTBTNVISIBLE", true); } set { SetSettingValueBool("NEXTBTNVISIBLE", value); } }
            public bool ShowQuitButton { get { return GetSettingValueBool("QUITBTNVISIBLE", false); } set { SetSettingValueBool("QUITBTNVISIBLE", value); } }
            public bool ShowBackButton { get { return GetSettingValueBool("BACKBTNVISIBLE", true); } set { SetSettingValueBool("BACKBTNVISIBLE", value); } }
            public bool ShowResetButton { get { return GetSettingValueBool("RESETBTNVISIBLE", false); } set { SetSettingValueBool("RESETBTNVISIBLE", value); } }
            public bool ShowINTButton { get { return GetSettingValueBool("INTBTNVISIBLE", false); } set { SetSettingValueBool("INTBTNVISIBLE", value); } }
            public bool Visible { get { return GetSettingValueBool("VISIBLE", true); } set { SetSettingValueBool("VISIBLE", value); } }

            /// <summary>
            /// Button captions and hints have English defaults that apply only until a value is
            /// stored.
            /// </summary>
            public string QuitButtonText { get { return GetSettingValueString("QUITBTN", "Quit"); } set { SetSettingValueString("QUITBTN", value); } }
            public string BackButtonText { get { return GetSettingValueString("BACKBTN", "Back"); } set { SetSettingValueString("BACKBTN", value); } }
            public string NextButtonText { get { return GetSettingValueString("NEXTBTN", "Next"); } set { SetSettingValueString("NEXTBTN", value); } }
            public string ResetButtonText { get { return GetSettingValueString("RESETBTN", "Clear"); } set { SetSettingValueString("RESETBTN", value); } }
            public string INTButtonText { get { return GetSettingValueString("INTBTN", "Terminate"); } set { SetSettingValueString("INTBTN", value); } }


            public string QuitButtonHint { get { return GetSettingValueString("QUITHINT", "Quit"); } set { SetSettingValueString("QUITHINT", value); } }
            public string BackButtonHint { get { return GetSettingValueString("BACKHINT", "Back"); } set { SetSettingValueString("BACKHINT", value); } }
            public string NextButtonHint { get { return GetSettingValueString("NEXTHINT", "Next"); } set { SetSettingValueString("NEXTHINT", value); } }
            public string ResetButtonHint { get { return GetSettingValueString("RESETHINT", "Reset"); } set { SetSettingValueString("RESETHINT", value); } }
            public string INTButtonHint { get { return GetSettingValueString("INTHINT", "Terminate"); } set { SetSettingValueString("INTHINT", value); } }


            /// <summary>
            /// Bars default to centered, horizontal and drawn as buttons.
            /// </summary>
            public Alignment Align { get { return (Alignment)GetSettingValueInt("ALIGN", (int)Alignment.Center); } set { SetSettingValueInt("ALIGN", (int)value); } }

            public enum NavBarOrientation { Horizontal, Vertical }

            public NavBarOrientation Orientation { get { return (NavBarOrientation)GetSettingValueInt("ORIENTATION", (int)NavBarOrientation.Horizontal); } set { SetSettingValueInt("ORIENTATION", (int)value); } }

            public enum NavBarType { Buttons, Images }
            public NavBarType Type { get { return (NavBarType)GetSettingValueInt("TYPE", (int)NavBarType.Buttons); } set { SetSettingValueInt("TYPE", (int)value); } }

            /// <summary>
            /// The font and border take this bar's prefix, so a top bar's font lives under BTNFONT
            /// with prefix TNB.
            /// </summary>
            public HtmlFont ButtonFont { get { return new HtmlFont(SettingAccessorPrefix, "BTNFONT", Settings); } }
            /// <summary>
            /// Default button color is Color.Silver, stored as its Win32 integer.
            /// </summary>
            public Color ButtonColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt("BTNCOLOR", TorriraColorTranslator.ToWin32(Color.Silver))); } set { SetSettingValueInt("BTNCOLOR", TorriraColorTranslator.ToWin32(value)); } }

            public HtmlBorder Border { get { HtmlBorder _value = new HtmlBorder(SettingAccessorPrefix, "BORDER", Settings); return _value; } }

        }
        /// <summary>
        /// The only change from NavigationBar is the prefix returned to the base.
        /// </summary>
        public class TopNavigationBar : NavigationBar
        {
            public TopNavigationBar(SortedListEx _pageProperties) : base(_pageProperties) { }
            protected override string SettingAccessorPrefix { get { return "TNB"; } }
        }
        public class BottomNavigationBar : NavigationBar
        {
            public BottomNavigationBar(SortedListEx _pageProperties) : base(_pageProperties) { }
            protected override string SettingAccessorPrefix { get { return "BNB"; } }
        }

        /// <summary>
        /// Border settings whose keys are settingName plus a suffix, such as BORDERWIDTH, under a
        /// caller-given prefix, so several borders can share one collection.
        /// </summary>
        public class HtmlBorder : ProjectDeploymentSettings
        {
            private string settingName;
            private string settingPrefix;

            protected override string SettingAccessorPrefix { get { return settingPrefix; } }
            public HtmlBorder(string _settingPrefix, string _settingName, SortedListEx _pageProperties) : base(_pageProperties)
            {
                settingPrefix = _settingPrefix;
                settingName = _settingName;
            }

            /// <summary>
            /// Width defaults to 1 and color to Color.Silver when unset.
            /// </summary>
            public int Width { get { return GetSettingValueInt(settingName + "WIDTH", 1); } set { SetSettingValueInt(settingName + "WIDTH", value); } }

            public Color BorderColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt(settingName + "COLOR", TorriraColorTranslator.ToWin32(Color.Silver))); } set { SetSettingValueInt(settingName + "COLOR", TorriraColorTranslator.ToWin32(value)); } }

            public enum BorderStyle { None, Dotted, Dashed, Solid, Double, Groove, Ridge, Inset, Outset, Default }
            /// <summary>
            /// Default is the last member, 9, so a border with no stored style reads as Default
            /// rather than None.
            /// </summary>
            public BorderStyle Style { get { return (BorderStyle)GetSettingValueInt(settingName + "STYLE", (int)BorderStyle.Default); } set { SetSettingValueInt(settingName + "STYLE", (int)value); } }

            public Location Location { get { return (Location)GetSettingValueInt(settingName + "LOCATION", (int)Location.All); } set { SetSettingValueInt(settingName + "LOCATION", (int)value); } }
        }

        /// <summary>
        /// Separator settings whose keys are built from settingName plus a suffix under a
        /// caller-given prefix.
        /// </summary>
        public class HtmlSeparator : ProjectDeploymentSettings
        {
            private string settingPrefix;
            private string settingName;

            protected override string SettingAccessorPrefix { get { return settingPrefix; } }
            public HtmlSeparator(string _settingPrefix, string _settingName, SortedListEx _pageProperties) : base(_pageProperties)
            {
                settingPrefix = _settingPrefix;
                settingName = _settingName;
            }

            /// <summary>
            /// When unset, a separator is 100 wide, 3 high, gray, centered and without an image.
            /// </summary>
            public int Width { get { return GetSettingValueInt(settingName + "WIDTH", 100); } set { SetSettingValueInt(settingName + "WIDTH", value); } }
            public int Height { get { return GetSettingValueInt(settingName + "HEIGHT", 3); } set { SetSettingValueInt(settingName + "HEIGHT", value); } }
            public Color SeparatorColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt(settingName + "COLOR", TorriraColorTranslator.ToWin32(Color.Gray))); } set { SetSettingValueInt(settingName + "COLOR", TorriraColorTranslator.ToWin32(value)); } }
            public string Image { get { return GetSettingValueString(settingName + "IMAGE", ""); } set { SetSettingValueString(settingName + "IMAGE", value); } }
            public bool Centered { get { return GetSettingValueBool(settingName + "CENTERED", true); } set { SetSettingValueBool(settingName + "CENTERED", value); } }

            public enum SeparatorLocation { None, TopChoice, BottomChoice, Both }
            public SeparatorLocation Location { get { return (SeparatorLocation)GetSettingValueInt("SEPARATORLOC", (int)SeparatorLocation.TopChoice); } set { SetSettingValueInt("SEPARATORLOC", (int)value); } }
        }

        /// <summary>
        /// Progress bar settings under fixed PB-prefixed key names; the start and end questions
        /// default to empty strings.
        /// </summary>
        public class HtmlProgressBar : ProjectDeploymentSettings
        {
            public HtmlProgressBar(SortedListEx _pageProperties) : base(_pageProperties) { }
            public string StartQuestion { get { return GetSettingValueString("PBSTARTQ", ""); } set { SetSettingValueString("PBSTARTQ", value); } }
            public string EndQuestion { get { return GetSettingValueString("PBENDQ", ""); } set { SetSettingValueString("PBENDQ", value); } }

            public Alignment Align { get { return (Alignment)GetSettingValueInt("PBALIGN", (int)Alignment.Center); } set { SetSettingValueInt("PBALIGN", (int)value); } }

            public VerticalAlignment VerticalAlign { get { return (VerticalAlignment)GetSettingValueInt("PBALIGN", (int)VerticalAlignment.Center); } set { SetSettingValueInt("PBALIGN", (int)value); } }
            public bool ShowText { get { return GetSettingValueBool("PBSHOWTEXT", true); } set { SetSettingValueBool("PBSHOWTEXT", value); } }
            public bool Visible { get { return GetSettingValueBool("PBVISIBLE", true); } set { SetSettingValueBool("PBVISIBLE", value); } }
            public bool ShowPercentage { get { return GetSettingValueBool("PBSHOWPERCENTAGE", true); } set { SetSettingValueBool("PBSHOWPERCENTAGE", value); } }

            /// <summary>
            /// Defaults to 15 high and 150 wide when unset.
            /// </summary>
            public int Height { get { return GetSettingValueInt("PBHEIGHT", 15); } set { SetSettingValueInt("PBHEIGHT", value); } }
            public int Width { get { return GetSettingValueInt("PBWIDTH", 150); } set { SetSettingValueInt("PBWIDTH", value); } }

            /// <summary>
            /// Background and progress colors default to white and gray.
            /// </summary>
            public Color BackgroundColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt("PBBGCOLOR", TorriraColorTranslator.ToWin32(Color.White))); } set { SetSettingValueInt("PBBGCOLOR", TorriraColorTranslator.ToWin32(value)); } }
            public Color ProgressColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt("PBPROGRESS", TorriraColorTranslator.ToWin32(Color.Gray))); } set { SetSettingValueInt("PBPROGRESS", TorriraColorTranslator.ToWin32(value)); } }

            public enum ProgressBarOrientation { Horizontal, Vertical }
            public ProgressBarOrientation Orientation { get { return (ProgressBarOrientation)GetSettingValueInt("PBORIENTATION", (int)ProgressBarOrientation.Horizontal); } set { SetSettingValueInt("PBORIENTATION", (int)value); } }

            public enum ProgressBarLocation { Left, Top, Right, Bottom }
            public ProgressBarLocation Location { get { return (ProgressBarLocation)GetSettingValueInt("PBLOC", (int)ProgressBarLocation.Top); } set { SetSettingValueInt("PBLOC", (int)value); } }
            public string Text { get { return GetSettingValueString("PBTEXT", "Progress"); } set { SetSettingValueString("PBTEXT", value); } }

            /// <summary>
            /// The font takes this object's prefix and is stored under PBFONT.
            /// </summary>
            public HtmlFont Font { get { HtmlFont _value = new HtmlFont(SettingAccessorPrefix, "PBFONT", Settings); return _value; } }

        }

        /// <summary>
        /// Frame set layout plus four frame wrappers, one per side.
        /// </summary>
        public class HtmlFrameSet : ProjectDeploymentSettings
        {
            public HtmlFrameSet(SortedListEx _pageProperties) : base(_pageProperties) { }
            public enum FrameSetLayout { Horizontal, Vertical }

            public FrameSetLayout Layout { get { return (FrameSetLayout)GetSettingValueInt("FSLAYOUT", (int)FrameSetLayout.Horizontal); } set { SetSettingValueInt("FSLAYOUT", (int)value); } }

            /// <summary>
            /// Each frame subclass returns its own prefix, so SIZE, CONTENT, RESIZABLE and
            /// SCROLLING are kept separately for each side.
            /// </summary>
            public HtmlFrame TopFrame { get { return new TopHtmlFrame(Settings); } }
            public HtmlFrame BottomFrame { get { return new BottomHtmlFrame(Settings); } }
            public HtmlFrame LeftFrame { get { return new LeftHtmlFrame(Settings); } }
            public HtmlFrame RightFrame { get { return new RightHtmlFrame(Settings); } }
        }

        /// <summary>
        /// Frame settings shared by the four side subclasses; when unset, size is 0, content empty,
        /// not resizable and scrolling Auto.
        /// </summary>
        public class HtmlFrame : ProjectDeploymentSettings
        {
            public HtmlFrame(SortedListEx _pageProperties) : base(_pageProperties) { }

            public int Size { get { return GetSettingValueInt("SIZE", 0); } set { SetSettingValueInt("SIZE", value); } }
            public string Content { get { return GetSettingValueString("CONTENT", ""); } set { SetSettingValueString("CONTENT", value); } }
            public bool Resizable { get { return GetSettingValueBool("RESIZABLE", false); } set { SetSettingValueBool("RESIZABLE", value); } }

            public enum ScrollingOption { Auto, Yes, No }
            public ScrollingOption Scrolling { get { return (ScrollingOption)GetSettingValueInt("SCROLLING", (int)ScrollingOption.Auto); } set { SetSettingValueInt("SCROLLING", (int)value); } }
        }
        /// <summary>
        /// Only the prefix differs from the other frame subclasses.
        /// </summary>
        public class LeftHtmlFrame : HtmlFrame
        {
            public LeftHtmlFrame(SortedListEx _pageProperties) : base(_pageProperties) { }
            protected override string SettingAccessorPrefix { get { return "LFRAME"; } }
        }
        public class RightHtmlFrame : HtmlFrame
        {
            public RightHtmlFrame(SortedListEx _pageProperties) : base(_pageProperties) { }
            protected override string SettingAccessorPrefix { get { return "RFRAME"; } }
        }

        public class TopHtmlFrame : HtmlFrame
        {
            public TopHtmlFrame(SortedListEx _pageProperties) : base(_pageProperties) { }
            protected override string SettingAccessorPrefix { get { return "TFRAME"; } }
        }
        public class BottomHtmlFrame : HtmlFrame
        {
            public BottomHtmlFrame(SortedListEx _pageProperties) : base(_pageProperties) { }
            protected override string SettingAccessorPrefix { get { return "BFRAME"; } }
        }

        /// <summary>
        /// Input control settings; the edit, text area and drop-down subclasses each supply a
        /// prefix so their shared key names hold separate values.
        /// </summary>
        public class HtmlInputControl : ProjectDeploymentSettings
        {
            public HtmlInputControl(SortedListEx _pageProperties) : base(_pageProperties) { }

            /// <summary>
            /// Background color defaults to white, and width and height default to AutoValue when
            /// unset.
            /// </summary>
            public Color InputColor { get { return TorriraColorTranslator.FromWin32(GetSettingValueInt("COLOR", TorriraColorTranslator.ToWin32(System.Drawing.Color.White))); } set { SetSettingValueInt("COLOR", TorriraColorTranslator.ToWin32(value)); } }
            public int Width { get { return GetSettingValueInt("WIDTH", ProjectDeploymentSettings.AutoValue); } set { SetSettingValueInt("WIDTH", value); } }
            public int Height { get { return GetSettingValueInt("HEIGHT", ProjectDeploymentSettings.AutoValue); } set { SetSettingValueInt("HEIGHT", value); } }

            /// <summary>
            /// The border and font take the subclass prefix, so an edit box border keeps
            /// BORDERWIDTH under prefix EDIT.
            /// </summary>
            public HtmlBorder Border { get { HtmlBorder _value = new HtmlBorder(SettingAccessorPrefix, "BORDER", Settings); return _value; } }
            public HtmlFont Font { get { return new HtmlFont(SettingAccessorPrefix, "FONT", Settings); } }
        }

        /// <summary>
        /// Edit box input settings, kept under prefix EDIT.
        /// </summary>
        public class HtmlInputControlEdit : HtmlInputControl
        {
            public HtmlInputControlEdit(SortedListEx _pageProperties) : base(_pageProperties) { }
            protected override string SettingAccessorPrefix { get { return "EDIT"; } }
        }

        /// <summary>
        /// Text area input settings, kept under prefix TXTAREA.
        /// </summary>
        public class HtmlInputControlTextArea : HtmlInputControl
        {
            public HtmlInputControlTextArea(SortedListEx _pageProperties) : base(_pageProperties) { }
            protected override string SettingAccessorPrefix { get { return "TXTAREA"; } }
        }

        /// <summary>
        /// Drop-down input settings, kept under prefix DROPDOWN.
        /// </summary>
        public class HtmlInputControlDropDown : HtmlInputControl
        {
            public HtmlInputControlDropDown(SortedListEx _pageProperties) : base(_pageProperties) { }
            protected override string SettingAccessorPrefix { get { return "DROPDOWN"; } }
        }

    }
}
