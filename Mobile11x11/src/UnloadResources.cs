/*
 * Frees unused assets and checks the unload every frame until it finishes, then loads the scene
 * named in GameManager.SceneToLoad.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UnloadResources : MonoBehaviour 
{
	void Start () 
	{
	    StartCoroutine(Unload());
	}

	IEnumerator Unload()
	{
	    Debug.Log ("Unload resources start");

	    AsyncOperation aop = Resources.UnloadUnusedAssets ();

	    while (!aop.isDone)
	    {
	        Debug.Log ("Unload resources ...");
	        yield return null;
	    }

        SceneManager.LoadScene(GameManager.SceneToLoad);
	}
}
