/*
 * Displays one tutorial step as an overlay that dims the screen, cuts a pulsing hole over a target
 * object found by tag, and adds an arrow, a hand animation, a guide character and a message
 * bubble. Start takes the step given to SetStep, or else the controller's current chain and step.
 * It lays out the visuals and runs setup for the particular chain and step. Once the show tween
 * ends, OnStartTweenEnd sets _ready, and input handlers and Update start acting: they pass clicks,
 * presses and drags to the target and watch for end conditions. StartHideTween fades the overlay
 * out and marks the step done. OnEndTweenEnd then opens follow-up dialogs and calls ShowNextStep,
 * which destroys this dialog and opens the next step. The fields _step, _chain, _target and _ready
 * are shared by all of these paths, and the widget's alpha is copied into the custom mesh
 * materials while the overlay is fading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;
using Viewer;

public class TutorialContent : MonoBehaviour
{
	/// <summary>
	/// Assigned by the owner, not serialized. OnStartTweenEnd, ShowNextStep, OnMessageButtonClick,
	/// OnCloseClick and some OnClick branches all dereference it, so it must be set before the show
	/// tween ends.
	/// </summary>
	[NonSerialized] public TutorialDialog Dialog;

	/// <summary>
	/// Playing forward fades the overlay in and playing in reverse fades it out. StartHideTween
	/// attaches OnEndTweenEnd to its finish.
	/// </summary>
	public TweenAlpha Tween;
	/// <summary>
	/// Optional. When set, its material's "_Alpha" tracks the widget alpha, Update sets its scale
	/// and UpdatePositions keeps it over the target.
	/// </summary>
	public MeshRenderer HoleMesh;
	public SelravexUISprite Arrow;
	public SelravexUISprite Hand;
	public TweenPosition HandPosTween;
	public TweenCirclePosition HandCirclePos;
	public SelravexUISprite MessageBkg;
	public SelravexUILabel Message;
	public SelravexUILabel BlinkMessage;
	public UIButton Skip;
	public UIPanel Panel;
	public UITable ButtonsTable;
	public StitchDrawer StitchDrawer;
	/// <summary>
	/// Every entry gets the widget alpha as "_Alpha" on its material. INIT_POSITION steps also move
	/// entries 0 and 1, so those steps need at least two meshes here.
	/// </summary>
	public MeshRenderer[] MeshesForAlpha;
	
	/// <summary>
	/// Seconds per half pulse of the self-timed hole animation. The direction flips each time this
	/// much time has built up.
	/// </summary>
	private float _pulseTime = 0.8f;
	/// <summary>
	/// Peak multiplier of the pulse. With HoleScale 2 the hole swings between 2 and 2.2.
	/// </summary>
	private float _scaleDelta = 1.1f;
	private UIWidget _widget;
	private GameObject _girl;
	/// <summary>
	/// True only between the end of the show tween and the start of the hide tween. Input handlers
	/// and the end-condition polling in Update check it first.
	/// </summary>
	private bool _ready;
	private bool _pulseDir = true;
	private TutorialStep _step;
	private TutorialChain _chain;
	private GameObject _target;
	private Transform _targetTrans;
	/// <summary>
	/// Target position at the last layout. UpdatePositions returns early while the target has not
	/// moved.
	/// </summary>
	private Vector3 _targetOldPos;
	private Transform _holeTrans;
	/// <summary>
	/// Set on press-down when the touch ray hits a "TutorialOverlay" collider. The rest of that
	/// gesture is then not passed to the target.
	/// </summary>
	private bool _StartOnOverlay;
	private float _pulseTimeCurrent;

	private TweenPosition _arrowPosTween;
	/// <summary>
	/// Building type that OnConstructionComplete waits for. It is reset to NONE once that building
	/// finishes.
	/// </summary>
	private eBuildingType _buildingToWaitFor;

	void Awake()
	{
		this._widget = this.GetComponent<UIWidget>();
		// Starts almost transparent so the show tween can fade it in. The same value is pushed
		// into the custom mesh materials below.
		this._widget.alpha = 0.01f;
		if (this.HoleMesh != null)
		{
			this.HoleMesh.material.SetFloat("_Alpha", this._widget.alpha);
			// In Unity, render queue 3400 comes after the standard transparent queue (3000), so
			// these meshes draw over ordinary transparent geometry.
			this.HoleMesh.material.renderQueue = 3400;
			this._holeTrans = this.HoleMesh.transform;
		}

		foreach (MeshRenderer mesh in this.MeshesForAlpha)
		{
			mesh.material.renderQueue = 3400;
		}
		
		this.SetMeshesAlpha();

		if (this.Skip != null)
		{			
			this.Skip.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows a given step instead of the controller's current one. It must be called before Start.
	/// It pairs the step with a brand-new TutorialChain, so every chain-type branch sees only that
	/// new chain's Type.
	/// </summary>
	public void SetStep(TutorialStep step)
	{
		this._step = step;
		this._chain = new TutorialChain();
		if (this.Skip != null)
		{
			this.Skip.gameObject.SetActive(false);
		}
	}

	void Start()
	{
		// If SetStep was not called, the chain and step come from the controller.
		if (this._step == null)
		{
			this._chain = TutorialController.Instance.GetCurrentChain();
			this._step = this._chain.GetCurrentStep();
		}

		this._step.InProgress = true;

		// Looks up the target before any layout is done. _target stays null when no object carries
		// the step's tag, and UpdatePositions keeps retrying each frame. Several branches below
		// dereference it directly.
		this.FindTarget();

		// An empty Alias means the step has no text, so the message background is hidden instead.
		if (this._step.Alias.Length > 0)
		{
			this.Message.Alias = this._step.Alias;
			if (this._step.MessageReplacement != null)
			{
				this.Message.Format(this._step.MessageReplacement);
			}

			// Line spacing goes into Margin for labels that need formatting, and into spacingY
			// otherwise.
			if (this.Message.NeedFormat)
			{
				this.Message.Margin = new Vector2(0, this._step.MessageLineSpacing);
			}
			else
			{
				this.Message.spacingY = this._step.MessageLineSpacing;
			}

			this.Message.transform.localPosition = this._step.MessagePos;

			// PivotX -1 measures the message position from the left screen edge, and PivotX 1
			// mirrors it from the right edge. With width 1280 and MessagePos.x 300, -1 gives x =
			// -340 and 1 gives x = 340.
			if (this._step.PivotX == -1)
			{
				int screenWidth = SelravexUIRoot.Instance.ScreenWidth;
				this.Message.transform.localPosition = new Vector2(screenWidth * -0.5f + this._step.MessagePos.x, this._step.MessagePos.y);
			}
			else if (this._step.PivotX == 1)
			{
				int screenWidth = SelravexUIRoot.Instance.ScreenWidth;
				this.Message.transform.localPosition = new Vector2(screenWidth * 0.5f - this._step.MessagePos.x, this._step.MessagePos.y);
			}

			if (this._step.Buttons != null && this._step.Buttons.Length > 0)
			{
				this.AddButtons(this._step.Buttons);
			}
		}
		else if (this.MessageBkg != null)
		{
			this.MessageBkg.gameObject.SetActive(false);
		}

		if (this._step.NeedArrow)
		{
			this.Arrow.transform.localEulerAngles = new Vector3(0, 0, this._step.ArrowAngle);
			
			if (this._step.ArrowFlipX)
			{
				this.Arrow.flip = UIBasicSprite.Flip.Horizontally;
				this.Arrow.pivot = UIWidget.Pivot.Right;
			}

			// Swapping the scale tween's from and to runs the arrow's scale animation backwards.
			// Update reverses the hole pulse phase for the same flag.
			if (this._step.ArrowFlipY)
			{
				TweenScale scale = this.Arrow.GetComponent<TweenScale>();
				Vector3 temp = scale.from;
				scale.from = scale.to;
				scale.to = temp;

			}

			// Cached so UpdatePositions can aim the arrow and Update can sync the hole pulse to
			// the arrow's motion.
			this._arrowPosTween = this.Arrow.GetComponent<TweenPosition>();
		}
		else
		{
			if (this.Arrow)
			{
				this.Arrow.gameObject.SetActive(false);
			}
		}

		if (this._step.GirlSuffix.Length > 0)
		{
			if (this._chain.Type == eTutorChain.TRAIN
				&& this._step.Type == eTutorStep.TRAIN)
			{
				// For TRAIN/TRAIN steps whose target is right of world x 0.5, the character and
				// message move to the mirrored side. The negated GirlPos and GirlFlipX are written
				// back into the step object itself.
				if (this._target.transform.position.x > 0.5f)
				{
					this._step.GirlPos.x = -this._step.GirlPos.x;
					this._step.GirlFlipX = true;
					this.Message.transform.localPosition = new Vector3(-this._step.MessagePos.x, this._step.MessagePos.y);
				}
			}

			// The prefab path is built as TutorialGirlPath + GirlSuffix + ".prefab". The result is
			// parented under Panel when it is set, otherwise under this object.
			this._girl = SelravexUtils.AddChild(this.Panel != null ? this.Panel.gameObject : this.gameObject, String.Format("{0}{1}.prefab", GlobalVars.TutorialGirlPath, this._step.GirlSuffix));
			
			this._girl.transform.localPosition = this._step.GirlPos;

			if (this._step.PivotX == -1)
			{
				int screenWidth = SelravexUIRoot.Instance.ScreenWidth;
				this._girl.transform.localPosition = new Vector2(screenWidth * -0.5f + this._step.GirlPos.x, this._step.GirlPos.y);
			}
			else if (this._step.PivotX == 1)
			{
				int screenWidth = SelravexUIRoot.Instance.ScreenWidth;
				this._girl.transform.localPosition = new Vector2(screenWidth * 0.5f - this._step.GirlPos.x, this._step.GirlPos.y);
			}

			if (this._step.GirlFlipX)
			{
				this._girl.transform.localScale = new Vector3(-1, 1);
			}

			// When the character sits left of the message, the bubble is mirrored. Its anchors
			// swap and change sign: left 20 and right -40 become left 40 and right -20.
			if (this._girl.transform.localPosition.x < this.Message.transform.localPosition.x)
			{
				this.MessageBkg.flip = UIBasicSprite.Flip.Horizontally;
				int left = this.MessageBkg.leftAnchor.absolute;
				this.MessageBkg.leftAnchor.absolute = -this.MessageBkg.rightAnchor.absolute;
				this.MessageBkg.rightAnchor.absolute = -left;
			}

			if (this._step.MessageFlipY && this.MessageBkg != null)
			{
				this.MessageBkg.spriteName = "text_bg_flipped";
			}
		}

		if (this._chain.Type == eTutorChain.INIT_MONEY && this._step.Type == eTutorStep.TEXT)
		{
			this.BlinkMessage.Format(Localization.Get("tutor_tap_txt").String);
		}
		else if (this._chain.Type == eTutorChain.INIT_MONEY && this._step.Type == eTutorStep.ACTION)
		{
			// Sets money to zero and then adds the old amount back, so the final count equals the
			// starting count but is reached through the add call.
			long money = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY);
			Globals.Instance.State.Resources.SetResourceCount(eCurrency.E_MONEY, 0).AddResourceCount(eCurrency.E_MONEY, money);
		}
		else if ((this._chain.Type == eTutorChain.WORLD_TOUR
				&& this._step.Type == eTutorStep.START_WT)
			|| (this._chain.Type == eTutorChain.SUBSTITUTION
				&& this._step.Type == eTutorStep.ACTION))
		{
			this.Message.Format(Globals.Instance.State.Team.UIName);
			this.MessageBkg.UpdateAnchors();
		}
		else if (this._chain.Type == eTutorChain.BUILD_FIELD
			&& this._step.Type == eTutorStep.CONSTRUCT_FIELD)
		{
			Building field = Globals.Instance.State.Buildings.Find(b => b.Name == "TrainingField");
			// The field is already built, so the whole chain is marked done and the next step is
			// shown. The return skips everything else in Start, including the listener
			// registration and the StitchDrawer setup.
			if (field.Level > 0)
			{
				this._chain.Done = true;
				this.StartCoroutine(this.ShowNextStep());
				return;
			}

			CenterMenu.Instance.CenterOnBuilding(this._target.GetComponent<MapBuildingImage>());
		}
		else if (this._chain.Type == eTutorChain.TRANSFER_BUY_SCOUT
				&& this._step.Type == eTutorStep.TRANSFER_BOOSTERS_MESSAGE)
		{
			this.Message.Margin = new Vector2(0, this._step.MessageLineSpacing);
			this.Message.overflowMethod = UILabel.Overflow.ShrinkContent;
			this.Message.height = 90;
			this.Message.width = 1000;
			this.Message.Format("booster_icon_big", Globals.Instance.State.Staff.Scouts.GetNextLevelUpgradePrice());
			SelravexUISprite sprite = this.Message.GetComponentInChildren<SelravexUISprite>();
			sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x, 8f);
		}
		else if (this._chain.Type == eTutorChain.NONE && this._step.Type == eTutorStep.USER_FEEDBACK)
		{
			this.Message.Margin = new Vector2(0, this._step.MessageLineSpacing);
			this.Message.overflowMethod = UILabel.Overflow.ShrinkContent;
			this.Message.height = 90 * 4;
			this.Message.width = 900;
			this.Message.Format("star");
		}
		else if (this._chain.Type == eTutorChain.COLLECT_XP)
		{
			Building field = Globals.Instance.State.Buildings.Find(b => b.Name == "TrainingField");
			// The chain is ended at once when UsedCapacityExperience is below the field's
			// HitPoints cast to int. Otherwise the camera centres on the field.
			if (field.UsedCapacityExperience < (int)field.Current.HitPoints)
			{
				this._chain.Done = true;
				this.StartCoroutine(this.ShowNextStep());
				return;
			}

			CenterMenu.Instance.CenterOnBuilding(field);
		}
		else if (this._chain.Type == eTutorChain.COLLECT_MONEY)
		{
			Building shop = Globals.Instance.State.Buildings.Find(b => b.Name == "Shop");
			if (shop.UsedCapacityMoney < (int)shop.Current.HitPoints)
			{
				this._chain.Done = true;
				this.StartCoroutine(this.ShowNextStep());
				return;
			}

			CenterMenu.Instance.CenterOnBuilding(shop);
		}
		else if (this._chain.Type == eTutorChain.BUILD_SHOP
			&& this._step.Type == eTutorStep.CONSTRUCT_SHOP)
		{
			Building shop = Globals.Instance.State.Buildings.Find(b => b.Name == "Shop");
			if (shop.Level > 0)
			{
				this._chain.Done = true;
				this.StartCoroutine(this.ShowNextStep());
				return;
			}

			// The shop is already upgrading, so the chain moves forward three steps at once before
			// the next step is shown.
			if (shop.Process == eBuildProcessType.E_UPGRADING)
			{
				this._chain.CurrentStepDone();
				this._chain.CurrentStepDone();
				this._chain.CurrentStepDone();
				CenterMenu.Instance.CenterOnBuilding(shop);
				this.StartCoroutine(this.ShowNextStep());
				return;
			}

			CenterMenu.Instance.CenterOnBuilding(shop);
		}
		else if (this._chain.Type == eTutorChain.BUILD_OFFICE)
		{
			Building office = Globals.Instance.State.Buildings.Find(b => b.Name == "Office");
			if (office.Level > 0)
			{
				this._chain.Done = true;
				this.StartCoroutine(this.ShowNextStep());
				return;
			}

			if (office.Process == eBuildProcessType.E_UPGRADING || this._step.Type == eTutorStep.ACTION)
			{
				CenterMenu.Instance.CenterOnBuilding(office);
			}
		}
		else if (this._chain.Type == eTutorChain.TRAIN
			&& this._step.Type == eTutorStep.TRAIN_BOOST)
		{
			// OnDestroy removes this PLAYER_TRAINING_END listener only for this same chain and
			// step pair.
			this.ScrollTableIfNeeded();
			EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END, this.OnTrainFinish);
		}
		else if (this._chain.Type == eTutorChain.TRAIN
			&& this._step.Type == eTutorStep.TALENT)
		{
			if (this._target != null)
			{
				Player player = this._target.GetComponent<PlayerTalent>().Player;
				// Moves the hole right by 0.032 per talent level. Talent 3 adds 0.096. The change
				// is stored into the step's HoleOffset.
				this._step.HoleOffset.x += 0.032f * (int)player.Talent;
			}
		}
		else if (this._chain.Type == eTutorChain.PVP
				&& this._step.Type == eTutorStep.CHOOSE_PVP)
		{
		}
		else if (this._chain.Type == eTutorChain.TRAIN
				&& this._step.Type == eTutorStep.SKILLS)
		{
			EventManager.Instance.addEventListener(InGameEvent.TUTORIAL_STEP_DONE, this.StepDone);
		}
		else if (this._chain.Type == eTutorChain.TRAIN
				 && this._step.Type == eTutorStep.SAVE_SKILLS)
		{
			EventManager.Instance.addEventListener(InGameEvent.TUTORIAL_STEP_DONE, this.StepDone);
			EventManager.Instance.addEventListener(InGameEvent.TUTORIAL_STEP_CANCEL, this.StepCancel);
			EventManager.Instance.addEventListener(InGameEvent.TUTORIAL_SHOW_ARROW, this.ShowArrow);
			// The arrow stays hidden until a TUTORIAL_SHOW_ARROW event calls ShowArrow.
			this.Arrow.gameObject.SetActive(false);
		}
		else if ((this._chain.Type == eTutorChain.TRANSFER_GIVE_BOOSTERS
					&& this._step.Trigger == eTutorTrigger.TRANSFER_UNLOCKED)
					|| (this._chain.Type == eTutorChain.TRANSFER_FINISH
					&& this._step.Type == eTutorStep.TRANSFER_ICON_FOCUS))
		{
			Building office = Globals.Instance.State.GetBuilding(eBuildingType.OFFICE);
			CenterMenu.Instance.CenterOnBuilding(office);
			CenterMenu.Instance.SelectBuilding(office, false);
		}
		else if (this._chain.Type == eTutorChain.CHOOSE_FORM
				&& this._step.Type == eTutorStep.STELLA_CLICK)
		{
			// Centres the camera 0.1 world units above the target.
			CenterMenu.Instance.CenterOnWorldPoint(this._targetTrans.position + new Vector3(0, 0.1f));
		}

		if (this._chain.Type == eTutorChain.SUBSTITUTION
			&& this._step.ContentSuffix == "StepSubstitution")
		{
			GameObject.FindWithTag("TutorialHand2").GetComponentInParent<BuilderShirt>().ShowOwerlay();
			GameObject.FindWithTag("TutorialHand1").GetComponentInParent<PlayersGridSmallCell>().ShowOwerlay();
		}

		// Substitution and initial-position steps react to hand, step-done and shirt-restored
		// events. While they run, the team list is locked to the tagged cells.
		if (TutorialController.Instance.IsSubstitution()
			|| TutorialController.Instance.IsInitPosition())
		{
			EventManager.Instance.addEventListener(InGameEvent.TUTORIAL_HAND_HIDE, this.HideHand);
			EventManager.Instance.addEventListener(InGameEvent.TUTORIAL_STEP_DONE, this.StepDone);
			EventManager.Instance.addEventListener(InGameEvent.TUTORIAL_SHIRT_RESTORED, this.ShirtRestored);
			GameObject hand1 = GameObject.FindWithTag("TutorialHand1");
			hand1.GetComponentInParent<PlayersGridSmallCell>().ShowOwerlay();

			this.DisableTeamListScroll();
		}
		else if (this._step.Type == eTutorStep.BUILDER_SCHEME
				|| this._step.Type == eTutorStep.START_WT
				|| this._step.Type == eTutorStep.SUBSTITUTION)
		{
			this.EnableTeamListScroll();
		}

		// The stitch line goes from the TutorialHand1 object to the TutorialHand2 object, so both
		// tags must exist whenever a StitchDrawer is assigned.
		if (this.StitchDrawer != null)
		{
			this.StitchDrawer.From = GameObject.FindWithTag("TutorialHand1").transform;
			this.StitchDrawer.To = GameObject.FindWithTag("TutorialHand2").transform;
			this.StitchDrawer.UpdatePositions();
		}
	}

	/// <summary>
	/// Works out the scroll offset that brings the bottom of the target's grid cell inside the clip
	/// area. For example, bounds min.y -500, clip height 600, clip y 0 and softness 10 give 500 -
	/// 300 + 0 + 10 = 210. A positive result springs the view there at strength 10. Otherwise the
	/// step's TweenDelay is set to 0, because no scroll wait is needed.
	/// </summary>
	private void ScrollTableIfNeeded()
	{	
		UIScrollView view = this._target.GetComponentInParent<UIScrollView>();
		UIWidget widget = this._target.GetComponentInParent<PlayersGridCell>().gameObject.GetComponent<UIWidget>();
		Bounds widgetBounds = widget.CalculateBounds(view.transform);

		Vector3 pos = view.transform.localPosition;
		pos.y = -widgetBounds.min.y - view.panel.baseClipRegion.w * 0.5f + view.panel.baseClipRegion.y + view.panel.clipSoftness.y;

		if (pos.y > 0)
		{
			SpringPanel.Begin(view.gameObject, pos, 10); 
		}
		else
		{
			this._step.TweenDelay = 0;
		}
	}

	private void ResetScrollPivot()
	{
		SelravexUIScrollView view = this._target.GetComponentInParent<SelravexUIScrollView>();
		// Pins the content pivot to the top-right and then snaps the view back to its start
		// position.
		view.contentPivot = UIWidget.Pivot.TopRight;
		view.ResetPosition();
	}
	
	void OnDestroy()
	{
		if (this._chain.Type == eTutorChain.TRAIN
			&& this._step.Type == eTutorStep.TRAIN_BOOST)
		{
			EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END, this.OnTrainFinish);
		}

		// These TUTORIAL_* listeners are removed whether or not a branch in Start added them.
		EventManager.Instance.removeEventListener(InGameEvent.TUTORIAL_HAND_HIDE, this.HideHand);
		EventManager.Instance.removeEventListener(InGameEvent.TUTORIAL_STEP_DONE, this.StepDone);
		EventManager.Instance.removeEventListener(InGameEvent.TUTORIAL_STEP_CANCEL, this.StepCancel);
		EventManager.Instance.removeEventListener(InGameEvent.TUTORIAL_SHIRT_RESTORED, this.ShirtRestored);
		EventManager.Instance.removeEventListener(InGameEvent.TUTORIAL_SHOW_ARROW, this.ShowArrow);
	}

	void Update()
	{
		// While shown, the end conditions are polled. While fading, the widget alpha is copied
		// into the mesh materials so they fade along with it.
		if (this._ready)
		{
			if (this._chain.Type == eTutorChain.BUILD_SHOP
				&& this._step.Type == eTutorStep.CONSTRUCT)
			{
				List<Building> shops = Globals.Instance.FindBuildingsWithType(eBuildingType.SHOP);
				foreach (Building shop in shops)
				{
					// The overlay hides once the shop named "Shop" reaches level 1.
					if (shop.Name == "Shop" && shop.Level == 1)
					{
						this.StartHideTween();
						CenterMenu.Instance.unselectBuilding();
						return;
					}
				}
			}
			else if (this._chain.Type == eTutorChain.BUILD_FIELD
					 && this._step.Type == eTutorStep.CONSTRUCT)
			{
				List<Building> fields = Globals.Instance.FindBuildingsWithType(eBuildingType.TRAINING_FIELD);
				foreach (Building field in fields)
				{
					if (field.Name == "TrainingField" && field.Level == 1)
					{
						this.StartHideTween();
						CenterMenu.Instance.unselectBuilding();
						return;
					}
				}
			}
			else if (this._chain.Type == eTutorChain.STARTER_PROMO)
			{
				PromoOffer offer = Globals.Instance.State.PromoManager.GetOffer(PromoType.THREE_KICKERS);
				if (offer != null) {
					// A promotion whose time has run out closes the overlay. A missing offer
					// leaves it open.
					if (offer.TimeLeft <= 0) {
						this.StartHideTween();
					}
				}
			}
			else if (this._chain.Type == eTutorChain.MINI_PACK_PROMO)
			{
				PromoOffer offer = Globals.Instance.State.PromoManager.GetOffer(PromoType.MINIPACK);
				if (offer != null) {
					if (offer.TimeLeft <= 0) {
						this.StartHideTween();
					}
				}
			}
		}
		else
		{
			if (this.HoleMesh != null)
			{
				this.HoleMesh.material.SetFloat("_Alpha", this._widget.alpha);
			}

			this.SetMeshesAlpha();
		}

		if (this.HoleMesh != null)
		{
			float scale = 0f;
			if (this._step.HolePulsating)
			{
				// With an arrow tween, the pulse follows the arrow. At tweenFactor 0 the scale is
				// HoleScale, and at factor 1 it is HoleScale × 1.1. ArrowFlipY reverses this.
				if (this._arrowPosTween != null)
				{
					if (!this._step.ArrowFlipY)
					{
						scale = Mathf.Lerp(this._step.HoleScale * this._scaleDelta, this._step.HoleScale, 1 - this._arrowPosTween.tweenFactor);
					}
					else
					{
						scale = Mathf.Lerp(this._step.HoleScale, this._step.HoleScale * this._scaleDelta, 1 - this._arrowPosTween.tweenFactor);
					}
				}
				else
				{
					// Without an arrow, a local timer runs the pulse. With HoleScale 2 and
					// _pulseDir true, 0.4 s into the cycle gives lerp(2.2, 2, 0.5) = 2.1.
					this._pulseTimeCurrent += Time.deltaTime;

					if (this._pulseTimeCurrent >= this._pulseTime)
					{
						this._pulseTimeCurrent = 0;
						this._pulseDir = !this._pulseDir;
					}

					if (this._pulseDir)
					{
						scale = Mathf.Lerp(this._step.HoleScale * this._scaleDelta, this._step.HoleScale, this._pulseTimeCurrent / this._pulseTime);
					}
					else
					{
						scale = Mathf.Lerp(this._step.HoleScale, this._step.HoleScale * this._scaleDelta, this._pulseTimeCurrent / this._pulseTime);
					}
				}
			}
			else
			{
				scale = this._step.HoleScale;
			}

			float scaleX = 1;
			// HoleScaleX gives the X size relative to HoleScale. With AdjustHoleScaleXToAspect,
			// the factor is 0.75 × width / height, which is 1 at 4:3. At 1920×1080 it is about
			// 1.333, so HoleScaleX 3 with HoleScale 2 gives scaleX 1.5 × 1.333 = 2.
			if (this._step.HoleScaleX != 0)
			{
				scaleX = this._step.HoleScaleX / this._step.HoleScale;
				if (this._step.AdjustHoleScaleXToAspect)
				{
					scaleX *= 0.75f * SelravexUIRoot.Instance.ScreenWidth / SelravexUIRoot.Instance.ScreenHeight;
				}
			}

			this._holeTrans.localScale = new Vector3(scale * scaleX, scale, 1);

			if (this._step.Type == eTutorStep.INIT_POSITION)
			{
				// For INIT_POSITION, the second highlight mesh copies the hole's scale.
				this.MeshesForAlpha[0].transform.localScale = this._holeTrans.localScale;
			}
		}

		this.UpdatePositions();
	}

	/// <summary>
	/// Click handlers run in the order they were added, so info.Callback runs before
	/// OnMessageButtonClick destroys the dialog and advances the chain.
	/// </summary>
	private void AddButtons(ButtonInfo[] buttons)
	{
		foreach (ButtonInfo info in buttons)
		{
			DialogButton button = Utils.CreateDialogButton();
			button.Label.Alias = info.Alias;
			button.Type = info.Type;
			if (info.AdjustWidthToLabel)
			{
				button.AdjustWidthToLabel(40, 300);
			}

			EventDelegate.Add(button.Button.onClick, info.Callback);
			EventDelegate.Add(button.Button.onClick, this.OnMessageButtonClick);

			// Parented under the table with the local transform reset, so Reposition can lay the
			// buttons out.
			Transform T = button.transform;
			
			T.parent = this.ButtonsTable.transform;
			T.localPosition = Vector3.zero;
			T.localRotation = Quaternion.identity;
			T.localScale = Vector3.one;

			button.gameObject.layer = this.ButtonsTable.gameObject.layer;
			button.gameObject.BringForward();
		}

		this.ButtonsTable.Reposition();
		// Moves the bubble's bottom edge down by 200 units to make room for the button row.
		this.MessageBkg.bottomAnchor.absolute -= 200;
	}

	void OnClick()
	{
		if (this._ready)
		{
			// Steps that need no object click close on any tap. START_WT also passes the tap to
			// the target when it lands on it.
			if (!this._step.ObjectNeedClick)
			{
				this.StartHideTween();
				if (this.IsHitTarget()
					&& this._chain.Type == eTutorChain.WORLD_TOUR
					&& this._step.Type == eTutorStep.START_WT)
				{
					this._target.SendMessage("OnClick");
				}
			}
			else
			{
				// CHOOSE_FORM is handled through OnPress and OnDrag, so taps do nothing here.
				if (this._chain.Type == eTutorChain.CHOOSE_FORM
					&& this._step.Type == eTutorStep.CHOOSE_FORM)
				{
					return;
				}

				if (!this._step.CloseOnButtons
					&& this.IsHitTarget())
				{
					// && binds tighter than ||, so the MATCH_CENTER case applies under any chain.
					// These cases close the dialog and advance the chain at once, without a fade.
					// TRAIN_BOOST keeps the overlay until OnTrainFinish.
					if (this._chain.Type == eTutorChain.WORLD_TOUR
						&& this._step.Type == eTutorStep.PLAY_WT
						|| this._chain.Type == eTutorChain.PVP
						&& (this._step.Type == eTutorStep.CHOOSE_PVP
						    || this._step.Type == eTutorStep.BUILDER_PVP)
						|| this._chain.Type == eTutorChain.CHAMPIONSHIP
						&& this._step.Type == eTutorStep.BUILDER_CHAMPIONSHIP
						|| this._step.Type == eTutorStep.MATCH_CENTER)
					{
						this.Dialog.DestroyDialog();
						this._chain.CurrentStepDone();
					}
					else if (!(this._chain.Type == eTutorChain.TRAIN
						&& this._step.Type == eTutorStep.TRAIN_BOOST))
					{
						this.StartHideTween();
					}

					this._target.SendMessage("OnClick");
					if (this._chain.Type == eTutorChain.BUILD_STADIUM
						&& this._step.Type == eTutorStep.CONSTRUCT
						|| this._chain.Type == eTutorChain.BUILD_SHOP
						&& this._step.Type == eTutorStep.CONSTRUCT
						|| this._chain.Type == eTutorChain.BUILD_FIELD
						&& this._step.Type == eTutorStep.CONSTRUCT
						|| this._chain.Type == eTutorChain.BUILD_OFFICE
						&& this._step.Type == eTutorStep.CONSTRUCT)
					{
						CenterMenu.Instance.unselectBuilding();
					}
					else if (this._chain.Type == eTutorChain.TRAIN
							 && this._step.Type == eTutorStep.TRAIN)
					{
						// Ticks the target's ActionButton timer once with a null argument, right
						// after the click has been passed on.
						this._target.GetComponentInParent<ActionButton>().OnTimerTick(null);
					}
				}
			}
		}
	}

	public void OnTrainFinish(ExtentionBehaviour.CallEventArgs arg)
	{
		this.StartHideTween();
	}

	void OnDrag(Vector2 delta)
	{
		if (this._ready
			&& this._chain.Type == eTutorChain.CHOOSE_FORM
			&& this._step.Type == eTutorStep.CHOOSE_FORM)
		{
			// Drags are passed on only when the press did not begin on the overlay.
			if (!this._StartOnOverlay)
			{
				this._target.SendMessage("OnDrag", delta);
			}
		}
	}

	void OnPress(bool pressed)
	{
		if (this._ready
			&& this._chain.Type == eTutorChain.CHOOSE_FORM
			&& this._step.Type == eTutorStep.CHOOSE_FORM)
		{
			if (pressed)
			{
				// The overlay hit test runs only on press-down. The result then applies to the
				// matching release too.
				this._StartOnOverlay = this.IsHitOverlay();
			}

			if (this._StartOnOverlay)
			{
				return;
			}

			this.Hand.GetComponent<TweenAlpha>().PlayForward();
			this._target.SendMessage("OnPress", pressed);
			if (!pressed && !this._StartOnOverlay)
			{
				this.StartHideTween();
			}
		}
	}

	public void StartShowTween(bool first)
	{
		// The first step waits 1 second. Later steps wait for the step's TweenDelay, which
		// ScrollTableIfNeeded sets to 0 when no scroll is needed.
		if (first)
		{
			this.Tween.delay = 1f;
		}
		else
		{
			this.Tween.delay = this._step.TweenDelay;
		}
		
		this.Tween.PlayForward();
	}

	/// <summary>
	/// This sets _ready to false right away, so no further clicks or drags are forwarded during the
	/// fade. For a lone step (its chain is NONE, as for the feedback message) the step is not
	/// marked done here; the button callback does that instead.
	/// </summary>
	public void StartHideTween()
	{
		// OnEndTweenEnd runs when the reverse fade finishes, and it decides what happens after
		// this step.
		this.Tween.AddOnFinished(this.OnEndTweenEnd);
		this.Tween.delay = 0;
		this.Tween.PlayReverse();
		this._ready = false;
		if (this._chain.Type == eTutorChain.NONE)
		{
			return;
		}

		// The chained step is marked done before the fade ends, so it is already done by the time
		// OnEndTweenEnd and ShowNextStep run.
		this._chain.CurrentStepDone();
	}

	public void OnStartTweenEnd()
	{
		// Removes the delegate that matches this method, so it does not also fire when the hide
		// fade finishes.
		this.Tween.RemoveOnFinished(new EventDelegate(this.OnStartTweenEnd));
		this._ready = true;
		if (this.HoleMesh != null)
		{
			this.HoleMesh.material.SetFloat("_Alpha", this._widget.alpha);
		}

		this.SetMeshesAlpha();

		// Turns off modality once the overlay is fully visible.
		this.Dialog.Modal = false;
	}

	/// <summary>
	/// Runs after the fade-out. It opens follow-up dialogs for certain chain and step pairs, then
	/// picks how the next step is reached: on a construction event, after a resource effect, or at
	/// once.
	/// </summary>
	public void OnEndTweenEnd()
	{
		if (this._chain.Type == eTutorChain.CHOOSE_COMMAND
			&& this._step.Type == eTutorStep.TEXT)
		{
			ChooseCommandDialog.Show();
		}

		if (this._chain.Type == eTutorChain.CHOOSE_FORM
			&& this._step.Type == eTutorStep.TEXT)
		{
			ChooseFormDialog.Show();
		}

		if (this._chain.Type == eTutorChain.WT_FIRST_WIN
			&& this._step.Type == eTutorStep.END_WT)
		{
			SelravexUIRoot.Instance.GetModuleComponent<WTTournamentDialog>().DestroyDialog();
		}

		if (this._chain.Type == eTutorChain.WORLD_TOUR
			&& this._step.Type == eTutorStep.VIEWER)
		{
			TimeController.Instance.Pause = false;
		}

		if ((this._chain.Type == eTutorChain.ACHIEVED_REWARD
			|| this._chain.Type == eTutorChain.OFFICE_ACHIEVEMENT_REWARD)
			&& this._step.Type == eTutorStep.CLAIM_REWARD
			|| this._chain.Type == eTutorChain.BUILD_OFFICE
			&& this._step.Type == eTutorStep.CONSTRUCT_OFFICE)
		{
			QuestsDialog dialog = SelravexUIRoot.Instance.GetModuleComponent<QuestsDialog>();
			if (dialog != null)
			{
				dialog.DestroyDialogNow();
			}
		}

		if (this._chain.Type == eTutorChain.TRAIN
			&& this._step.Type == eTutorStep.TALENT)
		{
			Player player = this._target.GetComponent<PlayerTalent>().Player;
			// A player who already has skill points skips one more step of the chain.
			if (player.SkillPoints > 0)
			{
				this._chain.CurrentStepDone();
			}
		}

		// Construction steps do not show the next step here. OnConstructionComplete waits for
		// BUILDING_UPGRADE_END for the matching building type.
		if (this._chain.Type == eTutorChain.BUILD_STADIUM
			&& this._step.Type == eTutorStep.CONSTRUCT)
		{
			this._buildingToWaitFor = eBuildingType.STADIUM;
			EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_END, this.OnConstructionComplete);
		}
		else if (this._chain.Type == eTutorChain.BUILD_FIELD
			&& this._step.Type == eTutorStep.CONSTRUCT)
		{
			this._buildingToWaitFor = eBuildingType.TRAINING_FIELD;
			EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_END, this.OnConstructionComplete);
		}
		else if (this._chain.Type == eTutorChain.BUILD_SHOP
			&& this._step.Type == eTutorStep.CONSTRUCT)
		{
			this._buildingToWaitFor = eBuildingType.SHOP;
			EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_END, this.OnConstructionComplete);
		}
		else if (this._chain.Type == eTutorChain.BUILD_OFFICE
			&& this._step.Type == eTutorStep.CONSTRUCT)
		{
			this._buildingToWaitFor = eBuildingType.OFFICE;
			EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_END, this.OnConstructionComplete);
		}
		else if(this._chain.Type == eTutorChain.RESOURCES)
		{
			// Waits for the resource bubble's effect to finish before showing the next step.
			this.StartCoroutine(this.ShowNextStep(this._target.GetComponentInParent<ResourceBubble>().EffectDuration));
		}
		else
		{
			this.StartCoroutine(this.ShowNextStep());
		}
	}

	private void OnConstructionComplete(ExtentionBehaviour.CallEventArgs obj)
	{
		Building building = obj.Content as Building;
		// Upgrade events for other building types are ignored. On a match, the next step is shown
		// and this listener removes itself.
		if (building.Type == this._buildingToWaitFor)
		{
			this.StartCoroutine(this.ShowNextStep());
			EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_END, this.OnConstructionComplete);
			this._buildingToWaitFor = eBuildingType.NONE;
		}
	}

	private void OnMessageButtonClick()
	{
		this.Dialog.DestroyDialog();
		this._chain.CurrentStepDone();
	}

	/// <summary>
	/// Checks once at the end of each frame until UIRoot11x11.MountingInProcess clears, then tears
	/// down this dialog.
	/// </summary>
	private IEnumerator ShowNextStep()
	{
		while (UIRoot11x11.MountingInProcess)
		{
			yield return new WaitForEndOfFrame();
		}

		this.Dialog.DestroyDialog();
		// Clears the tag, so tag lookups made while this object still exists no longer find it.
		this.gameObject.tag = "Untagged";

		// A null current chain ends the flow here. A FINISH chain fires the MAIN_GUI trigger
		// instead of opening another tutorial dialog.
		if (this._step.ShowNext)
		{
			TutorialChain chain = TutorialController.Instance.GetCurrentChain();
			if (chain != null)
			{
				if (chain.Type == eTutorChain.FINISH)
				{
					TutorialController.Instance.OnTrigger(eTutorTrigger.MAIN_GUI);
				}
				else
				{
					TutorialDialog.Show(false);
				}
			}
		}
	}

	/// <summary>
	/// Waits the given number of seconds, then starts the frame-waiting version.
	/// </summary>
	private IEnumerator ShowNextStep(float delay)
	{
		yield return new WaitForSeconds(delay);
		this.StartCoroutine(this.ShowNextStep());
	}

	public void UpdatePositions()
	{
		// Until the target exists, each call only retries the tag lookup, and no layout happens.
		if (this._target == null)
		{
			this.FindTarget();
			return;
		}

		if (this._targetOldPos == this._targetTrans.position)
		{
			return;
		}

		if (this.HoleMesh != null)
		{
			if (this._chain.Type == eTutorChain.INIT_MONEY
				&& this._step.Type == eTutorStep.ACTION)
			{
				Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(this._targetTrans);
				// Centres the hole horizontally on the target's widget bounds. Screen.width and
				// Screen.height are ints, so the scale uses integer division: 50 × 1920 / 1080 =
				// 88.
				this._step.HoleOffset = new Vector3(bounds.center.x - this._targetTrans.position.x, this._step.HoleOffset.y);
				this._step.HoleScale = 50 * Screen.width / Screen.height;
			}

			if (this._chain.Type == eTutorChain.ROLES_TAB
				|| this._chain.Type == eTutorChain.TACTIC_TAB)
			{
				Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(this._targetTrans);
				// Tab steps centre the hole on the widget bounds on both axes.
				this._step.HoleOffset = new Vector3(bounds.center.x - this._targetTrans.position.x, bounds.center.y - this._targetTrans.position.y);
			}

			this._holeTrans.position = this._targetTrans.position + this._step.HoleOffset;

			if (this._arrowPosTween != null)
			{
				// The arrow moves from the hole's local position plus ArrowOffset to that point
				// plus ArrowDelta, and is rebuilt whenever the target moves.
				this._arrowPosTween.from = this._holeTrans.localPosition + this._step.ArrowOffset;
				this._arrowPosTween.to = this._arrowPosTween.from + this._step.ArrowDelta;
			}
		}
		else if (this._step.NeedArrow && this._arrowPosTween != null)
		{
			// Without a hole, the arrow path is placed in the arrow parent's local space around
			// the target.
			this._arrowPosTween.from = this.Arrow.parent.transform.InverseTransformPoint(this._targetTrans.position) + this._step.ArrowOffset;
			this._arrowPosTween.to = this._arrowPosTween.from + this._step.ArrowDelta;
		}

		if (this.HandPosTween != null)
		{
			this.SetHandPosTween();
		}

		if (this.HandCirclePos != null)
		{
			this.SetHandCirclePosTween();
		}

		if (this.StitchDrawer != null)
		{
			this.StitchDrawer.UpdatePositions();
		}

		if (this._step.Type == eTutorStep.INIT_POSITION)
		{
			// The first mesh follows TutorialHand2. The second spans the gap between the hole's
			// right edge and the first mesh's left edge. For hole max x 1 and mesh min x 3, it is
			// centred at x 2 with width 2. From scale 1 and width 0.5, its X scale becomes 4.
			this.MeshesForAlpha[0].transform.position = GameObject.FindWithTag("TutorialHand2").transform.position;
			Transform traf = this.MeshesForAlpha[1].transform;
			traf.position = new Vector2((this.HoleMesh.bounds.max.x + this.MeshesForAlpha[0].bounds.min.x) * 0.5f, 0);
			float delta = Mathf.Abs(this.MeshesForAlpha[0].bounds.min.x - this.HoleMesh.bounds.max.x);
			traf.localScale = new Vector3(delta / this.MeshesForAlpha[1].bounds.size.x, traf.localScale.y, 1);
		}

		this._targetOldPos = this._targetTrans.position;
	}

	public void OnCloseClick()
	{
		// With no team yet, the team choice dialog opens before the tutorial is skipped.
		if (Globals.Instance.State.Team.TeamList.Count == 0)
		{
			ChooseCommandDialog.Show();
		}

		TutorialController.Instance.Skip();
		long money = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY);
		// The same zero-then-add money step used by INIT_MONEY, applied when the tutorial is
		// skipped.
		Globals.Instance.State.Resources.SetResourceCount(eCurrency.E_MONEY, 0).AddResourceCount(eCurrency.E_MONEY, money);
		SoundManager.Instance.PlayFX(GlobalVars.SoundCloseClick);
		this.Dialog.DestroyDialog();
	}

	private bool IsHitOverlay()
	{
		// RaycastAll returns every collider along the ray, so an overlay behind other colliders
		// still counts.
		RaycastHit[] hits = Physics.RaycastAll(UICamera.currentRay);
		foreach (RaycastHit hit in hits)
		{
			if (hit.collider.gameObject.CompareTag("TutorialOverlay"))
			{
				return true;
			}
		}

		return false;
	}

	private bool IsHitTarget()
	{
		// Compares each hit collider's object with _target. A hit on a child collider of the
		// target does not match.
		RaycastHit[] hits = Physics.RaycastAll(UICamera.currentRay);
		foreach (RaycastHit hit in hits)
		{
			if (hit.collider.gameObject == this._target)
			{
				return true;
			}
		}

		return false;
	}

	private void FindTarget()
	{
		// ObgectTag is the step's tag name. If nothing has that tag, _target becomes null and
		// _targetTrans keeps its old value.
		this._target = GameObject.FindGameObjectWithTag(this._step.ObgectTag);
		if (this._target)
		{
			this._targetTrans = this._target.transform;
		}
	}

	private void HideHand(ExtentionBehaviour.CallEventArgs arg)
	{
		// Sets the hand alpha to 0 and stops its running alpha tweens, so the hand stays hidden.
		TweenAlpha[] tweens = this.Hand.GetComponents<TweenAlpha>();
		this.Hand.alpha = 0;
		foreach (TweenAlpha tween in tweens)
		{
			if (tween.enabled)
			{
				tween.enabled = false;
			}
		}
	}

	private void ShirtRestored(ExtentionBehaviour.CallEventArgs arg)
	{
		if (this.Hand)
		{
			if (this.HandPosTween != null)
			{
				this.SetHandPosTween();
				this.HandPosTween.ResetToBeginning();
				this.HandPosTween.PlayForward();
			}

			if (this.HandCirclePos != null)
			{
				this.SetHandCirclePosTween();
				this.HandCirclePos.ResetToBeginning();
				this.HandCirclePos.PlayForward();
			}

			if (TutorialController.Instance.IsInitPosition())
			{
				// Assumes the hand carries at least two TweenAlpha components and restarts the
				// second one in GetComponents order.
				this.Hand.GetComponents<TweenAlpha>()[1].ResetToBeginning();
				this.Hand.GetComponents<TweenAlpha>()[1].PlayForward();
			}
			else if (TutorialController.Instance.IsSubstitution())
			{
				// For substitution, the first alpha tween plays in reverse.
				this.Hand.GetComponent<TweenAlpha>().PlayReverse();
			}
		}
	}

	private void StepDone(ExtentionBehaviour.CallEventArgs arg)
	{
		// One-shot: both listeners are removed after the first event. A substitution step also
		// unlocks the team list again.
		this.StartHideTween();
		EventManager.Instance.removeEventListener(InGameEvent.TUTORIAL_STEP_DONE, this.StepDone);
		EventManager.Instance.removeEventListener(InGameEvent.TUTORIAL_SHIRT_RESTORED, this.ShirtRestored);
		if (this._chain.Type == eTutorChain.SUBSTITUTION
			&& this._step.Type == eTutorStep.SUBSTITUTION)
		{
			this.EnableTeamListScroll();
		}
	}

	private void StepCancel(ExtentionBehaviour.CallEventArgs arg)
	{
		// Goes back to the previous step, clears its Done flag and reopens the dialog.
		// ShowNextStep then reads ShowNext from that earlier step.
		this._step = this._chain.GetPrevStep();
		this._step.Done = false;
		EventManager.Instance.removeEventListener(InGameEvent.TUTORIAL_STEP_CANCEL, this.StepCancel);
		this.StartCoroutine(this.ShowNextStep());
	}

	private void ShowArrow(ExtentionBehaviour.CallEventArgs arg)
	{
		// One-shot: the listener is removed before the arrow is shown.
		EventManager.Instance.removeEventListener(InGameEvent.TUTORIAL_SHOW_ARROW, this.ShowArrow);
		this.Arrow.gameObject.SetActive(true);
	}

	private void SetHandPosTween()
	{
		Vector3 pos = GameObject.FindWithTag("TutorialHand2").transform.position;
		// The hand path runs from TutorialHand1 to TutorialHand2, with both points in the hand
		// parent's local space.
		this.HandPosTween.to = this.Hand.parent.transform.InverseTransformPoint(pos);
		pos = GameObject.FindWithTag("TutorialHand1").transform.position;
		this.HandPosTween.from = this.Hand.parent.transform.InverseTransformPoint(pos);

		// Toggles the tween when needed so it always ends up playing forward.
		if (this.HandPosTween.direction != AnimationOrTween.Direction.Forward)
		{
			this.HandPosTween.Toggle();
		}
	}

	private void SetHandCirclePosTween()
	{
		Vector3 pos = GameObject.FindWithTag("TutorialHand1").transform.position;
		// Both end points are raised 100 units above the tagged objects before being passed to the
		// circle tween.
		pos = this.Hand.parent.transform.InverseTransformPoint(pos) + new Vector3(0, 100);

		Vector3 pos2 = GameObject.FindWithTag("TutorialHand2").transform.position;
		pos2 = this.Hand.parent.transform.InverseTransformPoint(pos2) + new Vector3(0, 100);
		
		this.HandCirclePos.UpdateData(pos, pos2);
	}

	private void DisableTeamListScroll()
	{
		GameObject hand1 = GameObject.FindWithTag("TutorialHand1");
		// Locks the list: scrolling stops and every cell's ShirtInteraction is turned off. Shirt
		// interaction is kept only when either tag matches. Afterwards, the TutorialHand1 cell's
		// ShirtInteraction is turned back on.
		hand1.GetComponentInParent<PlayersGridScript>().ScrollView.enabled = false;

		PlayersGrid playerGrid = hand1.GetComponentInParent<PlayersGrid>();
		foreach (PlayersGridCell cell in playerGrid.Cells)
		{
			cell.ShirtInteraction.enabled = false;
			if (cell.Avatar.tag != "TutorialHand1" && cell.ShirtInteraction.Shirt.Avatar.tag != "TutorialHand2")
			{
				cell.ShirtInteraction.Shirt.InteractionEnabled = false;
			}
		}

		hand1.GetComponentInParent<PlayersGridCell>().ShirtInteraction.enabled = true;
	}

	private void EnableTeamListScroll()
	{
		GameObject hand1 = GameObject.FindWithTag("TutorialHand1");
		// Reverses the lock for every cell without checking tags.
		hand1.GetComponentInParent<PlayersGridScript>().ScrollView.enabled = true;

		PlayersGrid playerGrid = hand1.GetComponentInParent<PlayersGrid>();
		foreach (PlayersGridCell playerGridCell in playerGrid.Cells)
		{
			playerGridCell.ShirtInteraction.enabled = true;
			playerGridCell.ShirtInteraction.Shirt.InteractionEnabled = true;
		}
	}

	private void ShowSpecialistsDialog()
	{
		SpecialistsDialog.Show();
	}

	private void SetMeshesAlpha()
	{
		// Copies the current widget alpha into every mesh material's "_Alpha".
		foreach (MeshRenderer mesh in MeshesForAlpha)
		{
			mesh.material.SetFloat("_Alpha", this._widget.alpha);
		}
	}
}
