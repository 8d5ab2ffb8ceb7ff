// The maker's HTTP helper: fetches a URL with UnityEngine.WWW and hands the URL and the answer to
// the callback, or null for the answer when the request failed.
using System;
using System.Collections;
using UnityEngine;

public class SelravexHelperWWW : MonoBehaviourSingleton<SelravexHelperWWW>
{
    public void ExecWWW(string url, Action<object, WWW> onDone)
    {
        StartCoroutine(Exec(url, onDone));
    }

    private IEnumerator Exec(string url, Action<object, WWW> onDone)
    {
        var www = new WWW(url);
        while (!www.isDone)
        {
            yield return null;
        }
        if (string.IsNullOrEmpty(www.error))
        {
            onDone(url, www);
        }
        else
        {
            Debug.LogWarning("WWW " + url + ": " + www.error);
            onDone(url, null);
        }
    }
}
