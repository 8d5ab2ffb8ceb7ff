/*
 * Lazily creates the single ServerProvider through the base class Init, sets its server URL on
 * first access, and overrides the Init hook with an empty body.
 */
using UnityEngine;


public class ServerProvider : ServerProviderBase
{    
    private static ServerProvider _instance;
    public static ServerProvider Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = Init<ServerProvider>();
                _instance.serverURL = "https://assets.game-server.example";
                _instance.serverURL = "https://assets.game-server.example";
            }

            return _instance;
        }
    }


    protected override void Init()
    {
    }
}
