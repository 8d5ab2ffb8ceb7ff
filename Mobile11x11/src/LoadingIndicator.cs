/*
 * Drives the loading screen: a random localized hint, a progress bar and a status label. Awake
 * counts the hint keys, subscribes to the profile-chosen and state-changed events and starts
 * FillProgress. That coroutine shows the asset bundle download fraction while a download is
 * running; otherwise it advances the bar by 0.01 per tick. It ends only when the bar has reached 1
 * and ProfileChosen has set profileRecived. State changes can jump the bar to full and show or
 * hide the Preloader, and OnDestroy removes both listeners.
 */
using UnityEngine;
using System.Collections;
using Selravex.UI;
using Mobile11x11;

public class LoadingIndicator : MonoBehaviour
{
	private const float HINT_DELAY_TIME = 3f;

	[SerializeField]
	private SelravexUILabel loadingLbl;		
	
	[SerializeField]
	private SelravexUILabel messageLbl;		
	
	[SerializeField]
	private UIProgressBar progress;
	
	[SerializeField]
	private SelravexUILabel idLbl;
	
	private int hintCount;
	private bool fillBundle;
	private bool profileRecived;
	private float fillProgress;

	private void Awake()
	{
		int count = 1;
		// Counts consecutive keys starting at 1; if keys 1 to 5 exist the loop stops at count 6,
		// so hintCount becomes 5, and a gap in the numbering ends the count early.
		while(Localization.Contains("preloader_text_" + count.ToString(), false))
		{
			++count;
		}
			
		hintCount = count - 1;
		
		UpdateHintLabel();
		
		// Starts the bar at 0.1, so the later 0.01 steps need 90 ticks to reach 1.
		progress.value = 0.1f;
				
		loadingLbl.gameObject.SetActive(false);
		
		EventManager.Instance.addEventListener(InGameEvent.SFS_PROFILE_CHOSEN, ProfileChosen);
		EventManager.Instance.addEventListener(InGameEvent.STATE_CHANGED, StateChanged);
		
		StartCoroutine(FillProgress());
	}
	
