/*
 * Keeps its object across scene loads and reports app activation to the Facebook SDK at startup
 * and on each resume, initializing the SDK first when needed.
 */
using Facebook.Unity;
using UnityEngine;

public class FacebookHandler : MonoBehaviour
{
	private void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		if (!FB.IsInitialized)
		{
			FB.Init(() => {FB.ActivateApp();});
		}
		else
		{
			FB.ActivateApp();
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			if (!FB.IsInitialized)
			{
				FB.Init(() => {FB.ActivateApp();});
			}
			else
			{
				FB.ActivateApp();
			}
		}
	}
}
