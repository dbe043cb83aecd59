/*
 * Holds a workstation's settings stored on page 10002 of its directory item. Load reads every
 * field through the page's typed indexer, which supplies a default when a key is absent: 0, an
 * empty string, or 13 for TimeZone. Save calls DS_CreateItemPage for the page and then writes ten
 * fields inside a StartModification/StopModification pair. VoipEnabled, IpAddress and UserName are
 * filled by Load but are not written by Save, and the first two have no setter.
 */
using System;
using System.Runtime.InteropServices;

#nullable disable
namespace DirectoryServer;

[Serializable]
[ClassInterface(ClassInterfaceType.None)]
public class VxWorkStation(DirectoryServerClient _dirsrvclient, uint id) : DirectoryItem(_dirsrvclient, id), IVxWorkStation, IVxMachine, IDirectoryItem
{
    #region IVxWorkStation Members

    private int stationno;
    private int prontoId;
    private bool allowremote;
    private bool stationAutomatic;
    private int remoteproject;
    private string computername;
    private bool voipenabled;
    private string ipaddress;
    private string username;
    private string monitoringipaddress;
    private int monitoringportnumber;
    private string stationPhoneNumber;
    private int timezone;

    public override void Load(DirectoryServerClient _dirsrvclient, uint id)
    {
        base.Load(_dirsrvclient, id);
        var page = _dirsrvclient.GetItemPageProperties(id, 10002);
        stationno = page["StationNo", 0];
        prontoId = page["ProntoId", 0];
        // Flags are stored as numbers, and only 1 reads as true; Save writes "1" or "0" for the
        // two flags it stores.
        allowremote = page["AllowRemote", 0] == 1;
        stationAutomatic = page["StationAutomatic", 0] == 1;
        remoteproject = page["RemoteProject", 0];
        computername = page["ComputerName", ""];
        voipenabled = page["VoipEnabled", 0] == 1;
        ipaddress = page["IpAddress", ""];
        username = page["UserName", ""];
        monitoringportnumber = page["MonitoringPortNumber", 0];
        monitoringipaddress = page["MonitoringIpAddress", ""];
        stationPhoneNumber = page["StationPhoneNumber", ""];
        // An absent TimeZone key yields 13, not 0.
        timezone = page["TimeZone", 13];
    }
    public VxWorkStation() : this(null, 0)
    {
    }

    public int StationNo { get => stationno; set => stationno = value; }
    public int ProntoId { get => prontoId; set => prontoId = value; }
    public bool AllowRemote { get => allowremote; set => allowremote = value; }
    public bool StationAutomatic { get => stationAutomatic; set => stationAutomatic = value; }
    public int RemoteProject { get => remoteproject; set => remoteproject = value; }
    public string ComputerName { get { return computername; } set { computername = value; } }
    public bool VoipEnabled => voipenabled;
    public string IpAddress => ipaddress;
    public string UserName { get => username; set => username = value; }
    public string MonitoringIpAddress { get => monitoringipaddress; set => monitoringipaddress = value; }
    public string StationPhoneNumber { get => stationPhoneNumber; set => stationPhoneNumber = value; }
    public int MonitoringPortNumber { get => monitoringportnumber; set => monitoringportnumber = value; }
    public int TimeZone { get => timezone; set => timezone = value; }

    public bool Save()
    {
        try
        {
            uint i = ID;
            uint retcode = dirsrvclient.StartModification(i);
            // Only a zero return code lets Save write; otherwise it returns false without touching
            // the item.
            if (retcode == 0)
            {
                try
                {
                    // Runs inside the modification, before the field writes, and its return value
                    // is not checked.
                    DirSrvCDLL.DS_CreateItemPage(i, 10002, 2, dirsrvclient.SessionHandle);
                    //Page 2
                    retcode = dirsrvclient.SetStringItemPageField(i, 10002, "ComputerName", this.ComputerName);
                    // Each write's return code replaces retcode and none of them is inspected, so
                    // a failed field write does not change Save's result.
                    retcode = dirsrvclient.SetStringItemPageField(i, 10002, "MonitoringIpAddress", this.MonitoringIpAddress);
                    retcode = dirsrvclient.SetStringItemPageField(i, 10002, "StationPhoneNumber", this.StationPhoneNumber);
                    retcode = dirsrvclient.SetStringItemPageField(i, 10002, "MonitoringPortNumber", MonitoringPortNumber.ToString());
                    retcode = dirsrvclient.SetStringItemPageField(i, 10002, "RemoteProject", RemoteProject.ToString());
                    retcode = dirsrvclient.SetStringItemPageField(i, 10002, "StationNo", StationNo.ToString());
                    retcode = dirsrvclient.SetStringItemPageField(i, 10002, "ProntoId", ProntoId.ToString());
                    retcode = dirsrvclient.SetStringItemPageField(i, 10002, "AllowRemote", AllowRemote ? "1" : "0");
                    retcode = dirsrvclient.SetStringItemPageField(i, 10002, "StationAutomatic", StationAutomatic ? "1" : "0");
                    retcode = dirsrvclient.SetStringItemPageField(i, 10002, "TimeZone", TimeZone.ToString());
                }
                finally
                {
                    // Runs even if a write throws, closing the modification. The exception then
                    // reaches the outer catch and Save returns false.
                    dirsrvclient.StopModification(i);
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
