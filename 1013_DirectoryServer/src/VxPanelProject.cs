/*
 * Holds the panel settings of a project item and moves them between this object and page 1002 of
 * the directory item. Several sub-panels can share one item: each per-panel key is prefixed by
 * BuildProperyNameForSubPanel, and the shared "DefaultSubPanelId" key records which sub-panel is
 * the default. Load fills the fields from the page, falling back to zero, false or
 * DateTime.MinValue when a value is missing or cannot be parsed. The properties change the fields
 * in memory only, and Save writes them back inside a StartModification/StopModification pair.
 */
using System;
using System.Runtime.InteropServices;

using DirSrvCDLL = DirectoryServer.DirSrvCDLL;
using Torrira.Common.Collections;
using Torrira.Common.DateAndTime;

#nullable disable
namespace DirectoryServer;
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
public class VxPanelProject : VxProject
{
    #region IVxPanelProject Members
    /// <summary>
    /// Selects which sub-panel's keys are read and written; zero means the unnumbered keys unless
    /// Load replaces it with the stored default.
    /// </summary>
    protected uint panelId;
    protected uint defaultPanelId;
    protected double rewardValue;
    protected bool isPanelEnabled;
    protected bool isInvitationRequired;
    protected bool isRecruitmentSurvey;
    protected DateTime startingDate;
    protected DateTime endingDate;
    protected int requiredPanelistCount;
    #endregion

    #region DirectoryItem Members

    /// <summary>
    /// With panelId 5, "RewardValue" becomes "Panel.5.RewardValue"; with panelId 0 it becomes
    /// "Panel.RewardValue".
    /// </summary>
    private string BuildProperyNameForSubPanel(string _propertyName)
    {
        if (panelId is > 0)
        {
            return "Panel." + panelId + "." + _propertyName;
        }
        else
        {
            return "Panel." + _propertyName;
        }
    }

    public override void Load(DirectoryServerClient _dirsrvclient, uint id)
    {
        base.Load(_dirsrvclient, id);

        ISortedListEx page = GetPageProperties(1002);

        //               MAIN PROPERTIES

        defaultPanelId = (uint)page.GetIntValue("DefaultSubPanelId", 0);

        // Runs before any prefixed key is built, so a project created without a sub-panel id reads
        // the default sub-panel's keys. If no default is stored either, panelId stays 0 and the
        // unnumbered keys are used.
        if (panelId <= 0)
        {
            panelId = defaultPanelId;
        }

        //Panel enabled
        isPanelEnabled = page.GetStringValue(BuildProperyNameForSubPanel("IsPanelEnabled"), "0") != "0";

        //Invitation required
        isInvitationRequired = page.GetStringValue(BuildProperyNameForSubPanel("IsInvitationRequired"), "0") != "0";

        // Like the two flags above, any stored text other than "0" reads as true; Save only ever
        // writes "1" or "0".
        isRecruitmentSurvey = page.GetStringValue(BuildProperyNameForSubPanel("IsRecruitmentSurvey"), "0") != "0";

        //Reward value
        try
        {
            rewardValue = Convert.ToDouble(page.GetStringValue(this.BuildProperyNameForSubPanel("RewardValue"), "0"));
        }
        catch
        {
            rewardValue = 0;
        }

        //Required panelist count
        try
        {
            requiredPanelistCount = Convert.ToInt32(page.GetStringValue(this.BuildProperyNameForSubPanel("RequiredPanelistCount"), "0"));
        }
        catch
        {
            requiredPanelistCount = 0;
        }

        //StartingDate
        try
        {
            // Dates are stored as the number Tools.ElapsedTime gives in Save and are turned back
            // with Tools.GetDateTime. A missing key yields "0", which is converted like any other
            // number, while a parse or conversion failure gives DateTime.MinValue.
            double jdt = Convert.ToDouble(page.GetStringValue(this.BuildProperyNameForSubPanel("StartingDate"), "0"));
            startingDate = Tools.GetDateTime(jdt);
        }
        catch
        {
            startingDate = DateTime.MinValue;
        }

        //EndingDate
        try
        {
            double jdt = Convert.ToDouble(page.GetStringValue(this.BuildProperyNameForSubPanel("EndingDate"), "0"));
            endingDate = Tools.GetDateTime(jdt);
        }
        catch
        {
            endingDate = DateTime.MinValue;
        }
    }

    public VxPanelProject() : this(null, 0)
    {

    }

    #endregion

    public VxPanelProject(DirectoryServerClient _dirsrvclient, uint id) : base(_dirsrvclient, id)
    {

    }

