/*
 * Plain data holders with public fields, shared by the agent pages: call, CSS, status, result,
 * CATI, cross-domain, advanced-mode, log-level and Pronto settings. Most classes have no logic.
 * BaseCatiProperty can copy URL parts from an HTTP request, and LogLevelSetting turns a numeric
 * level into flags. Fields with an initializer start with that value, and the rest take their
 * type's default: null, zero or false.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Torrira.Agent
{
    public class SelectOption
    {
        public string Value
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }
    }

    public class AgentCallInfo
    {
        /// <summary>
        /// Only stationno starts as an empty string; the other three strings are null until
        /// assigned.
        /// </summary>
        public string stationno = "";
        public string exttype;
        public string extphone;
        public string dialer;
        public AgentCallInfo()
        {
        }
    }

    public class CSSClassName
    {
        public string m_ClassName;
        public string m_CssBodyName;
        public CSSClassName()
        {
        }

    }

    public class Parameter
    {
        public int m_iStatus;
        public bool m_bBadClosing;
        public Parameter()
        {
        }
    }

    public class ProntoCodeResult
    {
        public string m_ProntoCallResult;
        public string m_ProntoCallResultText;
        public ProntoCodeResult()
        {
        }
    }

    public class BaseCatiProperty
    {
        public uint m_CatiId;
        public int m_IntwebNo;
        public string m_szIntwebGetUrl = "";
        public string m_CatiUrl = "";
        public string m_BrowserBaseUrl = "";
        public string m_TorriraAgentAuthority = "";
        public int m_CatiSessionMSTimeout;
        public bool m_bCrossDomain;
        public string m_Fragment = "";
        public string m_Host = "";
        public string m_Scheme = "";

        public BaseCatiProperty()
        {
        }

        public BaseCatiProperty(HttpRequest request)
        {
            m_BrowserBaseUrl = request.Url.AbsoluteUri;
            m_TorriraAgentAuthority = request.Url.Authority;
            m_Fragment = request.Url.Fragment;
            m_Host = request.Url.Host;
            m_Scheme = request.Url.Scheme;
        }
    }

    public class CrossDomainInfo
    {
        public bool m_bCrossDomain;
        /// <summary>
        /// All strings start as String.Empty, so none is null unless a caller sets it so.
        /// </summary>
        public string m_szTorriraAgentUrl = String.Empty;
        public string m_szIntwebUrl = String.Empty;
        public string m_szProjectName = String.Empty;
        public string m_szAgentId = String.Empty;
        public string m_szUserName = String.Empty;
        public string m_szModuleId = String.Empty;
        public string m_szProjectype = String.Empty;
        public string m_szMessage = String.Empty;
    }

    public class AdanceSetting
    {
        public bool m_bAdvanceModeEnable;
        public bool m_bTransferEnable;
        public bool m_bConferenceEnable;
        public bool m_bUserDialingEnable;
        /// <summary>
        /// Null until a caller assigns a list.
        /// </summary>
        public List<SelectOption> m_selectOptions;
    }

    public class TorriraAgentLogLevel
    {
        /// <summary>
        /// Levels run from 1 for error to 5 for trace, rising with verbosity.
        /// </summary>
        public const int error = 1;
        public const int warning = 2;
        public const int info = 3;
        public const int debug = 4;
        public const int trace = 5;
    }

    public class LogLevelSetting
    {
        public bool m_bError;
        public bool m_bWarning;
        public bool m_bInfo;
        public bool m_bDebug;
        public bool m_bTrace;

        /// <summary>
        /// set the boolean corresponding to its log level
        /// </summary>
        /// <param name="iLogLevel"></param>
        public void Set(int iLogLevel)
        {
            // Sets exactly one flag per call and never clears any. Set(1) then Set(3) leaves
            // m_bError and m_bInfo both true, and values outside 1 to 5 change nothing.
            switch (iLogLevel)
            {
                case TorriraAgentLogLevel.error:
                    m_bError = true;
                    break;
                case TorriraAgentLogLevel.warning:
                    m_bWarning = true;
                    break;
                case TorriraAgentLogLevel.info:
                    m_bInfo = true;
                    break;
                case TorriraAgentLogLevel.debug:
                    m_bDebug = true;
                    break;
                case TorriraAgentLogLevel.trace:
                    m_bTrace = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// These instance copies have the same values as the TorriraAgentLogLevel constants.
        /// </summary>
        public int error = TorriraAgentLogLevel.error;
        public int warning = TorriraAgentLogLevel.warning;
        public int info = TorriraAgentLogLevel.info;
        public int debug = TorriraAgentLogLevel.debug;
        public int trace = TorriraAgentLogLevel.trace;



    }

    public class ProntoSetting
    {
        /// <summary>
        /// Alert and the dial pad close button default to true, and both dialog timeouts default to
        /// 10. Every other flag is false and every other number zero until set.
        /// </summary>
        public bool m_bAlert = true;

        public string m_szBackgroundColor = "";
        public bool m_bConsoleDebugEnable;

        public bool m_bVisualCue;
        public bool m_bAllowAutoPreviewCall;

        public bool m_bManualDialPadCloseButton = true;
        public string m_szNoMoreSampleMsg = "";

        public int m_iAgentDialPadTimeout;

        public bool m_bCustomAlert;
        public int m_iAssigmentDialogTimeout = 10;

        public string m_szFrameLayoutDocument = "";
        public string m_szBlendUrl = "";
        public int m_iSessionTimeoutDialogTimeout = 10;

        public bool m_bLogEnable;
        public bool m_bAdvanceLogTrace;

        public uint m_iUserId;

        public bool m_bPreventBack;
        public bool m_bSessionTimeoutEnable;

    }
}
