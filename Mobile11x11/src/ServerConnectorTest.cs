/*
 * Drives a SmartFoxServer client through connecting, logging in, joining a room and sending test
 * requests, and logs each step. Start registers the handlers. It then either loads an XML config,
 * whose host and port are used to connect, or connects directly to the inspector address. A
 * successful connection sends a login with an empty password. A login joins the named room, and
 * joining sends a public message and a SumNumbers extension request. With ThreadSafeMode on,
 * events are queued and dispatched only when Update calls ProcessEvents, so the handlers run on
 * the main thread.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Requests;
using Selravex.Yaml;
using System.Collections.Generic;

public class ServerConnectorTest : MonoBehaviour 
{

    public bool _useConfigFile = false;
    public string _serverIP = "127.0.0.1";
    public int _serverPort = 9933;
    public string _userName = string.Empty;
    public string _zoneName = "ZoneForTest";
    public string _roomName = "ChatRoom";
    public string _configFile = "src/test/Server/sfs_config.xml";

    // Use this for initialization
    void Start ()
    {
        _sfs = new SmartFox();
        _sfs.ThreadSafeMode = true;
        _sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
        _sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
        _sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
        _sfs.AddEventListener(SFSEvent.CONFIG_LOAD_SUCCESS, OnConfigLoad);
        _sfs.AddEventListener(SFSEvent.CONFIG_LOAD_FAILURE, OnConfigFail);

        _sfs.AddEventListener(SFSEvent.ROOM_JOIN, OnJoinRoom);
        _sfs.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnJointRoomFailed);
        
        _sfs.AddEventListener(SFSEvent.PUBLIC_MESSAGE, OnPublicMessage);

        _sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);

        if(_useConfigFile)
            _sfs.LoadConfig(Application.dataPath + "/" + _configFile);
        else
            _sfs.Connect(_serverIP, _serverPort);
    }

    void OnConfigLoad(BaseEvent e)
    {
        Debug.Log("Config file loaded");
        _sfs.Connect(_sfs.Config.Host, _sfs.Config.Port);
    }

    void OnConfigFail(BaseEvent e)
    {
        Debug.Log("Failed to load config file");
    }
    
    void OnJoinRoom(BaseEvent e)
    {
        Debug.Log("Joined to room: " + e.Params["room"]);
        
        _sfs.Send(new PublicMessageRequest("TestMessageRequest"));

        ISFSObject data = new SFSObject();

        data.PutInt("NumA", 3);
        data.PutInt("NumB", 6);

        tutorial.Person tp = new tutorial.Person();
        // An empty tutorial.Person is attached under the key protobuf, next to the two integers.
        data.PutClass("protobuf", tp);

        // The reply comes back through OnExtensionResponse with the command name SumNumbers.
        _sfs.Send(new ExtensionRequest("SumNumbers", data));
    }

    void OnExtensionResponse(BaseEvent e)
    {
        string cmd = (string)e.Params["cmd"];
        ISFSObject params_ = (SFSObject)e.Params["params"];
                
        Debug.Log(string.Format("OnExtensionResponse: {0}", cmd));
        // Commands other than SumNumbers are only logged by name.
        switch (cmd)
        {
            case "SumNumbers":
                // NumC is read from the reply's parameters.
                Debug.Log(string.Format("SumNumbers: {0}", params_.GetInt("NumC")));
            break;
        }
    }

    void OnPublicMessage(BaseEvent e)
    {
        Sfs2X.Entities.Room room = ((Sfs2X.Entities.Room)e.Params["room"]);
        Sfs2X.Entities.User sender = ((Sfs2X.Entities.User)e.Params["sender"]);

        Debug.Log(string.Format("[{0}]<{1}>:{2}", room.Name, sender.Name, e.Params["message"]));
    }

    void OnJointRoomFailed(BaseEvent e)
    {
        Debug.Log(string.Format("Join to room failed: Code: {0} --- Message: {1}", e.Params["errorCode"], e.Params["errorMessage"]));
    }

    void OnLogin(BaseEvent e)
    {
        Debug.Log("Login Successfull");
        _sfs.Send(new JoinRoomRequest(_roomName));
    }

    void OnLoginError(BaseEvent e)
    {
        Debug.Log(string.Format("Login failed: Code: {0} --- Message: {1}", e.Params["errorCode"], e.Params["errorMessage"]));
    }


    void OnConnection(BaseEvent e)
    {
        Debug.Log(e);

        if ((bool)e.Params["success"])
        {
            Debug.Log("Connected");

            if (_useConfigFile)
                _zoneName = _sfs.Config.Zone;

            _sfs.Send(new LoginRequest(_userName, string.Empty, _zoneName));
        }
        else
        {
            Debug.Log("Connection failed");
        }
    }
    
    /// <summary>
    /// Created in Start. Update and OnApplicationQuit use it without a null check.
    /// </summary>
    protected SmartFox _sfs;

    
    // Update is called once per frame
    void Update () 
    {
        // Without this call, queued events are never dispatched and none of the handlers above
        // run.
        _sfs.ProcessEvents();
    }
    
    static Dictionary<string, int> sn = null;

    void OnApplicationQuit()
    {
        Debug.Log("Disconnect");

        // Closes the server connection when the application exits.
        _sfs.Disconnect();
    }

}
