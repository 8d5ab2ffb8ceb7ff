/*
 * A resource generator on the map gets a floating bubble that shows how full its storage is and
 * lets the player collect it. Create places the bubble over the building in the parent's space,
 * binds it to the MapBuildingImage and fixes its currency. Awake subscribes UpdateData to the
 * global timer tick, and OnDestroy removes it. On each tick UpdateData recomputes the hide flags
 * from the stored amount and the upgrade state, sets the fill and bounce, and then shows or hides
 * the background. Collect sets activated, plays tweens, effect and sound, and hands the resources
 * to the game state; until EndEffect runs, UpdateData does no work.
 */
using System;
using UnityEngine;
using Mobile11x11;
using Selravex.Utils;
using Selravex;

public class ResourceBubble : MonoBehaviour
{
    /// <summary>
    /// Flags lets several hide reasons be held at once in hideState and combined or removed bit by
    /// bit.
    /// </summary>
    [FlagsAttribute]
    protected enum eHideState
    {
        /// <summary>
        /// A hideState equal to E_NONE means there is no reason to hide.
        /// </summary>
        E_NONE = 0,
        /// <summary>
        /// Bit 1 is not used. These flags can stack; the bubble shows only when none of them is
        /// set.
        /// </summary>
        E_TIME = 1 << 0,
        /// <summary>
        /// Set by UpdateData while the building is upgrading, and cleared once it is not.
        /// </summary>
        E_UPGRADE = 1 << 2,
        /// <summary>
        /// Set by UpdateData while the stored amount is below the current level's HitPoints.
        /// </summary>
        E_HITPOINT = 1 << 3,
    }

    /// <summary>
    /// An E_TIME hide clears itself after 300 seconds of real time.
    /// </summary>
    private const float HIDED_TIME = 300; // 300 seconds

    public Selravex.UI.SelravexUISprite _background;
    public Selravex.UI.SelravexUISprite _indicator;
    public Selravex.UI.SelravexUISprite _icon;
    public Selravex.UI.SelravexUILabel _countLabel;

    private BubbleBounceEffect bounceEffect;
    private MapBuildingImage buildingMap;
    private eCurrency currency;
    /// <summary>
    /// The mix of hide reasons now in force; it is changed only through Hide and Show.
    /// </summary>
    private eHideState hideState;
    private FXCameraEffect effect;
    private bool activated;
    /// <summary>
    /// RealTime.time at the last Hide(E_TIME), which UpdateData measures the 300 seconds from.
    /// </summary>
    private float hideStartTime;

    private bool IsHidden
    {
        get
        {
            // A collection in progress also counts as hidden, so the bounce stops and the
            // background goes away even with no hide flag set.
            return activated || hideState != eHideState.E_NONE;
        }
    }

    /// <summary>
    /// This assumes the building is a ResourceGenerator; any other currency gives 0.
    /// </summary>
    private int ResourceCount
    {
        get
        {
            var generator = buildingMap.BuildingData as ResourceGenerator;

            if (generator.Currency == eCurrency.E_MONEY)
            {
                return (int)generator.UsedCapacityMoney;
            }
            else if (generator.Currency == eCurrency.E_XP)
            {
                return (int)generator.UsedCapacityExperience;
            }
            else if (generator.Currency == eCurrency.E_UNION_POINTS)
            {
                return (int)generator.UsedCapacityUnionPoints;
            }
            return 0;

        }
    }

    private int ResourceMax
    {
        get
        {
            // The capacity for the bubble's currency, used as the divisor for the fill amount.
            var generator = buildingMap.BuildingData as ResourceGenerator;

            if (generator.Currency == eCurrency.E_MONEY)
            {
                return (int)generator.CapacityMoney;
            }
            else if (generator.Currency == eCurrency.E_XP)
            {
                return (int)generator.CapacityXP;
            }
            else if (generator.Currency == eCurrency.E_UNION_POINTS)
            {
                return (int)generator.CapacityUnionPoints;
            }
            return 0;
        }
    }

    private bool IsHitPoint
    {
        get
        {
            var generator = buildingMap.BuildingData as ResourceGenerator;

            if (generator.Currency == eCurrency.E_MONEY)
            {
                // The bubble becomes visible once the stored amount reaches HitPoints.
                return (int)generator.UsedCapacityMoney >= (int)generator.Current.HitPoints;
            }
            else if (generator.Currency == eCurrency.E_XP)
            {
                return (int)generator.UsedCapacityExperience >= (int)generator.Current.HitPoints;
            }
            else if (generator.Currency == eCurrency.E_UNION_POINTS)
            {
                return (int)generator.UsedCapacityUnionPoints >= (int)generator.Current.HitPoints;
            }
            return false;
        }
    }

