/*
 * Hides the ball briefly when a ball-teleport event arrives, then fades it back in. On each event
 * it switches to the transparent material at zero alpha, fades the clone and hides the shadow
 * after updating its position. After half a second it raises alpha by 0.1 every 0.05 seconds, then
 * restores the shadow and the opaque material. It listens on the live or the replay observer
 * depending on isReplay, and OnDestroy must remove the listener from that same observer.
 */
using System.Collections;
using Library11x11;
using UnityEngine;
using Viewer.GameEvents;

public class BallTeleportationController : MonoBehaviour, IGameEventListener {

    Color normColor, alfaColor;
    public Material matTrans, matOpaq;
    public SpriteRenderer shadowSprite;
    public Shadow myShadow;
    public BallClone ballClone;
	public bool isReplay;
	private MeshRenderer render;

    void Start()
    {
		if (!isReplay) {
			Singleton<GameEventObserver>.Instance.AddListener (GameEventType.BALL_TELEPORT, this);
		} else {
			ViewerReplay.ReplayGameEventObserver.Instance.AddListener(GameEventType.BALL_TELEPORT, this);
		}

        normColor = Color.white;
        alfaColor = Color.white;
        alfaColor.a = 0;

		render = GetComponent<MeshRenderer> ();
        
        render.sharedMaterial = matOpaq;
        shadowSprite.color = normColor;

        // matTrans is a shared asset whose colour changes at run time, and this flag keeps that
        // change out of editor saves.
        matTrans.hideFlags = HideFlags.DontSaveInEditor;
    }

    #region IGameEventListener implementation
    public void InitEvent (AbstractGameEvent _event)
    {
        TeleportBall();
    }
    #endregion

    void TeleportBall()
    {
        render.sharedMaterial = matTrans;

        // A previous fade leaves alfaColor near full alpha, so it is zeroed before the transparent
        // material is shown.
        alfaColor.a = 0;
        matTrans.color = alfaColor;

        ballClone.Fade();

        myShadow.UpdatePosition();
        myShadow.enabled = false;
        shadowSprite.enabled = false;

        StartCoroutine (Show (0.5f));
    }

    IEnumerator Show()
    {
        float alfa = 0;
        while (alfa < 1) 
        {
            alfaColor.a = alfa;
            matTrans.color = alfaColor;
            yield return new WaitForSeconds (0.05f);
            alfa += 0.1f;
        }

        myShadow.enabled = true;
        shadowSprite.enabled = true;

        render.sharedMaterial = matOpaq;
    }

    /// <summary>
    /// The delay overload only waits and then starts the parameterless fade-in, so the ball stays
    /// fully transparent for dt seconds.
    /// </summary>
    IEnumerator Show(float dt)
    {
        yield return new WaitForSeconds (dt);

        StartCoroutine (Show ());
    }

    void OnDestroy()
    {
		if (!isReplay) {
			Singleton<GameEventObserver>.Instance.RemoveListener(GameEventType.BALL_TELEPORT, this);
		} else {
			ViewerReplay.ReplayGameEventObserver.Instance.RemoveListener(GameEventType.BALL_TELEPORT, this);
		}
    }
}
