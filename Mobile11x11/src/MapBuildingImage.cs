/*
 * Shows one building on the map and adds selection effects, an upgrade-availability icon,
 * construction overlays and resource and info bubbles on top of BuildingImage. Setting
 * BuildingData refreshes the icon, runs ProcessChanged and, for some building types, creates an
 * info bubble. ProcessChanged redraws the image on upgrade start or end events, builds or removes
 * the construction panel and scaffolding, restarts the selection color pulse and adds a collection
 * bubble. While the object is inactive, ProcessChanged only records flags, and OnEnable replays
 * the call. While a construction panel exists, a global timer tick keeps its remaining time
 * current.
 */
using System;
using System.Diagnostics;
using UnityEngine;

using Selravex.UI;
using Selravex.Utils;
using Mobile11x11;
using Selravex;

public class MapBuildingImage : BuildingImage
{
	/// <summary>
	/// The icon jumps this many units up over iconMoveDuration seconds, then OnFinishMoveIcon plays
	/// the same tween back down.
	/// </summary>
	private const int iconMoveY = 32;
	private const float iconMoveDuration = 0.1f;
	
	/// <summary>
	/// Per-step scaffold offsets: step i on the left sits at x = ConstructionX - 27*i and y =
	/// round(ConstructionY - 8 + 12.67*i), so with ConstructionY 0, i = 3 gives (ConstructionX -
	/// 81, 30).
	/// </summary>
	private const float scaffoldDx = 27, scaffoldDy = 12.67f;
	
	/// <summary>
	/// Pads added to the base construction point for each scaffold side.
	/// </summary>
	private const int scaffoldLeftPadX = 0, scaffoldLeftPadY = -8;
	private const int scaffoldRightPadX = -7, scaffoldRightPady = -5;
	
    public UIForwardEvents ForwardEvents;

    private TweenPosition iconTween;
	/// <summary>
	/// Resting icon position captured in SetImage; PlayIconAnimation snaps back to it before each
	/// jump so repeated selections do not move the icon upward.
	/// </summary>
	private Vector3 iconPosition;
    
	private bool _selected;
    /// <summary>
    /// Set while the object is inactive so OnEnable can redo the deferred ProcessChanged work and,
    /// if an upgrade event was missed, the image too.
    /// </summary>
    private bool _updateInfoNeed;
    private bool _updateImageNeed;

	/// <summary>
	/// Set when scaffolding is added, so the next StartColorTweens collects sprites again,
	/// including the new scaffold sprites.
	/// </summary>
	private bool _refreshColorTweensNeed;
    
	private GameObject scaffloldContainer;
    private ResourceBubble _collectionBubble;
    private ConstructionInfo _constructionInfo;
    private MeshCollider _meshCollider;

    /// <summary>
    /// Parallel arrays: colorTweens[i] drives colorSprites[i], and StopColorTweens relies on both
    /// having the same length.
    /// </summary>
    private TweenColor[] colorTweens;
    private UIBasicSprite[] colorSprites;
	private bool colorTweensActive;
    
	/// <summary>
	/// Stadium upgrade whose progress the construction panel shows instead of the building's own
	/// upgrade; null when the building's own data is used.
	/// </summary>
	private StadiumUpgrade currentStadiumUpgrade;
	
	private int positionIndex;

	public int PositionIndex
	{
		get { return positionIndex; }
		set { positionIndex = value; }
	}
	
    /// <summary>
    /// Looks up the MeshCollider once and caches it.
    /// </summary>
    public MeshCollider MeshCollision
    {
        get
        {
            if (!_meshCollider)
            {
                _meshCollider = GetComponent<MeshCollider>();
            }
            return _meshCollider;
        }
    }