    private bool IsResourceMax
    {
        get
        {
            // The storage is full once the used amount reaches or passes capacity; e.g. capacity
            // 500 and 500 used gives true, and this drives the bounce.
            var generator = buildingMap.BuildingData as ResourceGenerator;

            if (generator.Currency == eCurrency.E_MONEY)
            {
                return (int)generator.CapacityMoney <= (int)generator.UsedCapacityMoney;
            }
            else if (generator.Currency == eCurrency.E_XP)
            {
                return (int)generator.CapacityXP <= (int)generator.UsedCapacityExperience;
            }
            else if (generator.Currency == eCurrency.E_UNION_POINTS)
            {
                return (int)generator.CapacityUnionPoints <= (int)generator.UsedCapacityUnionPoints;
            }
            return false;
        }
    }

    public float EffectDuration
    {
        // effect is set only by StartEffect, so this reads the particle system of the last
        // collection.
        get { return effect.PtlSystem.duration; }
    }

    /// <summary>
    /// Depth 200 keeps the bubble above the map layers. The bubble follows BubblePosition in the
    /// building's own space.
    /// </summary>
    public static ResourceBubble Create(GameObject parrent, MapBuildingImage mapBuilding, int height)
    {
        var point = parrent.AddChild<ResourceBubble>(GlobalVars.BubbleResourcePath);
        var position = mapBuilding.BuildingData.Current.BubblePosition;
        // The bubble is a child of the parent, not of the building, so BubblePosition is converted
        // from the building's space into the parent's space to sit over the building.
        point.transform.localPosition = Utils.TransformPoint(mapBuilding.transform, parrent.transform, position.x, position.y, 0);
        point.gameObject.AdjustDepth(200);

        point.buildingMap = mapBuilding;
        // Start runs after Create returns, so the currency set here picks the bubble's colour and
        // icon.
        point.currency = (mapBuilding.BuildingData as ResourceGenerator).Currency;
        // An immediate update sets the fill and visibility before the first timer tick arrives.
        point.UpdateData();

        //Tutorial
        if (mapBuilding.BuildingData.Name == "Shop")
        {
            point._background.tag = "TutorialShopBubble";
        }
        else if (mapBuilding.BuildingData.Name == "TrainingField")
        {
            point._background.tag = "TutorialFieldBubble";
        }

        return point;
    }

