/*
 * Keeps the simulation settings of a directory item, read from and written to page 10008 of that
 * item. Load fills the fields only when the item has kind 10008, so other items keep the field
 * defaults. The properties change values in memory only, and Save writes all seven back inside a
 * StartModification/StopModification pair. Booleans are stored as "1" or "0", and the delay is
 * stored as text formatted with a fixed NumberFormatInfo.
 */
using System;
using System.Runtime.InteropServices;
using Torrira.Common.Collections;

#nullable disable
namespace DirectoryServer;

[Serializable]
[ClassInterface(ClassInterfaceType.None)]
public class VxSimuationSettings : DirectoryItem, IVxSimuationSettings, IDirectoryItem
{
    #region IVxSimuationSettings Members

    private int nbRecords; /* Nb of records to simulate */
    private double questionDelay; /* Delay between questions */
    private bool backwardSkips; /* Enable backward skips */
    private bool newRecords;
    private int seed;
    private int agentId;
    private string distribution;

    public override void Load(DirectoryServerClient _dirsrvclient, uint id)
    {
        base.Load(_dirsrvclient, id);
        if (HasKind(10008)) // Check to see if the item has the correct ItemKind
        {
            ISortedListEx page = _dirsrvclient.GetItemPageProperties(id, 10008);
            nbRecords = page.GetIntValue("NumberOfRecordsToSimulate", 0);
            // A NumberFormatInfo created this way does not depend on the culture, so the delay is
            // parsed with "." as the decimal separator whatever the thread culture is. Save
            // formats with the same settings, so the stored text reads back the same way.
            var nfo = new System.Globalization.NumberFormatInfo
            {
                NumberGroupSeparator = "."
            };
            questionDelay =
                Convert.ToDouble(page.GetStringValue("DelayBetweenQuestions", "0"), nfo);
            // Only a stored 1 reads as true; any other number, such as 2, reads as false.
            backwardSkips = page.GetIntValue("EnableBackwardSkips", 0) == 1;
            newRecords = page.GetIntValue("CreateNewRecords", 0) == 1;
            seed = page.GetIntValue("SimulationSeed", 0);
            agentId = page.GetIntValue("SimulationAgentId", 0);
            // A missing distribution becomes an empty string rather than null.
            distribution = page.GetStringValue("AnswerDistribution", "");
        }
    }

    public VxSimuationSettings() : this(null, 0)
    {

    }

    #endregion

    public VxSimuationSettings(DirectoryServerClient _dirsrvclient, uint id)
        : base(_dirsrvclient, id)
    {

    }
    #region IVxSimuationSettings Members

    public int NumberOfRecordsToSimulate { get => nbRecords; set => nbRecords = value; }
    public double DelayBetweenQuestions { get => questionDelay; set => questionDelay = value; }
    public bool EnableBackwardSkips { get => backwardSkips; set => backwardSkips = value; }
    public bool CreateNewRecords { get => newRecords; set => newRecords = value; }
    public int SimulationSeed { get => seed; set => seed = value; }
    public int AgentId { get => agentId; set => agentId = value; }
    public string AnswerDistribution { get => distribution; set => distribution = value; }

    public bool Save()
    {
        var _dirsrvclient = GetDirectoryServerClient();
        String username = _dirsrvclient.UserName;

        try
        {

            uint retcode = dirsrvclient.StartModification(ID);
            if (retcode >= 0)
            {
                try
                {
                    // Each write's return code replaces retcode and none of them is inspected, so
                    // Save's result depends only on whether an exception occurs.
                    retcode = dirsrvclient.SetStringItemPageField(ID, 10008, "NumberOfRecordsToSimulate",
                                      NumberOfRecordsToSimulate.ToString());
                    var nfo = new System.Globalization.NumberFormatInfo
                    {
                        NumberGroupSeparator = "."
                    };

                    retcode = dirsrvclient.SetStringItemPageField(ID, 10008, "DelayBetweenQuestions",
                                      DelayBetweenQuestions.ToString(nfo));

                    retcode = dirsrvclient.SetStringItemPageField(ID, 10008, "EnableBackwardSkips",
                                      EnableBackwardSkips ? "1" : "0");

                    retcode = dirsrvclient.SetStringItemPageField(ID, 10008, "CreateNewRecords",
                                      CreateNewRecords ? "1" : "0");

                    retcode = dirsrvclient.SetStringItemPageField(ID, 10008, "SimulationSeed",
                                      SimulationSeed.ToString());

                    retcode = dirsrvclient.SetStringItemPageField(ID, 10008, "SimulationAgentId",
                                      AgentId.ToString());

                    retcode = dirsrvclient.SetStringItemPageField(ID, 10008, "AnswerDistribution",
                                      AnswerDistribution);

                }
                finally
                {
                    // Runs even when a write throws, closing the modification. The exception then
                    // reaches the outer catch and Save returns false.
                    dirsrvclient.StopModification(ID);
                }
                return true;
            }
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    #endregion
}
