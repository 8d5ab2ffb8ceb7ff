/*
 * Starts invisible, then on each Fade call shows the ball's material in full white and lowers its
 * alpha by 0.1 every 0.05 seconds.
 */
using System.Collections;
using UnityEngine;

public class BallClone : MonoBehaviour {

    Material mat;

    void Start()
    {
        // This is the shared material, so every renderer using it changes colour together.
        mat = GetComponent <MeshRenderer>().sharedMaterial;
        mat.color = new Color (1,1,1,0);
        mat.hideFlags = HideFlags.DontSaveInEditor;
    }

    public void Fade()
    {
        StartCoroutine (FadeMe ());
    }

    IEnumerator FadeMe()
    {
        Color colorWhite = Color.white;
        while (colorWhite.a > 0) 
        {
            mat.color = colorWhite;
            colorWhite.a -= 0.1f;
            yield return new WaitForSeconds (0.05f);
        }
    }
}