    public ResourceBubble ResBubble
    {
        get { return _collectionBubble; }
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// After the base builds the image, gives the collider the new mesh so clicks match the new
    /// shape, and records where the icon rests.
    /// </summary>
    protected override void SetImage(BuildingParm parm, int level)
    {
        base.SetImage(parm, level);

        MeshCollision.sharedMesh = buildingScript.Collider;

        if (buildingScript.BuildingIcon != null)
        {
            iconPosition = buildingScript.BuildingIcon.transform.localPosition;
        }
    }

    /// <summary>
    /// When selected, restores the original sprite colors and drops both arrays before the sprites
    /// are destroyed, so the next StartColorTweens gathers sprites from the new image.
    /// </summary>
    protected override void DestroyImage()
    {
        if (buildingScript != null && _selected)
        {
			StopColorTweens();
            colorSprites = null;
			colorTweens = null;
        }

        base.DestroyImage();
    }

    /// <summary>
    /// Order matters: the base stores the data first, because the icon check, ProcessChanged and
    /// the bubble check all read it.
    /// </summary>
    public override Building BuildingData
    {
        set
        {
            base.BuildingData = value;

            CheckBuildIcon();
            ProcessChanged();
            CheckInfoBubble(value);
        }
    }
	/// <summary>
	/// Only offices, bases and stadiums get an info bubble, and one is created on every assignment
	/// of such a building.
	/// </summary>
	private void CheckInfoBubble(Building value){
		if(
			value.Type == eBuildingType.OFFICE ||
			value.Type == eBuildingType.BASE || 
			value.Type == eBuildingType.STADIUM){
			InfoBubble.Create(
				CenterMenu.Instance.InfoPanel.gameObject,
				this
				);
		}
	}

    /// <summary>
    /// While upgrading, the image uses the data's level, and level 0 means first construction, so
    /// the upgrade icon is hidden. Otherwise a _level other than -1 overrides the level. A stadium
    /// above level 0 gets a stella once.
    /// </summary>
    public override void UpdateImage()
    {
        int level = (int)_buildingData.Level;
		bool isBuildIcon = false;

        if (_buildingData.Process == eBuildProcessType.E_UPGRADING)
        {
            if (level == 0)
            {
				isBuildIcon = true;
            }            
        }
        else if (_level != -1)
        {
            level = _level;
        }

        SetImage(_buildingData.Parm, level);
		if(isBuildIcon && buildingScript.BuildingIcon != null){
			buildingScript.BuildingIcon.gameObject.SetActive(false);
		}

        if (_buildingData.Type == eBuildingType.STADIUM && level > 0 && !GetComponentInChildren<StadiumStella>())
        {
            StadiumStella.CreateStella(gameObject);
        }
    }

    /// <summary>
    /// When the selection pulse is running, its tweens are pointed at the new color so the pulse
    /// follows it.
    /// </summary>
    public override Color PrimaryColor
    {
        set
        {
            if (_selected && colorSprites != null)
            {
				SetColorTween(buildingScript.PrimaryColorObject, value);
            }

            base.PrimaryColor = value;
        }
    }

    public override Color SecondaryColor
    {
        set
        {
            if (_selected && colorSprites != null)
            {
				SetColorTween(buildingScript.SecondaryColorObject, value);
            }

            base.SecondaryColor = value;
        }
    }

	/// <summary>
	/// Each child of go is expected to carry a TweenColor. It pulses from the color to the color
	/// times gray, e.g. red (1,0,0,1) to (0.5,0,0,1).
	/// </summary>
	private void SetColorTween(GameObject go, Color color){
		if(go != null){
			for(int i = 0; i < go.transform.childCount; i++){
				TweenColor tweenA = go.transform.GetChild(i).GetComponent<TweenColor>();
				tweenA.from = color;
				tweenA.to = tweenA.from * Color.gray;
			}
		}
	}    
	
	/// <summary>
	/// Acts only on a real change: selecting bounces the icon and starts the pulse, and deselecting
	/// restores the colors. The construction panel shows name and level only while selected.
	/// </summary>
	public bool Selected
	{
		get {return _selected;}
		set
		{
			if (_selected != value)
			{
				_selected = value;
            
				if (_selected)
				{
					PlayIconAnimation();
					StartColorTweens();
				}
				else
				{
					StopColorTweens();
				}
            
				FullConstructionInfo = _selected;
			}
        }
	}

    /// <summary>
    /// Does nothing if the pulse is already running, unless a refresh was requested. Each sprite
    /// ping-pongs between its current color and 70% of it, e.g. white to (0.7,0.7,0.7). Tweens are
    /// stored only when the arrays were just rebuilt; otherwise the existing entries stay.
    /// </summary>
    private void StartColorTweens()
    {
        if (!colorTweensActive || _refreshColorTweensNeed)
        {
            var newSprites = false;

            if (_refreshColorTweensNeed && colorSprites != null)
            {
                StopColorTweens();
            }

            if (colorSprites == null || _refreshColorTweensNeed)
            {
                colorSprites = buildingScript.BuildingTexture.GetComponentsInChildren<UIBasicSprite>();
                colorTweens = new TweenColor[colorSprites.Length];
                newSprites = true;
            }

            for (var i = 0; i < colorSprites.Length; i++)
            {
                if (colorSprites[i] != null)
                {
                    var tween = TweenColor.Begin(colorSprites[i].gameObject, 1f, colorSprites[i].color * new Color(0.7f, 0.7f, 0.7f));
                    tween.style = UITweener.Style.PingPong;

                    if (newSprites)
                    {
                        colorTweens[i] = tween;
                    }
                }
            }

            colorTweensActive = true;
            _refreshColorTweensNeed = false;
        }
    }

    /// <summary>
    /// Expects both arrays to be filled by StartColorTweens. It disables each tween and sets its
    /// sprite back to the tween's from color.
    /// </summary>
    private void StopColorTweens()
    {
        for (var i = 0; i < colorTweens.Length; i++)
        {
            if (colorSprites[i] != null)
            {
                colorTweens[i].enabled = false;
                colorSprites[i].color = colorTweens[i].from;
            }
        }

        colorTweensActive = false;
    }

    public void PlayIconAnimation()
    {
        if (buildingScript.BuildingIcon != null)
		{
            buildingScript.BuildingIcon.transform.localPosition = iconPosition;
			
			// The tween is kept so OnFinishMoveIcon can check its direction.
			iconTween = TweenPosition.Begin(buildingScript.BuildingIcon.gameObject, iconMoveDuration, iconPosition + Vector3.up * iconMoveY);
            iconTween.SetOnFinished(OnFinishMoveIcon);
        }
    }
    
	/// <summary>
	/// Shows or hides the name and level labels; the timer bar stays visible either way.
	/// </summary>
	private bool FullConstructionInfo
	{
		set
		{
			if (_constructionInfo != null)
			{
				_constructionInfo.BuildingName.gameObject.SetActive(value);
				_constructionInfo.BuildingLevel.gameObject.SetActive(value);
			}
		}
	}
	
	
	/// <summary>
	/// The reverse leg also ends here, but its direction is not Forward, so the bounce stops after
	/// one round trip.
	/// </summary>
	private void OnFinishMoveIcon()
	{    
		if (iconTween.direction == AnimationOrTween.Direction.Forward)
		{
			iconTween.PlayReverse();
		}
	}

    /// <summary>
    /// An event is given only by callers that have one. Upgrade start and end redraw the image, and
    /// other calls refresh only the panel, pulse and bubble.
    /// </summary>
    public void ProcessChanged(InGameEvent? e = null)
    {
        if (!gameObject.activeInHierarchy)
        {
            _updateInfoNeed = true;

            if (e.HasValue &&
                (e.Value == InGameEvent.BUILDING_UPGRADE_START || e.Value == InGameEvent.BUILDING_UPGRADE_END))
            {
                _updateImageNeed = true;
            }

            return;
        }

        if (_updateImageNeed || e.HasValue &&
            (e.Value == InGameEvent.BUILDING_UPGRADE_START || e.Value == InGameEvent.BUILDING_UPGRADE_END))
        {
            _updateImageNeed = false;
            UpdateImage();
        }

        UpdateConstructionInfo();

        if (_selected)
        {
            StartColorTweens();
        }

        // A collection bubble is created once, for resource generators of level 1 or higher.
        if (_collectionBubble == null && _buildingData.ResourceType == eBuildResourceType.E_RESOURCE_GENERATOR && _buildingData.Level > 0)
        {
            _collectionBubble = ResourceBubble.Create(CenterMenu.Instance.InfoPanel.gameObject, this, buildingScript.Height);
        }
    }

    public void OnSomeBuildingUpgradeEnd()
    {
        CheckBuildIcon();
    }

    public void OnMoneyChange()
    {
        CheckBuildIcon();
    }

    public void OnManagerExpChange()
    {
        CheckBuildIcon();
    }

    /// <summary>
    /// Strips any suffix after the first '-', e.g. "icon-green" becomes "icon". It then shows gray
    /// for dependency or manager-level problems, the plain icon when only money is short, and green
    /// otherwise. Gray wins when several problems are set.
    /// </summary>
    private void CheckBuildIcon()
    {
        if (buildingScript.BuildingIcon != null)
        {
            var i = buildingScript.BuildingIcon.spriteName.IndexOf("-");
            var s = (i == -1)
                ? buildingScript.BuildingIcon.spriteName
                : buildingScript.BuildingIcon.spriteName.Substring(0, i);

            eShopProblems problem;
            Globals.Instance.CkUpgradeAvailability(_buildingData, out problem);

            if (((problem & eShopProblems.E_DEPENDENCY_ISSUE) != 0) ||
                ((problem & eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL) != 0))
            {
                buildingScript.BuildingIcon.spriteName = s + "-gray";
            }
            else if ((problem & eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY) != 0)
            {
                buildingScript.BuildingIcon.spriteName = s;
            }
            else
            {
                buildingScript.BuildingIcon.spriteName = s + "-green";
            }
        }
    }

    /// <summary>
    /// For a stadium, the first stadium upgrade under construction is shown when the building
    /// itself is not upgrading or that upgrade finishes sooner.
    /// </summary>
    private void UpdateConstructionInfo()
    {
        if (_buildingData.Type == eBuildingType.STADIUM)
        {
            var upgradesInProgress = Globals.Instance.State.StadiumUpgrades.UpgradesUnderConstruction;

            if (upgradesInProgress.Count > 0 &&
                (_buildingData.Process != eBuildProcessType.E_UPGRADING ||
                 upgradesInProgress[0].TimeLeft < _buildingData.TimeLeft))
            {
                currentStadiumUpgrade = upgradesInProgress[0];
            }
            else
            {
                currentStadiumUpgrade = null;
            }
        }
        else
        {
            currentStadiumUpgrade = null;
        }

        if (_buildingData.Process == eBuildProcessType.E_UPGRADING ||
            currentStadiumUpgrade != null)
        {
            if (_constructionInfo == null)
            {
                // The panel is placed at the top center of the building texture, half its height
                // above its origin, converted into the info panel's space.
                _constructionInfo = CenterMenu.Instance.InfoPanel.gameObject.AddChild<ConstructionInfo>(GlobalVars.ConstructionInfoPath);
                var B = new Vector3(0f, buildingScript.BuildingTexture.height / 2);
                _constructionInfo.transform.localPosition = Utils.TransformPoint(
                    buildingScript.BuildingTexture.transform, CenterMenu.Instance.InfoPanel.transform,B
                );
                
                _constructionInfo.gameObject.AdjustDepth(Widget.depth);
                _constructionInfo.TimeBar.EndValue = 1f;

                FullConstructionInfo = _selected;

                _constructionInfo.AlphaTween.PlayForward();

                //scaffolds
                var scaffoldDepth = buildingScript.BuildingTexture.gameObject.CalculateNextDepth();

                // All scaffold sprites live under one container so teardown can destroy them with
                // one call.
                scaffloldContainer = NGUITools.AddChild(buildingScript.BuildingTexture.gameObject);
                scaffloldContainer.name = "ScaffoldContainer";

                //scaffolds left
                for (var i = _buildingData.Parm.ConstructionH - 1; i >= 0; i--)
                {
                    // Left side: ConstructionH sprites placed from the farthest step to the
                    // nearest, all at one depth above the texture.
                    var item = scaffloldContainer.AddChild<SelravexUISprite>(GlobalVars.ScaffoldPath);
                    item.transform.localPosition = new Vector3(
                        _buildingData.Parm.ConstructionX - scaffoldDx * i,
                        Mathf.RoundToInt(_buildingData.Parm.ConstructionY + scaffoldLeftPadY + scaffoldDy * i)
                    );
                    item.depth = scaffoldDepth;
                }

                //scaffolds right
                for (var i = _buildingData.Parm.ConstructionV - 1; i >= 0; i--)
                {
                    // Right side: ConstructionV sprites using the right-hand scaffold sprite,
                    // pivoted bottom-left, stepping right and up.
                    var item = scaffloldContainer.AddChild<SelravexUISprite>(GlobalVars.ScaffoldPath);
                    item.spriteName = "scaffold_right";
                    item.MakePixelPerfect();
                    item.pivot = UIWidget.Pivot.BottomLeft;
                    item.transform.localPosition = new Vector3(
                        _buildingData.Parm.ConstructionX + scaffoldRightPadX + scaffoldDx * i,
                        Mathf.RoundToInt(_buildingData.Parm.ConstructionY + scaffoldRightPady + scaffoldDy * i)
                    );
                    item.depth = scaffoldDepth;
                }

                // Subscribed only when the panel is created; the teardown branch and OnDestroy
                // unsubscribe.
                GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);

                _refreshColorTweensNeed = true;
            }
            else if (scaffloldContainer != null && buildingScript.BuildingTexture != null)
            {
                // The panel already exists, so the scaffolding is moved onto the current building
                // texture, which SetImage may have replaced.
                scaffloldContainer.transform.parent = buildingScript.BuildingTexture.transform;
            }

            string nameAlias;
            int level;
            int cooldown;

            if (currentStadiumUpgrade != null)
            {
                nameAlias = currentStadiumUpgrade.Parm.NameAlias;
                // A stadium upgrade shows the level it is building toward, one above its current
                // level.
                level = (int)currentStadiumUpgrade.Level + 1;
                cooldown = currentStadiumUpgrade.Parm.GetLevelParm(level).Cooldown;
            }
            else
            {
                nameAlias = _buildingData.Parm.Alias;
                level = (int)_buildingData.NextUpgrade.Level;
                cooldown = (int)_buildingData.NextUpgrade.ConstructionTime;
            }

            _constructionInfo.BuildingName.Alias = nameAlias;
            _constructionInfo.BuildingLevel.Format(level);
            _constructionInfo.TimeBar.StartValue = cooldown;

            // A negative cooldown hides the panel while keeping it alive.
            if (cooldown < 0)
            {
                _constructionInfo.gameObject.SetActive(false);
            }

            // A direct call with null sets the bar at once, without smoothing.
            OnTimerTick(null);
        }
        else if (_constructionInfo != null)
        {
            // Teardown stops the ticks, fades the panel out with no delay and destroys it when the
            // fade ends; the scaffolding goes at once.
            GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);

            _constructionInfo.AlphaTween.delay = 0f;
            _constructionInfo.AlphaTween.AddOnFinished(ConstructionInfoTweenEnd);
            _constructionInfo.AlphaTween.PlayReverse();

            Destroy(scaffloldContainer);
            scaffloldContainer = null;
        }
    }

    /// <summary>
    /// Replays a ProcessChanged that was skipped while the object was inactive.
    /// </summary>
    void OnEnable()
    {
        if (_updateInfoNeed)
        {
            _updateInfoNeed = false;
            ProcessChanged();
        }
    }

    private void ConstructionInfoTweenEnd()
    {
        Destroy(_constructionInfo.gameObject);
        _constructionInfo = null;
    }

    /// <summary>
    /// A null argument means a direct call, so the bar jumps to its value; timer ticks animate
    /// smoothly.
    /// </summary>
    private void OnTimerTick(GlobalTimer.CallEventArgs callEventArgs)
    {
        if (callEventArgs == null)
        {
            _constructionInfo.TimeBar.SmoothUpdate = false;
        }

        _constructionInfo.TimeSeconds = currentStadiumUpgrade != null ? currentStadiumUpgrade.TimeLeft : _buildingData.TimeLeft;
        _constructionInfo.TimeBar.SmoothUpdate = true;
    }

    void OnDestroy()
    {
        Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, OnTimerTick);
    }
    
} // class
