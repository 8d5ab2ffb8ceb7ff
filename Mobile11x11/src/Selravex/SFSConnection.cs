// The maker's SmartFox connection base: holds the client, the server address, zone and room, the
// user's data, connects and logs in, and answers the connection and login events; its ping gives
// the global timer the server's clock.
using System;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using Selravex.Utils;

public class SFSConnectionData
{
    public long MatchID;
}

public class SFSAuthData
{
    private const string DeviceIdKey = "SFSDeviceID";

    /// <summary>
    /// Login goes by this device id (no platform sign-in).
    /// </summary>
    public bool UseAuthLogin = true;

    public string DeviceID
    {
        get { return PlayerPrefs.GetString(DeviceIdKey, SystemInfo.deviceUniqueIdentifier); }
        set { PlayerPrefs.SetString(DeviceIdKey, value); }
    }

    /// <summary>
    /// Takes the account's login as the id to log in with from now on.
    /// </summary>
    public void InitFromProfile(selrizo.Account account)
    {
        DeviceID = account.login;
    }
}

public class SFSUserData
{
    public long UserID = -1;
    public bool ProfileExists;
    public SFSAuthData Auth = new SFSAuthData();
}

public class SFSConnection : MonoBehaviour
{
    public const string PingCommand = "ping";

    protected static SFSConnection _instance;

    protected SmartFox _sfs;
    protected SFSConnectionData _data = new SFSConnectionData();
    protected string _serverIP;
    protected int _tcpServerPort;
    protected int _udpServerPort;
    protected string _userName = string.Empty;
    protected string _zoneName = string.Empty;
    protected string _roomName = string.Empty;
    protected long _privateUserID;

    private readonly SFSProtocol _baseProtocol = new SFSProtocol();
    private readonly List<SFSObject> _history = new List<SFSObject>();
    private bool _loggedIn;

    public SFSUserData UserData = new SFSUserData();

    public static SFSConnection Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SFSConnection>();
            }
            return _instance;
        }
    }

    public bool IsConnected
    {
        get { return _sfs != null && _sfs.IsConnected; }
    }

    public bool IsLoggedIn
    {
        get { return IsConnected && _loggedIn; }
    }

    public long PrivateUserID
    {
        get { return _privateUserID; }
    }

    protected virtual void Awake()
    {
        _instance = this;
        Init();
    }

    protected virtual void Init()
    {
    }

    public void ConnectionSetup(string host, int port)
    {
        _serverIP = host;
        _tcpServerPort = port;
    }

    public void Connect()
    {
        Disconnect();
        _loggedIn = false;
        _sfs = new SmartFox();
        _sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
        _sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
        _sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
        _sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
        _sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        _sfs.Connect(_serverIP, _tcpServerPort);
    }

    public void Disconnect()
    {
        _loggedIn = false;
        if (_sfs != null && _sfs.IsConnected)
        {
            _sfs.Disconnect();
        }
    }

    public virtual void RequestLogin()
    {
        _sfs.Send(new LoginRequest(_userName, string.Empty, _zoneName));
    }

    protected virtual void OnConnection(BaseEvent e)
    {
        if ((bool)e.Params["success"])
        {
            RequestLogin();
        }
    }

    protected virtual void OnConnectionLost(BaseEvent e)
    {
        _loggedIn = false;
    }

    protected virtual void OnLogin(BaseEvent e)
    {
        _loggedIn = true;
        SendPing();
    }

    protected virtual void OnLoginError(BaseEvent e)
    {
        _loggedIn = false;
    }

    /// <summary>
    /// Sends the client's clock (unix milliseconds); the server answers "ping" with a PingResponse.
    /// </summary>
    public void SendPing()
    {
        if (IsConnected)
        {
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            _sfs.Send(new ExtensionRequest(PingCommand, _baseProtocol.GetTimestamp(now)));
        }
    }

    /// <summary>
    /// A reply or push of the zone's extension; the base reads the ping's server clock.
    /// </summary>
    protected virtual void OnExtensionResponse(BaseEvent e)
    {
        if ((string)e.Params["cmd"] != PingCommand)
        {
            return;
        }
        var obj = (SFSObject)e.Params["params"];
        if (_baseProtocol.DecodeResponse(obj).Code == common.RequestErrorCode.Ok)
        {
            GlobalTimer.SetServerTime(_baseProtocol.UnpackData<common.PingResponse>(obj).serverTimestamp.value);
        }
    }

    protected void AddObjectToHistory(SFSObject obj)
    {
        _history.Add(obj);
    }
}
