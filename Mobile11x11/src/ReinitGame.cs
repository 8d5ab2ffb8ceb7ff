/*
 * Resets the running game and restarts it from the init scene. Awake destroys every root
 * GameObject except this one and a fixed list of names. It then calls Delete or Reset on a long
 * series of singletons and starts a coroutine. That coroutine waits for
 * Resources.UnloadUnusedAssets to finish before loading InitScene, so the unload runs after the
 * destroyed objects have released their assets.
 */
using UnityEngine;
using System.Collections;
using Mobile11x11;

public class ReinitGame : MonoBehaviour
{
    /// <summary>
    /// Root object names spared from destruction; matching is exact and case-sensitive.
    /// </summary>
    private string[] IgnoreObjects = new string[] { "UI Root", "PlayGames_QueueRunner", "prime[31]", "TapjoyUnity", "Facebook" };

	// Use this for initialization
	void Awake()
    {
        Debug.Log("------------------ Reinit game ----------------------------");
        Object[] gos = GameObject.FindObjectsOfType(typeof(GameObject));
        GameObject go = null;
        for (int i = 0; i < gos.Length ; ++i)
        {
            go = gos[i] as GameObject;
			// Only root objects are destroyed, since destroying a root also removes its children.
			// This object is kept so that the coroutine started below can still run.
			if (go.transform.parent == null && go != gameObject && !IsIgnoredObject(go.name))
            {
                GameObject.Destroy(gos[i]);
				Debug.Log("Destroy " + go.name);
            }
        }

        GameApp.Delete();
        MainGUI.Reset();
        CDNAccess.Delete();
        LobbyBalancer.Delete();
        AwardManager.Delete();
        Viewer.DataController.Delete();
        Viewer.GameEvents.GameEventObserver.Delete();
        Viewer.MasterPuppeteer.Delete();
        Viewer.TimeController.Delete();
		MatchRecordController.Delete();
		SubstitutesHistory.Delete();
        ChatController.Delete();
        Globals.Delete();
		LocalNotificationController.Delete();
        GameManager.Delete();
        ManagerNewLevelController.Delete();
        InternalSettings.Delete();
        Settings.Delete();
        HealPlayersManager.Delete();
        BundleManager.Delete();
        SelravexHelperWWW.Delete();
        InApp.Delete();
        // Set right after InApp.Delete from whether the social platform user is signed in at this
        // moment.
        InApp.NeedInitGC = Social.localUser.authenticated;
        ViewerReplay.ReplayGameEventObserver.Delete();
        Viewer.TimeController.Delete();
        DialogsQueue.Delete();
		
		ResolutionInfo.Reset();
        Debug.Log("------------------ Reinit done ----------------------------");
        StartCoroutine(GoToInit());
    }

    IEnumerator GoToInit()
    {
        Debug.Log("Unload resources start");
		AsyncOperation aop = Resources.UnloadUnusedAssets();
        // Yields one frame per pass until the asynchronous unload reports done, so InitScene loads
        // only after it.
        while(!aop.isDone)
        {
            Debug.Log("Unload resources ...");
            yield return null;
        }

        UnityEngine.SceneManagement.SceneManager.LoadScene("InitScene");
    }

    bool IsIgnoredObject(string name)
    {
        // Linear search over the few ignored names.
        foreach (string s in IgnoreObjects)
        {
            if (s == name)
            {
                return true;
            }
        }
        return false;
    }
}