    /// <summary>
    /// Sets panelId before calling Load so that Load reads the requested sub-panel's keys; with a
    /// null client the fields keep their defaults.
    /// </summary>
    public VxPanelProject(DirectoryServerClient _dirsrvclient, uint id, uint _panelId)
    {
        panelId = _panelId;

        if (_dirsrvclient != null)
        {
            Load(_dirsrvclient, id);
        }
    }
    #region IVxPanelProject Members
    /// <summary>
    /// GetRewardValue()
    ///     Gets the option reward value associated with this project from the database.
    /// </summary>
    public double RewardValue
    {
        get
        {
            return rewardValue;
        }
        set
        {
            rewardValue = value;
        }
    }
    /// <summary>
    /// GetIsPanelEnabled()
    ///     Gets the information about the panel availability from the database.
    /// </summary>
    public bool IsPanelEnabled
    {
        get
        {
            return isPanelEnabled;
        }
        set
        {
            isPanelEnabled = value;
        }
    }
    /// <summary>
    /// GetIsRecruitmentSurvey()
    ///     Gets the information of whether the survey is used for recruitement or not.
    /// </summary>
    public bool IsRecruitmentSurvey
    {
        get
        {
            return isRecruitmentSurvey;
        }
        set
        {
            isRecruitmentSurvey = value;
        }
    }
    /// <summary>
    /// GetIsInvitationRequired()
    ///     Gets the information of panel invitation requirement from the database.
    /// </summary>
    public bool IsInvitationRequired
    {
        get
        {
            return isInvitationRequired;
        }
        set
        {
            isInvitationRequired = value;
        }
    }
    /// <summary>
    /// GetStartingDate()
    ///     Gets the panel starting date from the database.
    /// </summary>
    public DateTime StartingDate
    {
        get
        {
            return startingDate;
        }
        set
        {
            startingDate = value;
        }
    }
    /// <summary>
    /// GetEndingDate()
    ///     Gets the panel ending date from the database.
    /// </summary>
    public DateTime EndingDate
    {
        get
        {
            return endingDate;
        }
        set
        {
            endingDate = value;
        }
    }
    /// <summary>
    /// GetRequiredPanelistCount()
    ///     Gets the required panelist count from the database.
    /// </summary>
    public int RequiredPanelistCount
    {
        get
        {
            return requiredPanelistCount;
        }
        set
        {
            requiredPanelistCount = value;
        }
    }

    /// <summary>
    /// SubPanelId
    /// </summary>
    public uint SubPanelId
    {
        get
        {
            return panelId;
        }
        set
        {
            panelId = value;
        }
    }

    /// <summary>
    /// True when this sub-panel is enabled, or when no default is stored, a sub-panel id is set and
    /// the panel is disabled. Example: defaultPanelId 0, panelId 3, disabled gives true;
    /// defaultPanelId 2, panelId 3, disabled gives false.
    /// </summary>
    public bool CanBeDirSrvDefault => (defaultPanelId <= 0 && panelId > 0 && isPanelEnabled == false) || isPanelEnabled == true;

    /// <summary>
    /// Save
    ///     Stores all IVxPanelProject properties in the Directory Server Item.
    /// </summary>
    /// <returns>true if write is successful, false otherwise.</returns>
    public bool Save()
    {
        try
        {
            uint i = ID;
            // Only a zero return code lets the writes run; any other code makes Save return false
            // without writing anything.
            uint retcode = dirsrvclient.StartModification(i);
            if (retcode == 0)
            {
                try
                {
                    dirsrvclient.SetStringItemPageField(i, 1002, BuildProperyNameForSubPanel("RewardValue"), Convert.ToString(rewardValue));

                    if (isPanelEnabled == true)
                    {
                        dirsrvclient.SetStringItemPageField(i, 1002, BuildProperyNameForSubPanel("IsPanelEnabled"), "1");
                        // Enabling a sub-panel also makes it the item's default, replacing any
                        // default another sub-panel held.
                        dirsrvclient.SetStringItemPageField(i, 1002, "DefaultSubPanelId", panelId.ToString());
                    }
                    else
                    {
                        //clear the default if this is the default
                        if (panelId.ToString() ==
                            dirsrvclient.GetStringItemPageField(i, 1002, "DefaultSubPanelId", "0"))
                        {
                            // The stored default is compared as text with this panelId and cleared
                            // only when they match; a default belonging to another sub-panel is
                            // kept.
                            dirsrvclient.SetStringItemPageField(i, 1002, "DefaultSubPanelId", "0");
                        }
                        dirsrvclient.SetStringItemPageField(i, 1002, BuildProperyNameForSubPanel("IsPanelEnabled"), "0");
                    }

                    if (isInvitationRequired == true)
                    {
                        dirsrvclient.SetStringItemPageField(i, 1002, BuildProperyNameForSubPanel("IsInvitationRequired"), "1");
                    }
                    else
                    {
                        dirsrvclient.SetStringItemPageField(i, 1002, BuildProperyNameForSubPanel("IsInvitationRequired"), "0");
                    }

                    if (isRecruitmentSurvey == true)
                    {

                        dirsrvclient.SetStringItemPageField(i, 1002, BuildProperyNameForSubPanel("IsRecruitmentSurvey"), "1");
                    }
                    else
                    {

                        dirsrvclient.SetStringItemPageField(i, 1002, BuildProperyNameForSubPanel("IsRecruitmentSurvey"), "0");
                    }

                    dirsrvclient.SetStringItemPageField(i, 1002, BuildProperyNameForSubPanel("RequiredPanelistCount"),
                                        Convert.ToString(requiredPanelistCount));

                    // Stores the date in the numeric form Tools.ElapsedTime gives, which Load
                    // turns back with Tools.GetDateTime.
                    dirsrvclient.SetStringItemPageField(i, 1002, BuildProperyNameForSubPanel("StartingDate"),
                                        Tools.ElapsedTime(startingDate).ToString());

                    dirsrvclient.SetStringItemPageField(i, 1002, BuildProperyNameForSubPanel("EndingDate"),
                                        Tools.ElapsedTime(endingDate).ToString());
                }
                finally
                {
                    // Runs even when a write throws, so the modification opened above is closed.
                    // The exception then reaches the outer catch and Save returns false.
                    retcode = dirsrvclient.StopModification(i);
                }

                // Results of the individual field writes are not inspected, so true means only
                // that no exception occurred after the modification started.
                return true;
            }
            return false;
        }
        catch
        {
            return false;
        }
    }
    #endregion
}
