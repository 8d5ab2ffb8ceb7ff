/*
 * On Start, logs whether the asset downloader is initialised, loads one object by path through
 * GlobalLoad and logs the result. Update does nothing.
 */
using UnityEngine;

public class TestBundleAccess : MonoBehaviour
{
    void Start()
    {
        Debug.Log("TestBundleBegin " + SelravexAssetDownloader.Instance.IsInitialized);
        Object obj = GlobalLoad.GetObject("TestMove/3D/Ball/ball.png", string.Empty);

        Debug.Log("Returned: " + obj);

        Debug.Log("TestBundleEnd");

    }
    
    void Update()
    {

    }
}