    void Awake()
    {
        bounceEffect = GetComponentInChildren<BubbleBounceEffect>();
        // Every tick calls UpdateData with the tick args; OnDestroy removes this listener again.
        GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, UpdateData);
    }

    void Start()
    {
        // The three checks are independent; any other currency keeps the prefab's look.
        if (currency == eCurrency.E_MONEY)
        {
            _indicator.color = new Color32(116, 191, 38, 255);
            _icon.spriteName = "money_icon_big";
            _icon.width = 104;
            _icon.height = 90;
        }

        if (currency == eCurrency.E_XP)
        {
            _indicator.color = new Color32(4, 158, 255, 255);
            _icon.spriteName = "xp_icon_big";
            _icon.width = 94;
            _icon.height = 90;
        }

        if (currency == eCurrency.E_UNION_POINTS)
        {
            _indicator.color = new Color32(244, 173, 81, 255);
            _icon.spriteName = "union_points";
            _icon.width = 92;
            _icon.height = 92;
        }
    }

    void OnDestroy()
    {
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateData);
    }

    /// <summary>
    /// The activated flag blocks a second collection until EndEffect clears it, and UpdateData
    /// skips its work in the meantime.
    /// </summary>
    public void Collect()
    {
        if (!activated)
        {
            activated = true;

            if (_background)
            {
                _background.GetComponent<TweenAlpha>().PlayForward();
            }

            if (_countLabel)
            {
                if (currency == eCurrency.E_MONEY)
                {
                    // With 120 stored, money shows "+$120", union points "+120" and experience
                    // "+120 XP".
                    _countLabel.text = string.Format("+${0}", ResourceCount);
                }
                else if (currency == eCurrency.E_UNION_POINTS)
                {
                    _countLabel.text = string.Format("+{0}", ResourceCount);
                }
                else
                {
                    _countLabel.text = string.Format("+{0} XP", ResourceCount);
                }

                _countLabel.GetComponent<TweenAlpha>().PlayForward();
                _countLabel.GetComponent<TweenPosition>().PlayForward();
            }

            StartEffect();
            PlaySound();

            // The label text is built before this call, so it shows the amount gathered before
            // collecting empties it.
            Globals.Instance.State.CollectResourcesFromGenerator(buildingMap.BuildingData as ResourceGenerator);
        }
    }

    private void StartEffect()
    {
        // The effect is placed at the bubble's screen position as seen by the UI camera.
        var camera = FindObjectOfType<UICamera>().GetComponent<Camera>();
        var screenPoint = camera.WorldToScreenPoint(transform.position);

        switch (currency)
        {
            case eCurrency.E_MONEY:
                // Each effect is attached under the building's transform.
                effect = FXCamera.Instance.AddFX(screenPoint, GlobalVars.EffectMoneyPath, buildingMap.transform);
                break;
            case eCurrency.E_XP:
                effect = FXCamera.Instance.AddFX(screenPoint, GlobalVars.EffectXPPath, buildingMap.transform);
                break;
            case eCurrency.E_UNION_POINTS:
                effect = FXCamera.Instance.AddFX(screenPoint, GlobalVars.EffectUnionPointsPath, buildingMap.transform);
                break;
        }

        // Any currency without a case here leaves effect unset.
        effect.PtlSystem.Play();
    }

    private void PlaySound()
    {
        // Union points have no case here, so collecting them plays no sound.
        switch (currency)
        {
            case eCurrency.E_MONEY:
                SoundManager.Instance.PlayFX(GlobalVars.SoundCollectMoney);
                break;
            case eCurrency.E_XP:
                SoundManager.Instance.PlayFX(GlobalVars.SoundCollectXP);
                break;
        }
    }

    private void EndEffect()
    {
        // Clearing activated lets UpdateData work again and allows a new Collect.
        activated = false;

        if (_background)
        {
            var tweenAlpha = _background.GetComponent<TweenAlpha>();
            // The tweens are rewound and disabled, so the next Collect plays them from their
            // start.
            tweenAlpha.ResetToBeginning();
            tweenAlpha.enabled = false;
        }

        if (_countLabel)
        {
            var tweenAlpha = _countLabel.GetComponent<TweenAlpha>();
            tweenAlpha.ResetToBeginning();
            tweenAlpha.enabled = false;

            var tweenPos = _countLabel.GetComponent<TweenPosition>();
            tweenPos.ResetToBeginning();
            tweenPos.enabled = false;
        }

        // A refresh right away brings back the hide flags, fill and visibility without waiting for
        // the next tick.
        UpdateData();
    }

    private void UpdateData(GlobalTimer.CallEventArgs callEventArgs = null)
    {
        if (!activated)
        {
            // Reaching HitPoints clears E_HITPOINT, and falling below it sets the flag again.
            if (IsHitPoint)
            {
                Show(eHideState.E_HITPOINT);
            }
            else
            {
                Hide(eHideState.E_HITPOINT);
            }

            if (buildingMap.BuildingData.Process == eBuildProcessType.E_UPGRADING)
            {
                Hide(eHideState.E_UPGRADE);
            }
            else
            {
                Show(eHideState.E_UPGRADE);
            }

            // E_TIME expires on its own; e.g. a hide at time 100 is cleared on the first tick at
            // or after 400.
            if ((hideState & eHideState.E_TIME) == eHideState.E_TIME && RealTime.time - hideStartTime >= HIDED_TIME)
            {
                Show(eHideState.E_TIME);
            }

            // The fill is cut down to tenths, e.g. 37/50 = 0.74 gives 0.7. A ResourceMax of 0
            // gives a value that is not a number.
            _indicator.fillAmount = SnapProgressValue((float)ResourceCount / (float)ResourceMax);
            // The bubble bounces only when storage is full and nothing hides it.
            bounceEffect.Play(IsResourceMax && !IsHidden);

            UpdateVisibility();
        }
    }

    /// <summary>
    /// Hiding with E_TIME always restarts the 300-second timer, even if the flag was already set.
    /// </summary>
    private void Hide(eHideState state)
    {
        // OR sets the bits of state; setting a bit that is already set changes nothing.
        if ((hideState & state) != state)
        {
            hideState |= state;
        }

        if (state == eHideState.E_TIME)
        {
            hideStartTime = RealTime.time;
        }
    }

    private void Show(eHideState state)
    {
        // XOR runs only when every bit of state is already set, so it clears those bits and never
        // turns an unset one on.
        if ((hideState & state) == state)
        {
            hideState ^= state;
        }
    }

    private void UpdateVisibility()
    {
        // SetActive is called only when the wanted state differs from the current one.
        if (_background.gameObject.activeSelf && IsHidden)
        {
            _background.gameObject.SetActive(false);
        }
        else if (!_background.gameObject.activeSelf && !IsHidden)
        {
            _background.gameObject.SetActive(true);
        }
    }

    private static float SnapProgressValue(float v)
    {
        // The cast to int cuts toward zero, so 0.99 becomes 9 and gives 0.9, while a full 1.0
        // stays 1.0.
        var a = (int)(v * 10);
        return a / 10f;
    }
}
