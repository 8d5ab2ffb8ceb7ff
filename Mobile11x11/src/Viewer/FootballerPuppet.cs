/*
 * Awake subscribes to the playback clock, and each new frame number is compared against four
 * stored icon frames to show or hide the card and injury icons. The Show methods only set those
 * frames, so icons change on the next frame update, not at once. SetData paints the shirt from kit
 * info or fixed goalkeeper colours. Init adds a perk icon and fades a shine in and out with two
 * chained coroutines. A click passes this figure's transform to the name broadcaster.
 */
namespace Viewer
{
    using Library11x11;
    using Mobile11x11;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    
    /// <summary>
    /// A shirt figure on the pitch whose card and injury icons follow the playback frame, so they
    /// hide again when playback seeks backwards.
    /// </summary>
    public class FootballerPuppet : MonoBehaviour
    {
        /// <summary>
        /// Picks the colour scheme in SetData: NOT_GK uses the kit's colours and decor, while the
        /// two goalkeeper values use fixed shirt and decor colours.
        /// </summary>
        public enum ePosType
        {
            NOT_GK,
            PLAYER_GK,
            OPPONENT_GK
        }
        
        /// <summary>
        /// These strings equal the names of the four Show methods below.
        /// </summary>
        public const string redCardMessage = "ShowRedCard";
        public const string yellowCardMessage = "ShowYellowCard";
        public const string heavyInjuryMessage = "ShowHeavyInjury";
        public const string lightInjuryMessage = "ShowLightInjury";
        [SerializeField]
        private Transform _percSpawnPos;
        [SerializeField]
        private GameObject _shineObj;
        [SerializeField]
        private SpriteRenderer _shineSprite;
        [SerializeField]
        private SpriteRenderer _shirtSprite;
        [SerializeField]
        private SpriteRenderer _decorSprite;
        [SerializeField]
        private SpriteRenderer _decor2Sprite;
        public Transform Leg;
        [SerializeField]
        private GameObject _redCardObj;
        [SerializeField]
        private GameObject _yellowCardObj;
        [SerializeField]
        private GameObject _heavyInjuryObj;
        [SerializeField]
        private GameObject _lightInjuryObj;
        [SerializeField]
        private ShirtNumber number;
        [SerializeField]
        private List<Sprite> _decorSprites;
        [SerializeField]
        private List<Sprite> _vipDecorSprites;
        public Viewer.UI.PerkIcoController percController;
        private IClickNameBroadcaster _nameBroadcaster;
        /// <summary>
        /// int.MaxValue means the icon is not scheduled, so CheckIco keeps it hidden.
        /// </summary>
        private int _redCardFrame = 2147483647;
        private int _yellowCardFrame = 2147483647;
        private int _heavyInjuryFrame = 2147483647;
        private int _lightInjuryFrame = 2147483647;
        
        private void Awake()
        {
            // Resolved once here because OnMouseDown uses it on every click.
            this._nameBroadcaster = Singleton<MasterPuppeteer>.Instance;
            this._shineObj.SetActive(false);
            // This subscription is the only thing that drives icon visibility; without it, the
            // Show methods set frames that are never checked.
            Singleton<TimeController>.Instance.OnNewFrame += new Action<int>(this.HandleOnNewFrame);
        }
        
        /// <summary>
        /// VIP kits use two sprites each from _vipDecorSprites: type FirstVipShirtID+1 uses indices
        /// 2 and 3. Goalkeepers take the last decor sprite.
        /// </summary>
        public void SetData(KitInfo info, int shirtNumber, ePosType type = ePosType.NOT_GK)
        {
            switch (type)
            {
                case ePosType.NOT_GK:
                    if (info.Type >= GlobalVars.FirstVipShirtID)
                    {
                        int vipDecorIndex = (info.Type - GlobalVars.FirstVipShirtID) * 2;
                        this._decorSprite.sprite = this._vipDecorSprites[vipDecorIndex];
                        // The second decor layer exists only for VIP kits and takes the kit's
                        // third colour.
                        this._decor2Sprite.gameObject.SetActive(true);
                        this._decor2Sprite.sprite = this._vipDecorSprites[vipDecorIndex + 1];
                        this._decor2Sprite.color = info.ThirdColor;
                    }
                    else
                    {
                        // Standard kits index the decor list directly by kit type, so the type
                        // must be below the list's count.
                        this._decorSprite.sprite = this._decorSprites[info.Type];
                        // Hiding the second layer here keeps a VIP layer from staying on when a
                        // standard kit is applied later.
                        this._decor2Sprite.gameObject.SetActive(false);
                    }
                    this._shirtSprite.color = info.PrimaryColor;
                    this._decorSprite.color = info.SecondaryColor;
                    break;
                case ePosType.PLAYER_GK:
                    // The goalkeeper cases ignore the kit's primary and secondary colours, but the
                    // shirt number below still uses the kit's number colours.
                    this._decorSprite.sprite = this._decorSprites[this._decorSprites.Count - 1];
                    this._shirtSprite.color = new Color(1f, 0.5f, 0f);
                    this._decorSprite.color = new Color(0.128f, 0.128f, 0.128f);
                    break;
                case ePosType.OPPONENT_GK:
                    this._decorSprite.sprite = this._decorSprites[this._decorSprites.Count - 1];
                    this._shirtSprite.color = Color.grey;
                    this._decorSprite.color = new Color(0.128f, 0.128f, 0.128f);
                    break;
            }
            this.number.SetData(shirtNumber, info.GetShirtNumberColor(), info.GetShirtOutlineColor());
        }
        
