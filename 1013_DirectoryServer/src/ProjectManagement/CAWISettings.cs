/*
 * Exposes CAWI settings as typed properties over a page property list held by
 * ProjectDeploymentSettings, plus two nested views: HtmlBrowser for window options and
 * InterviewerCookie for cookie options. The nested views read and write keys in the list passed to
 * their constructor, and BrowserSettings and CookieSettings build them over this object's Settings
 * rather than over a separate property list. Every getter returns a fixed default when its key is
 * missing, so an empty list yields a full set of defaults.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class CAWISettings : ProjectDeploymentSettings
    {
        #region "Constructors"

        public CAWISettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public CAWISettings()
            : base()
        {
        }

        #endregion

        #region "Properties"

        public bool LaunchInAnotherWindow
        {
            // Reads false when LAUNCHINOTHERWINDOW is absent.
            get { return GetSettingValueBool("LAUNCHINOTHERWINDOW", false); }
            set { SetSettingValueBool("LAUNCHINOTHERWINDOW", value); }
        }

        #endregion

        #region "HtmlBrowser Settings"

        /// <summary>
        /// Typed view of browser window options; every key here begins with WND, and none of the
        /// other CAWI keys in this file do, so these entries can sit in one list beside them.
        /// </summary>
        public class HtmlBrowser : ProjectDeploymentSettings
        {
            #region "Constructors"

            public HtmlBrowser(SortedListEx _pageProperties)
                : base(_pageProperties)
            {
            }

            #endregion

            #region "Properties"

            /// <summary>
            /// The bar and resize flags default to true and full screen defaults to false, so an
            /// empty list describes a normal window with every bar shown.
            /// </summary>
            public bool ShowToolBar
            {
                get { return GetSettingValueBool("WNDTOOLBAR", true); }
                set { SetSettingValueBool("WNDTOOLBAR", value); }
            }

            public bool ShowDirectoryBar
            {
                get { return GetSettingValueBool("WNDDIRECTORIES", true); }
                set { SetSettingValueBool("WNDDIRECTORIES", value); }
            }

            public bool ShowMenuBar
            {
                get { return GetSettingValueBool("WNDMENUBAR", true); }
                set { SetSettingValueBool("WNDMENUBAR", value); }
            }

            public bool ShowStatusBar
            {
                get { return GetSettingValueBool("WNDSTATUS", true); }
                set { SetSettingValueBool("WNDSTATUS", value); }
            }

            public bool Resizeable
            {
                get { return GetSettingValueBool("WNDRESIZABLE", true); }
                set { SetSettingValueBool("WNDRESIZABLE", value); }
            }

            public bool ShowFullScreen
            {
                get { return GetSettingValueBool("WNDFULLSCREEN", false); }
                set { SetSettingValueBool("WNDFULLSCREEN", value); }
            }

            /// <summary>
            /// With an empty list, Width, Height, Left and Top together give a 640 by 400 window at
            /// position 0, 0.
            /// </summary>
            public int Width
            {
                get { return GetSettingValueInt("WNDWIDTH", 640); }
                set { SetSettingValueInt("WNDWIDTH", value); }
            }

            public int Height
            {
                get { return GetSettingValueInt("WNDHEIGHT", 400); }
                set { SetSettingValueInt("WNDHEIGHT", value); }
            }

            public int Left
            {
                get { return GetSettingValueInt("WNDLEFT", 0); }
                set { SetSettingValueInt("WNDLEFT", value); }
            }

            public int Top
            {
                get { return GetSettingValueInt("WNDTOP", 0); }
                set { SetSettingValueInt("WNDTOP", value); }
            }

            #endregion
        }

        /// <summary>
        /// Builds a new HtmlBrowser over Settings on each read, so a caller that keeps one
        /// reference works with that instance while later reads return other instances.
        /// </summary>
        public HtmlBrowser BrowserSettings
        {
            get { return new HtmlBrowser(this.Settings); }
        }

        #endregion

        #region "InterviewerCookie Settings"

        public class InterviewerCookie : ProjectDeploymentSettings
        {
            #region " Types "
            /// <summary>
            /// Stored as its integer value under COOKIESESSION: Always is 0, NotCompleted is 1 and
            /// Never is 2.
            /// </summary>
            public enum CookieSessionAccess
            {
                Always,
                NotCompleted,
                Never,
            }
            #endregion

            #region "Constructors"

            public InterviewerCookie(SortedListEx _pageProperties)
                : base(_pageProperties)
            {
            }

            #endregion

            #region "Properties"

            /// <summary>
            /// Importation and checkup are both off by default, and their cookie names and the
            /// import domain default to empty strings.
            /// </summary>
            public bool CookieImportationEnabled
            {
                get { return GetSettingValueBool("COOKIEIMPORT", false); }
                set { SetSettingValueBool("COOKIEIMPORT", value); }
            }

            public bool CookieCheckupEnabled
            {
                get { return GetSettingValueBool("COOKIECHECKUP", false); }
                set { SetSettingValueBool("COOKIECHECKUP", value); }
            }

            /// <summary>
            /// Reads 7 when COOKIEEXPIRATION is absent; the getter applies no range check.
            /// </summary>
            public double CookieExpiration
            {
                get { return GetSettingValueDouble("COOKIEEXPIRATION", 7); }
                set { SetSettingValueDouble("COOKIEEXPIRATION", value); }
            }

            /// <summary>
            /// The stored int is cast straight to the enum, so a missing key gives Always, and a
            /// stored value outside 0 to 2 comes back as an unnamed enum value.
            /// </summary>
            public CookieSessionAccess CookieSessionAccessControl
            {
                get { return (CookieSessionAccess)GetSettingValueInt("COOKIESESSION", 0); }
                set { SetSettingValueInt("COOKIESESSION", (int)value); }
            }

            public string CheckupCookieName
            {
                get { return GetSettingValueString("CHECKUPCOOKIENAME", ""); }
                set { SetSettingValueString("CHECKUPCOOKIENAME", value); }
            }

            public string ImportationCookieName
            {
                get { return GetSettingValueString("IMPORTCOOKIENAME", ""); }
                set { SetSettingValueString("IMPORTCOOKIENAME", value); }
            }

            public string ImportationCookieDomain
            {
                get { return GetSettingValueString("IMPORTCOOKIEDOMAIN", ""); }
                set { SetSettingValueString("IMPORTCOOKIEDOMAIN", value); }
            }

            #endregion
        }

        /// <summary>
        /// Like BrowserSettings, builds a fresh InterviewerCookie view over Settings on every read.
        /// </summary>
        public InterviewerCookie CookieSettings
        {
            get { return new InterviewerCookie(this.Settings); }
        }

        #endregion
    }
}