	private void StateChanged(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		// The event content is cast straight to eGameState; states without a case only reach the
		// log line.
		eGameState state = (eGameState)callEventArgs.Content;
		
		switch(state)
		{
			case eGameState.E_CDN_ACCESS:
				loadingLbl.gameObject.SetActive(true);
				loadingLbl.Alias = state.ToString();
				break;
			
			case eGameState.E_CHOOSE_LOBBY:
				loadingLbl.gameObject.SetActive(true);
				loadingLbl.Alias = state.ToString();
				Preloader.Instance.Show();
				Preloader.Instance.HideBG();
				break;
			
			case eGameState.E_INIT:
				// Entering E_INIT fills the bar, which meets one of the two conditions
				// FillProgress needs before it ends.
				progress.value = 1f;
				loadingLbl.gameObject.SetActive(true);
				loadingLbl.Alias = state.ToString();
				Preloader.Instance.Hide();
				break;
		}
		
		Debug.LogWarning("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + state + " " + Time.realtimeSinceStartup + " " + progress.value);
	}

	private void ProfileChosen(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		if(Singleton<Globals>.Instance.State.ProfileRoster.GetCurrentChoose() == SFSRoster.eProfileChooseState.PRIMERY 
			&& SFSllxll.Instance.ProfileInfo.IsPrimaryProfileAvailable)
		{
			Debug.Log("Using primary profile");
			if(idLbl != null)
			{
				idLbl.text = "ID: " + SFSllxll.Instance.ProfileInfo.Profile.primary_profile.short_profile.profile_id.ToString();
			}
		}
		else if(Singleton<Globals>.Instance.State.ProfileRoster.GetCurrentChoose() == SFSRoster.eProfileChooseState.SECONDERY
			&& SFSllxll.Instance.ProfileInfo.IsSecondProfileAvailable)
		{
			Debug.Log("Using secondary profile");
			if(idLbl != null)
			{
				idLbl.text = "ID: " + SFSllxll.Instance.ProfileInfo.Profile.secondary_profile.short_profile.profile_id.ToString();
			}
		}
		else
		{
			Debug.LogWarning("Both primary and secondary profiles are null!");
		}
		
		// Set even when neither profile is available, so FillProgress can still finish in that
		// case.
		profileRecived = true;
	}

	private void UpdateHintLabel()
	{
		if(hintCount > 0)
		{
			// Random.Range with int arguments excludes the maximum, so this picks from 1 to
			// hintCount inclusive.
			int index = Random.Range(1, hintCount + 1);
			messageLbl.Alias = "preloader_text_" + index.ToString();
		}
		else
		{
			print("Error - no loading hints found in current localization file");
		}
	}

	private IEnumerator FillProgress()
	{
		while(true)
		{
			if(GameManager.Instance.CurrentState.state == eGameState.E_BUNDLE_DOWNLOAD 
				&& MonoBehaviourSingleton<SelravexAssetDownloader>.Instance.IsInitialized
				&& MonoBehaviourSingleton<SelravexAssetDownloader>.Instance.IsDownloadingBundle 
				&& MonoBehaviourSingleton<SelravexAssetDownloader>.Instance.CurrentDownloadProgress > 0.001f)
			{
				if(!fillBundle)
				{	
					// fillBundle makes the start event and the snapshot happen once per download
					// run rather than every frame.
					fillBundle = true;
					// Saves the simulated progress because the bar is about to be overwritten with
					// the download fraction; it is restored when the download ends.
					fillProgress = progress.value;
					var parm = new System.Collections.Generic.Dictionary<string, object>();
					parm["fb_content_id"] = "bundle_start";
					parm["fb_content_type"] = "bundles";	
					Facebook.Unity.FB.LogAppEvent("fb_mobile_content_view", null, parm);					
				}

				progress.value = MonoBehaviourSingleton<SelravexAssetDownloader>.Instance.CurrentDownloadProgress;
				loadingLbl.gameObject.SetActive(true);
				
				if(Singleton<BundleManager>.Instance.TottalCountLoadBundle > 1)
				{
					loadingLbl.Alias = "preloader_bundle_text";
					// Shows which bundle is in progress: with 5 bundles in total and 3 left, it
					// formats 5 - 3 + 1 = 3 of 5.
					loadingLbl.Format(Singleton<BundleManager>.Instance.TottalCountLoadBundle - MonoBehaviourSingleton<SelravexAssetDownloader>.Instance.LeftCount + 1, Singleton<BundleManager>.Instance.TottalCountLoadBundle);
				}
				else
				{
					loadingLbl.Alias = "preloader_1_bundle_text";
				}
				
				yield return null;
			}
			else
			{
				if(fillBundle)
				{
					fillBundle = false;
					// Puts back the value saved at download start, so the simulated fill resumes
					// from where it was.
					progress.value = fillProgress;
					loadingLbl.gameObject.SetActive(false);
					var parm = new System.Collections.Generic.Dictionary<string, object>();
					parm["fb_content_id"] = "bundle_finish";
					parm["fb_content_type"] = "bundles";	
					Facebook.Unity.FB.LogAppEvent("fb_mobile_content_view", null, parm);					
				}
				
				// Both conditions are required; a full bar keeps the loop running until a profile
				// has been chosen.
				if(progress.value >= 1f
					&& profileRecived
				)
				{
					yield break;
				}
				
				progress.value += 0.01f;
				
				yield return new WaitForSeconds(0.01f);
			}
		}
	}
	
	private void OnLevelWasLoaded(int level)
	{
		if(level == 2)
		{
			print("MainScene!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		}
	}
		
	private void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.SFS_PROFILE_CHOSEN, ProfileChosen);
		EventManager.Instance.removeEventListener(InGameEvent.STATE_CHANGED, StateChanged);
	}
}