        private void HandleOnNewFrame(int curFrame)
        {
            // Every icon is re-evaluated on each frame, so it follows both forward playback and
            // seeks.
            this.CheckIco(this._redCardObj, curFrame, this._redCardFrame);
            this.CheckIco(this._yellowCardObj, curFrame, this._yellowCardFrame);
            this.CheckIco(this._heavyInjuryObj, curFrame, this._heavyInjuryFrame);
            // A light-injury icon is suppressed once a heavy injury is showing.
            this.CheckIco(this._lightInjuryObj, curFrame, (curFrame < this._heavyInjuryFrame) ? this._lightInjuryFrame : 2147483647);
        }
        
        /// <summary>
        /// Toggles only on change, which avoids redundant SetActive calls each frame.
        /// </summary>
        private void CheckIco(GameObject ico, int curFrame, int icoFrame)
        {
            // With an icon frame of int.MaxValue, no current frame passes this test and the icon
            // stays off.
            if (curFrame >= icoFrame)
            {
                if (!ico.activeSelf)
                {
                    ico.SetActive(true);
                }
            }
            else if (ico.activeSelf)
            {
                ico.SetActive(false);
            }
        }
        
        /// <summary>
        /// Fades the shine in and then out in steps of 0.1 every 0.05 seconds, about 0.5 seconds
        /// each way.
        /// </summary>
        public void Init(Pair<Perk, int> _perk)
        {
            this._shineObj.SetActive(true);
            // The perk icon is placed at the spawn transform, and the 2f is passed through to the
            // perk controller unchanged.
            this.percController.InitIco(_perk, this._percSpawnPos, 2f);
            base.StartCoroutine(this.UpAlpha());
        }
        
        private IEnumerator UpAlpha()
        {
            float duration = 0f;
            while (duration < 1f)
            {
                this._shineSprite.color = new Color(1f, 1f, 1f, duration);
                yield return new WaitForSeconds(0.05f);
                duration += 0.1f;
            }
            // Fading out is started only after fading in finishes, and DownAlpha deactivates the
            // shine object at its end.
            base.StartCoroutine(this.DownAlpha());
            yield break;
        }
        
        private IEnumerator DownAlpha()
        {
            float duration = 1f;
            while (duration > 0f)
            {
                this._shineSprite.color = new Color(1f, 1f, 1f, duration);
                yield return new WaitForSeconds(0.05f);
                duration -= 0.1f;
            }
            this._shineObj.SetActive(false);
            yield break;
        }
        
        /// <summary>
        /// Cards appear one real second of key frames after the event frame.
        /// </summary>
        public void ShowRedCard(int frame)
        {
            // For example, with 10 key frames per real second, a red card at frame 300 shows from
            // frame 310 onward and hides again for earlier frames.
            this._redCardFrame = frame + Generator.getKeyFramesByRealSecond();
        }
        
        public void ShowYellowCard(int frame)
        {
            this._yellowCardFrame = frame + Generator.getKeyFramesByRealSecond();
        }
        
        public void ShowHeavyInjury(int frame)
        {
            // Injury icons have no delay and show from the event frame itself.
            this._heavyInjuryFrame = frame;
        }
        
        public void ShowLightInjury(int frame)
        {
            this._lightInjuryFrame = frame;
        }
        
        public void OnMouseDown()
        {
            // Passes this figure's own transform, so the broadcaster receives the figure that was
            // clicked.
            this._nameBroadcaster.ShowMyName(base.transform);
        }
    }
}
