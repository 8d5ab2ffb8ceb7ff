/*
 * Shows a short-lived perk badge above a world-space target. A background sprite, tinted from the
 * pair's second value, carries a perk icon named after the first. UIFollowTarget keeps it over the
 * target using the main camera and the UI camera. It pops to 1.3 scale and back, rises 100 units,
 * fades out, and is destroyed after destroyTime seconds.
 */
using UnityEngine;
using Library11x11;

namespace Viewer.UI
{
    public class PerkIcoController : MonoBehaviour
    {
        private Camera uiCamera;
        private Camera mainCamera;
        [SerializeField] private UIAtlas mAtlas;

        /// <summary>
        /// Holds only the most recent scale tween; ScaleReverse acts on whichever one this points
        /// to.
        /// </summary>
        private TweenScale tSca;

        void Awake()
        {
            mainCamera = Camera.main;
            // Requires an object tagged "UICamera" that has a Camera component.
            uiCamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
        }

        public void InitIco(Pair<Perk, int> _perk, Transform target, float destroyTime = 1)
        {
            GameObject perk = new GameObject("perkIco");

            perk.transform.parent = uiCamera.transform;
            perk.transform.localScale = new Vector3(1, 1, 1);
            perk.layer = LayerMask.NameToLayer("UI");
            UIFollowTarget tarPosAdt = perk.AddComponent<UIFollowTarget>();
            tarPosAdt.target = target;
            tarPosAdt.uiCamera = uiCamera;
            tarPosAdt.gameCamera = mainCamera;

            UISprite bg = NGUITools.AddSprite(perk, mAtlas, "perk_bg");
            bg.color = PerkIcon.ColorForBg(_perk.Second);
            bg.SetDimensions(60, 60);

            UISprite ico = NGUITools.AddSprite(bg.gameObject, mAtlas, _perk.First.ToString());
            ico.SetDimensions(60, 60);

            // Pushes the icon's depth past the background so it draws on top.
            NGUITools.AdjustDepth(ico.gameObject, NGUITools.CalculateNextDepth(bg.gameObject));

            tSca = bg.gameObject.AddComponent<TweenScale>();
            tSca.to = new Vector3(1.3f, 1.3f, 1.3f);
            tSca.duration = 0.2f;
            tSca.AddOnFinished(ScaleReverse);

            if (tSca.onFinished.Count == 0)
                Debug.LogWarning("tSca.onFinished.Count == 0");

            tSca.PlayForward();

            TweenPosition tPos = bg.gameObject.AddComponent<TweenPosition>();
            tPos.to = new Vector3(0, 100);
            tPos.duration = destroyTime;
            tPos.PlayForward();

            TweenAlpha tAlp = bg.gameObject.AddComponent<TweenAlpha>();
            tAlp.to = 0;
            tAlp.from = 1;
            // With the default destroyTime of 1, the fade waits 0.25 s and lasts 0.75 s, ending
            // just as the object is destroyed.
            tAlp.delay = destroyTime / 4;
            tAlp.duration = destroyTime - tAlp.delay;
            tAlp.PlayForward();

            DestroyObject(perk, destroyTime);
        }

        /// <summary>
        /// Callbacks are cleared first so the reverse tween's finish does not call this again; the
        /// direction check reverses only once.
        /// </summary>
        void ScaleReverse()
        {
            tSca.onFinished.Clear();
            if (tSca.direction == AnimationOrTween.Direction.Forward)
                tSca.PlayReverse();
        }
    }
}
