/*
 * Runs the in-game tutorial from one persistent singleton. Awake builds every chain and its steps
 * in code, in two lists: an ordered list played strictly in sequence, and a list of conditional
 * chains that stay idle until game state activates them. GetCurrentChain is the one place every
 * query and action reads. The first unfinished ordered chain wins, and only after all of them are
 * Done does the first Active conditional chain take over. OnTrigger advances the current step and
 * opens TutorialDialog, while EventManager events re-run CheckTutorSteps, which starts at most one
 * conditional chain per check and uses _currentMultichain to hold back chains of other groups
 * while a group is part done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mobile11x11;
using selrizo;

/// <summary>
/// A single instance is kept across scene loads, and all tutorial progress lives in its fields and
/// in the TutorialChain objects it creates.
/// </summary>
public class TutorialController: MonoBehaviourSingleton<TutorialController>{
    /// <summary>
    /// Chains played in list order. GetCurrentChain returns the first one not Done, so the order of
    /// Add calls in Awake is the tutorial's order, and IsFirstStep treats index 0 as the start of
    /// the whole tutorial.
    /// </summary>
    List<TutorialChain> _chains;
    /// <summary>
    /// Chains that stay idle until something sets Active: OnTrigger, CheckTutorStepCor,
    /// ProgressUpdateCallback or CheckPvPMatchChain. They count only after every chain in _chains
    /// is Done, and then the first Active one in list order is current.
    /// </summary>
    List<TutorialChain> _chainsByCondition;
    /// <summary>
    /// The multichain group that CheckMultichains last found part done. NONE means no group is in
    /// progress, and CheckMultichain then lets any gated chain through.
    /// </summary>
    eTutorMultiChain _currentMultichain;
    /// <summary>
    /// Set by Skip, and true only when every chain in both lists reports Done afterwards. Once
    /// true, ProgressUpdateCallback ignores server progress.
    /// </summary>
    bool _skipped;
    /// <summary>
    /// Single slot for the trigger deferred by OnTriggerAfterHealDialogs. A second deferral before
    /// the heal dialogs close overwrites the first.
    /// </summary>
    eTutorTrigger _triggerAfterHealDialogs;

    public TutorialController(): base(false){}

    /// <summary>
    /// Returns the list itself, not a copy, so callers see the same chain objects GetCurrentChain
    /// walks. Conditional chains are not part of it.
    /// </summary>
    public List<TutorialChain> Chains { get{ return  _chains; } }

    /// <summary>
    /// Restores saved progress by marking Done each chain whose enum name appears in
    /// profile.tutorials. Enum.Parse throws ArgumentException for a string that is not an
    /// eTutorChain member name. A valid member with no chain built in Awake comes back as null from
    /// ChainForType and is skipped. The lists are filled in Awake, so this must run after Awake or
    /// nothing is marked.
    /// </summary>
    public void InitFromProfile(DetailedProfile profile){
        foreach(string c in profile.tutorials){
            TutorialChain t = ChainForType((eTutorChain)System.Enum.Parse(typeof( eTutorChain ), c));
            if (t != null) {
                t.Done = true;
            }
        }
        // Runs after the Done flags are set because it reads them. Example: a profile listing only
        // TRANSFER_GIVE_BOOSTERS leaves that TRANSFER group part done, so TRANSFER becomes the
        // current multichain.
        CheckMultichains();
    }

    /// <summary>
    /// Builds all chains once and subscribes the event handlers. Step fields left unset keep
    /// TutorialStep's own defaults. Within a chain, steps play in AddStep order. A step that sets
    /// Trigger opens its dialog only when OnTrigger receives that same trigger while the step is
    /// current.
    /// </summary>
    void Awake()
    {
        // Keeps the controller, and so every chain's progress, alive across Unity scene loads.
        DontDestroyOnLoad(gameObject);

        _chains = new List<TutorialChain>();
        _chainsByCondition = new List<TutorialChain>();

        //Init Money Chain
        TutorialChain chain = new TutorialChain();
        // The first chain in _chains, which IsFirstStep compares against. IsInitMoney is true only
        // while this chain's ACTION step, the second one, is current.
        chain.Type = eTutorChain.INIT_MONEY;

        TutorialStep step = new TutorialStep();
        step.ContentSuffix = "StepFirst";
        step.Alias = "tutor_hello_txt";
        step.MessagePos = new Vector3(-438, 381);
        step.TweenDelay = 0;
        step.GirlSuffix = "GirlOffice1";
        step.GirlPos = new Vector3(561f, -205f);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.ACTION;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_money_txt";
        step.MessagePos = new Vector3(-314, 350);
        step.ObgectTag = "TutorialMoney";
        step.ObjectNeedClick = false;
        step.HoleScale = 50;
        step.TweenDelay = 0;
        step.GirlSuffix = "GirlOffice0";
        step.GirlPos = new Vector3(451f, -149f);
        chain.AddStep(step);

        _chains.Add(chain);

        //Build Stadium Chain
        chain = new TutorialChain();
        // This chain ends with two steps tagged TutorialBuild and TutorialConstructMoney.
        // BUILD_FIELD and BUILD_SHOP end with the same pair unchanged, and BUILD_OFFICE ends with
        // it plus text on the first, so a change to this build flow has to be repeated in all four
        // chains.
        chain.Type = eTutorChain.BUILD_STADIUM;

        step = new TutorialStep();
        step.Type = eTutorStep.ACTION;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialStadium";
        step.HoleScale = 100;
        step.HoleOffset = new Vector3(-0.55f, 1.05f);
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowFlipY = true;
        step.ArrowAngle = 45.0f;
        step.ArrowOffset = new Vector3(-180.0f, -80.0f);
        step.ArrowDelta = new Vector3(-50.0f, -50.0f);
        step.GirlSuffix = "GirlBuilder0";
        step.GirlPos = new Vector3(451f, -149f);
        step.Alias = "tutor_stadium";
        step.MessagePos = new Vector3(-314, 370);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.ACTION;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialBuild";
        step.HoleScale = 50;
        step.NeedArrow = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.CONSTRUCT;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialConstructMoney";
        step.HoleScale = 85;
        step.NeedArrow = true;
        chain.AddStep(step);

        _chains.Add(chain);

        //Choose Command Chain
        chain = new TutorialChain();
        // Ends with a NONE step. OnTrigger completes a NONE step without a dialog when its Trigger
        // matches, then re-enters itself so the next step or chain can answer the same trigger.
        chain.Type = eTutorChain.CHOOSE_COMMAND;

        step = new TutorialStep();
        step.ContentSuffix = "StepText";
        step.Alias = "tutor_command_txt";
        step.MessagePos = new Vector3(-218, 381);
        step.ShowNext = false;
        step.GirlSuffix = "GirlOffice0";
        step.GirlPos = new Vector3(539f, -149f);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.NONE;
        chain.AddStep(step);

        _chains.Add(chain);

        //Choose Form Chain
        chain = new TutorialChain();
        // The CHOOSE_COLOR and CHOOSE_FORM_SAVE steps are driven by calls from the form screen
        // rather than by triggers. ColorClicked, ColorPicked and ChooseFormClosed test for exactly
        // these step types.
        chain.Type = eTutorChain.CHOOSE_FORM;

        step = new TutorialStep();
        step.Type = eTutorStep.STELLA_CLICK;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialStella";
        step.Alias = "tutor_form_txt";
        step.MessagePos = new Vector3(-451, 451);
        step.GirlSuffix = "GirlOffice1";
        step.GirlPos = new Vector3 (539f, -149f);
        step.HoleScale = 35f;
        step.HoleOffset = new Vector2 (-0.025f, -0.005f);
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-130, 130);
        step.ArrowDelta = new Vector3(50, -50);
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepChooseForm";
        step.ObgectTag = "TutorialScroll";
        step.Type = eTutorStep.CHOOSE_FORM;
        step.HoleScale = 22f;
        step.HolePulsating = false;
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepNonBlocked";
        step.ObgectTag = "TutorialColor";
        step.Type = eTutorStep.CHOOSE_COLOR;
        step.NeedArrow = true;
        step.ArrowOffset = new Vector3(110, 110);
        step.TweenDelay = 0;
        step.ShowNext = false;
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepNonBlocked";
        step.ObgectTag = "TutorialSave";
        step.Type = eTutorStep.CHOOSE_FORM_SAVE;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-250, 160, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        step.ShowNext = false;
        step.TweenDelay = 0;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.NONE;
        chain.AddStep(step);

        _chains.Add(chain);

        //World Tour Chain
        chain = new TutorialChain();
        // The longest ordered chain, and several outside queries depend on its step types.
        // IsWorldTour covers the whole chain, IsInitPosition the INIT_POSITION step and
        // NeedTutorInViewer the VIEWER step. SkipToTourTable and SkipToBuilder jump forward inside
        // it.
        chain.Type = eTutorChain.WORLD_TOUR;

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_wt_mob_txt";
        step.MessagePos = new Vector3(488, 207);
        step.GirlSuffix = "GirlFun0";
        step.ObgectTag = "TutorialMatch";
        step.Type = eTutorStep.MATCH_CENTER;
        step.HoleScale = 80;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-160, 160);
        step.ArrowDelta = new Vector3(50, -50);
        step.ShowNext = false;
        step.GirlPos = new Vector3(-481f, -102f);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        // MATCH_CENTER is also the trigger of the second step of PVP and CHAMPIONSHIP. OnTrigger
        // only looks at the current chain, so the same trigger advances whichever of these chains
        // is current.
        step.Trigger = eTutorTrigger.MATCH_CENTER;
        step.ContentSuffix = "StepActionRect";
        step.Alias = "tutor_match_center_txt";
        step.MessagePos = new Vector3(-488, -140);
        step.MessageFlipY = true;
        step.ObgectTag = "TutorialWT";
        step.Type = eTutorStep.CHOOSE_WT;
        step.HoleScale = 28.5f;
        step.HoleScaleX = 42.5f;
        step.AdjustHoleScaleXToAspect = true;
        step.HolePulsating = false;
        step.NeedArrow = true;
        step.ArrowOffset = new Vector3(300, 220);
        step.ShowNext = false;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(481f, -102f);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.WT_ZONES;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_wt_zone_txt";
        step.MessagePos = new Vector3(412, 384);
        step.ObgectTag = "TutorialWTZone";
        step.Type = eTutorStep.ACTION;
        step.HoleOffset = new Vector3(0.18f, 0f);
        step.HoleScale = 80;
        step.NeedArrow = true;
        step.ArrowFlipY = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(160, -160);
        step.ArrowDelta = new Vector3(50, -50);
        step.ShowNext = false;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-485f, -139f);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.WT_COUNTRY;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_wt_country_txt";
        step.MessagePos = new Vector3(474, -90);
        step.MessageFlipY = true;
        step.ObgectTag = "TutorialWTCountry";
        step.Type = eTutorStep.ACTION;
        step.HoleOffset = new Vector3(0.1f, 0f);
        step.HoleScale = 80;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-120, 120);
        step.ArrowDelta = new Vector3(50, -50);
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464f, -264f);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialWTStart";
        step.Type = eTutorStep.ACTION;
        step.HoleScale = 50;
        step.NeedArrow = true;
        step.ArrowFlipY = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(160, -80);
        step.ArrowDelta = new Vector3(50, -50);
        step.ShowNext = false;
        chain.AddStep(step);

        step = new TutorialStep();
        // WT_TOURNAMENT also opens the first step of WT_FIRST_WIN and of SUBSTITUTION.
        // IsNeedShowWT reports true for those two chains only, not for this step.
        step.Trigger = eTutorTrigger.WT_TOURNAMENT;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_wt_play2_txt";
        step.MessagePos = new Vector3(429, 353);
        step.ObgectTag = "TutorialWTPlay";
        step.Type = eTutorStep.PLAY_WT;
        step.HoleScale = 65;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-220, 130, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        step.ShowNext = false;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464f, -134f);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.WT_BUILDER;
        // IsInitPosition is true while this step is current.
        step.Type = eTutorStep.INIT_POSITION;
        step.ContentSuffix = "StepInitPosition";
        step.ObgectTag = "TutorialHand1";
        step.HoleScale = 75f;
        step.HolePulsating = false;
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_wt_auto_txt";
        step.MessagePos = new Vector3(429, 353);
        step.ObgectTag = "TutorialAutoScheme";
        step.Type = eTutorStep.BUILDER_SCHEME;
        step.HoleScale = 60;
        step.NeedArrow = true;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464f, -134f);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.START_WT;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_wt_start_txt";
        step.MessagePos = new Vector3(452, 239);
        step.ObgectTag = "TutorialStartMatch";
        step.HoleScale = 60;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-160, 160, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        step.ShowNext = false;
        step.GirlSuffix = "GirlFun0";
        step.GirlPos = new Vector3(-464, -28);
        step.GirlFlipX = true;
        step.ObjectNeedClick = false;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.VIEWER;
        // NeedTutorInViewer is true while this step is current.
        step.Type = eTutorStep.VIEWER;
        step.ContentSuffix = "StepText";
        step.Alias = "tutor_wt_viewer_txt";
        step.MessagePos = new Vector3(452, 239);
        step.MessageFlipY = true;
        step.ShowNext = false;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464, -80);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.VIEWER_CONTROLS;
        step.Type = eTutorStep.VIEWER_CONTROLS;
        step.ContentSuffix = "StepMatchStart";
        step.ObgectTag = "TutorialSoundSettings";
        step.ObjectNeedClick = false;
        step.HoleScale = 550;
        step.HoleScaleX = 11;
        step.HolePulsating = false;
        step.ShowNext = false;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.NONE;
        chain.AddStep(step);

        _chains.Add(chain);

        chain = new TutorialChain();
        // A single step waiting for WT_TOURNAMENT. IsNeedShowWT is true for the whole time this
        // chain is current, because that first step is its only step.
        chain.Type = eTutorChain.WT_FIRST_WIN;

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.WT_TOURNAMENT;
        step.ContentSuffix = "StepText";
        step.Alias = "tutor_wt_finish_txt";
        step.MessagePos = new Vector3(429, 353);
        step.Type = eTutorStep.END_WT;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464, -134);
        step.GirlFlipX = true;
        chain.AddStep(step);

        _chains.Add(chain);

        chain = new TutorialChain();
        chain.Type = eTutorChain.BUILD_FIELD;

        step = new TutorialStep();
        step.Type = eTutorStep.CONSTRUCT_FIELD;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_field";
        step.MessagePos = new Vector3(-200, 484);
        step.ObgectTag = "TutorialField";
        step.HoleScale = 60;
        step.HoleOffset = new Vector3(0.0f, 0.3f);
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowFlipY = true;
        step.ArrowAngle = 45.0f;
        step.ArrowOffset = new Vector3(-80.0f, -80.0f);
        step.ArrowDelta = new Vector3(-50.0f, -50.0f);
        step.GirlSuffix = "GirlBuilder0";
        step.GirlPos = new Vector3(584f, -96f);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.ACTION;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialBuild";
        step.HoleScale = 50;
        step.NeedArrow = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.CONSTRUCT;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialConstructMoney";
        step.HoleScale = 85;
        step.NeedArrow = true;
        chain.AddStep(step);

        _chains.Add(chain);

        chain = new TutorialChain();
        chain.Type = eTutorChain.COLLECT_XP;

        step = new TutorialStep();
        step.Type = eTutorStep.ACTION;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_resources_xp_txt";
        step.MessagePos = new Vector3(-380, -81);
        step.MessageFlipY = true;
        step.ObgectTag = "TutorialFieldBubble";
        step.HoleScale = 50;
        step.HoleOffset = new Vector3(0.0f, 0.02f);
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-160, 160);
        step.ArrowDelta = new Vector3(50, -50);
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(561f, -205f);
        step.TweenDelay = 1.1f;
        chain.AddStep(step);

        _chains.Add(chain);

        //Train Chain
        chain = new TutorialChain();
        // Its last step has type SAVE_SKILLS, and IsAfterSkillsAdjustment is true only while that
        // step is current.
        chain.Type = eTutorChain.TRAIN;

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialPlayerList";
        step.Type = eTutorStep.ACTION;
        step.HoleScale = 80;
        step.NeedArrow = true;
        step.ShowNext = false;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.PLAYER_LIST;
        step.Type = eTutorStep.LEVEL;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialLevel";
        step.ObjectNeedClick = false;
        step.Alias = "tutor_level_txt";
        step.MessagePos = new Vector3(350, 250);
        step.MessageFlipY = true;
        step.HoleScale = 21;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464f, -100f);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.TALENT;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialTalent";
        step.ObjectNeedClick = false;
        step.Alias = "tutor_talent_txt";
        step.MessagePos = new Vector3(350, 250);
        step.MessageFlipY = true;
        step.HoleScale = 21;
        step.HoleOffset = new Vector3(-0.0015f, 0f);
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464f, -100f);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialTrain";
        step.Type = eTutorStep.TRAIN;
        step.HoleScale = 60;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowFlipY = true;
        step.ArrowAngle = 45.0f;
        step.ArrowOffset = new Vector3(-180.0f, -80.0f, 0);
        step.ArrowDelta = new Vector3(-50.0f, -50.0f, 0);
        step.MessagePos = new Vector3(-463f, 250);
        step.Alias = "tutor_train_txt";
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(464, -249);
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialTrain";
        step.HoleScale = 60;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowFlipY = true;
        step.ArrowAngle = 45.0f;
        step.ArrowOffset = new Vector3(-180.0f, -80.0f, 0);
        step.ArrowDelta = new Vector3(-50.0f, -50.0f, 0);
        step.ShowNext = false;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.PLAYER_PROFILE;
        step.Type = eTutorStep.SKILLS;
        step.Alias = "tutor_skills_txt";
        step.ContentSuffix = "StepSkills";
        step.ObgectTag = "TutorialSkills";
        step.HoleScale = 30;
        step.HolePulsating = false;
        step.HoleOffset = new Vector3(2.205f, 0.505f);
        step.NeedArrow = true;
        step.ArrowOffset = new Vector3(-770.0f, -350.0f);
        step.ArrowDelta = new Vector3(-50.0f, -50.0f);
        step.MessagePos = new Vector3(-225, 232);
        step.MessageFlipY = true;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(628f, -95f);
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepSkillsSave";
        step.ObgectTag = "TutorialSaveSkills";
        step.Type = eTutorStep.SAVE_SKILLS;
        step.HoleScale = 30;
        step.HoleOffset = new Vector3(0.112f, 0.897f);
        step.HolePulsating = false;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-290, 160 - 740, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        step.ShowNext = false;
        step.TweenDelay = 0;
        chain.AddStep(step);

        _chains.Add(chain);

        chain = new TutorialChain();
        // IsSecondMatch is true for this whole chain, and IsNeedShowWT while its first step waits
        // for WT_TOURNAMENT. PlayerProfileClosed acts only on that first ACTION step.
        // IsSubstitution stays true over both SUBSTITUTION-typed steps that follow it.
        chain.Type = eTutorChain.SUBSTITUTION;

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.WT_TOURNAMENT;
        step.Type = eTutorStep.ACTION;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialWTPlay";
        step.Alias = "tutor_wt_final_txt";
        step.MessagePos = new Vector3(436, 102);
        step.HoleScale = 60;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-160, 160, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        step.ShowNext = false;
        step.GirlSuffix = "GirlFun0";
        step.GirlPos = new Vector3(-464, -94);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.SUBSTITUTION;
        step.Type = eTutorStep.SUBSTITUTION;
        step.ContentSuffix = "StepAction";
        step.ObjectNeedClick = false;
        step.ObgectTag = "TutorialStamina";
        step.Alias = "tutor_stamina";
        step.MessagePos = new Vector3(436, 302);
        step.MessageFlipY = true;
        step.HoleOffset = new Vector3(0, 0.08f);
        step.HoleScale = 35;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464, -94);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.SUBSTITUTION;
        step.ContentSuffix = "StepSubstitution";
        step.ObgectTag = "TutorialScheme";
        step.HoleOffset = new Vector2(0.1f, 0.03f);
        step.HoleScale = 3;
        step.HolePulsating = false;
        step.ShowNext = false;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.NONE;
        chain.AddStep(step);

        _chains.Add(chain);

        chain = new TutorialChain();
        // IsBuildShop is true for this whole chain.
        chain.Type = eTutorChain.BUILD_SHOP;

        step = new TutorialStep();
        step.Type = eTutorStep.CONSTRUCT_SHOP;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_shop";
        step.MessagePos = new Vector3(299, 450);
        step.ObgectTag = "TutorialShop";
        step.HoleScale = 60;
        step.HoleOffset = new Vector3(0.0f, 0.200f);
        step.NeedArrow = true;
        step.ArrowFlipY = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(160, -160);
        step.ArrowDelta = new Vector3(50, -50);
        step.GirlSuffix = "GirlBuilder0";
        step.GirlPos = new Vector3(-477f, -135f);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.ACTION;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialBuild";
        step.HoleScale = 50;
        step.NeedArrow = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.CONSTRUCT;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialConstructMoney";
        step.HoleScale = 85;
        step.NeedArrow = true;
        chain.AddStep(step);

        _chains.Add(chain);

        chain = new TutorialChain();
        chain.Type = eTutorChain.COLLECT_MONEY;

        step = new TutorialStep();
        step.Type = eTutorStep.ACTION;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_resources_money_txt";
        step.MessagePos = new Vector3(-366, -81);
        step.MessageFlipY = true;
        step.ObgectTag = "TutorialShopBubble";
        step.HoleScale = 50;
        step.HoleOffset = new Vector3(0.0f, 0.02f);
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-160, 160);
        step.ArrowDelta = new Vector3(50, -50);
        step.GirlSuffix = "GirlOffice1";
        step.GirlPos = new Vector3(634f, -199f);
        step.TweenDelay = 1.1f;
        chain.AddStep(step);

        _chains.Add(chain);

        //Achieved Reward Chain
        chain = new TutorialChain();
        chain.Type = eTutorChain.ACHIEVED_REWARD;

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialReward";
        step.Alias = "tutor_reward_txt";
        step.MessagePos = new Vector3(340, 409);
        step.HoleScale = 40;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-120, 120, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464, -134);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialMgrExp";
        step.ObjectNeedClick = false;
        step.Alias = "tutor_manager_exp_txt";
        step.MessagePos = new Vector3(-384, -22);
        step.MessageFlipY = true;
        step.HoleScale = 30;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(464f, -305f);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.CLAIM_REWARD;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialClaimReward";
        step.HoleScale = 70;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-120, 120, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        step.ShowNext = false;
        chain.AddStep(step);

        _chains.Add(chain);

        //Build Office Chain
        chain = new TutorialChain();
        chain.Type = eTutorChain.BUILD_OFFICE;

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialReward";
        step.MessagePos = new Vector3(340, 409);
        step.HoleScale = 40;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-120, 120, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepActionRect";
        step.ObgectTag = "TutorialOfficeAchievement";
        step.ObjectNeedClick = false;
        step.Alias = "tutor_office_achievement";
        step.MessagePos = new Vector3(-300, 120);
        step.MessageFlipY = true;
        step.GirlSuffix = "GirlOffice0";
        step.GirlPos = new Vector3(564f, -100f);

        step.HolePulsating = false;
        step.HoleScale = 18.5f;
        step.HoleScaleX = 80.5f;
        step.HoleOffset = new Vector2(0.0f, -0.235f);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.CONSTRUCT_OFFICE;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialGoToOfficeButton";
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = 45.0f;
        step.ArrowOffset = new Vector3(-160.0f, -160.0f, 0);
        step.ArrowDelta = new Vector3(50.0f, 50.0f, 0);
        step.HoleScale = 60;
        step.HoleOffset = new Vector3(0.0f, 0.02f);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.ACTION;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_build_office";
        step.ObgectTag = "TutorialBuild";
        step.HoleScale = 50;
        step.NeedArrow = true;
        step.GirlSuffix = "GirlBuilder0";
        step.MessagePos = new Vector3(-140, 80);
        step.MessageFlipY = true;
        step.GirlPos = new Vector3(584f, -96f);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.CONSTRUCT;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialConstructMoney";
        step.HoleScale = 85;
        step.NeedArrow = true;
        chain.AddStep(step);

        _chains.Add(chain);

        //Office Achievement Reward Chain
        chain = new TutorialChain();
        chain.Type = eTutorChain.OFFICE_ACHIEVEMENT_REWARD;

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialReward";
        step.HoleScale = 40;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-120, 120, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.Type = eTutorStep.CLAIM_REWARD;
        step.ObgectTag = "TutorialClaimReward";
        step.HoleScale = 70;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-120, 120, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        chain.AddStep(step);

        _chains.Add(chain);

        //Manager Level Chain
        chain = new TutorialChain();
        chain.Type = eTutorChain.MANAGER_LEVEL;

        step = new TutorialStep();
        step.ContentSuffix = "StepText";
        step.Alias = "tutor_final";
        step.MessagePos = new Vector3(370, 150);
        step.MessageFlipY = true;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464, -100);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialReward";
        step.MessagePos = new Vector3(340, 409);
        step.HoleScale = 40;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-120, 120, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        chain.AddStep(step);

        _chains.Add(chain);

        //Finish Chain
        chain = new TutorialChain();
        // The last ordered chain. IsFinished reads only this chain's Done flag from the ordered
        // list, not the flags of the chains before it.
        chain.Type = eTutorChain.FINISH;

        step = new TutorialStep();
        step.Type = eTutorStep.NONE;
        step.ShowNext = false;
        chain.AddStep(step);

        _chains.Add(chain);

        /**CHAINS BY CONDITION*/
        //Tactic Tab Chain
        chain = new TutorialChain();
        // The first conditional chain, so it wins over any other Active conditional chain.
        // OnTrigger(BUILDER_OPEN) activates it when the BASE building is at level 1 or more. Its
        // first step waits for that same trigger, so the dialog can open within that one call.
        chain.Type = eTutorChain.TACTIC_TAB;

        step = new TutorialStep();
        step.Type = eTutorStep.ACTION;
        step.Trigger = eTutorTrigger.BUILDER_OPEN;
        step.ObgectTag = "TutorialTactics";
        step.ContentSuffix = "StepAction";
        step.HoleScale = 60;
        step.NeedArrow = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(120, -80);
        step.ArrowDelta = new Vector3(50, -50);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.TEXT;
        step.ContentSuffix = "StepText";
        step.Alias = "tutor_tactics";
        step.MessageFlipY = true;
        step.MessagePos = new Vector3(-190.0f, 230);
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(617f, -110f);
        step.ShowNext = false;
        chain.AddStep(step);

        _chainsByCondition.Add(chain);

        //Roles Tab Chain
        chain = new TutorialChain();
        // Considered only when TACTIC_TAB was not activated by the same BUILDER_OPEN. It needs
        // BASE at level 2 or more.
        chain.Type = eTutorChain.ROLES_TAB;

        step = new TutorialStep();
        step.Type = eTutorStep.ACTION;
        step.Trigger = eTutorTrigger.BUILDER_OPEN;
        step.ObgectTag = "TutorialRoles";
        step.ContentSuffix = "StepAction";
        step.HoleScale = 60;
        step.NeedArrow = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(120, -80);
        step.ArrowDelta = new Vector3(50, -50);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Type = eTutorStep.TEXT;
        step.ContentSuffix = "StepText";
        step.Alias = "tutor_roles";
        step.MessageFlipY = true;
        step.MessagePos = new Vector3(-250.0f, 150);
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(617f, -110f);
        step.ShowNext = false;
        chain.AddStep(step);

        _chainsByCondition.Add(chain);

        //Stadium Upgrade Chain
        chain = new TutorialChain();
        // Activated by OnTrigger(STADIUM_UPGRADE) only while the STADIUM building is at level
        // exactly 1. That trigger at any other level marks this chain Done for good.
        chain.Type = eTutorChain.STADIUM_UPGRADE;

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.STADIUM_UPGRADE;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialStadiumUpgrade1";
        step.Alias = "tutor_stadium_upgrade_1";
        step.ObjectNeedClick = false;
        step.MessageFlipY = true;
        step.MessagePos = new Vector3(1250, 300);
        step.HoleScale = 40;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(400.0f, -110.0f);
        step.PivotX = -1;
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialStadiumUpgrade2";
        step.Alias = "tutor_stadium_upgrade_2";
        step.ObjectNeedClick = false;
        step.MessageFlipY = true;
        step.MessagePos = new Vector3(1250, 300);
        step.HoleScale = 40;
        step.HoleOffset = new Vector2(0.075f, 0.0f);
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(400.0f, -110.0f);
        step.ShowNext = false;
        step.PivotX = -1;
        chain.AddStep(step);

        _chainsByCondition.Add(chain);

        //Pvp Chain
        chain = new TutorialChain();
        // CheckTutorStepCor starts this chain when the PvP league is available and fires
        // PVP_UNLOCKED at once, which opens the first step.
        chain.Type = eTutorChain.PVP;

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.PVP_UNLOCKED;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_pvp_txt";
        step.MessagePos = new Vector3(408, 175);
        step.ObgectTag = "TutorialMatch";
        step.Type = eTutorStep.MATCH_CENTER;
        step.HoleScale = 80;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-160, 160);
        step.ArrowDelta = new Vector3(50, -50);
        step.ShowNext = false;
        step.GirlSuffix = "GirlFun0";
        step.GirlPos = new Vector3(-464, -94);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.MATCH_CENTER;
        step.ContentSuffix = "StepActionRect";
        step.ObgectTag = "TutorialPVP";
        step.Type = eTutorStep.CHOOSE_PVP;
        step.HoleScale = 28.5f;
        step.HoleScaleX = 42.5f;
        step.AdjustHoleScaleXToAspect = true;
        step.HolePulsating = false;
        step.NeedArrow = true;
        step.ArrowOffset = new Vector3(300, 220);
        step.ShowNext = false;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.LEAGUE;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialLeague";
        step.Type = eTutorStep.BUILDER_PVP;
        step.HoleScale = 50;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = 45.0f;
        step.ArrowOffset = new Vector3(-160, -100);
        step.ArrowDelta = new Vector3(50, 50);
        step.ShowNext = false;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.PVP_BUILDER;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_pvp_search_txt";
        step.MessagePos = new Vector3(408, 429);
        step.ObgectTag = "TutorialSearchOpponent";
        step.HoleScale = 60;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-160, 160, 0);
        step.ArrowDelta = new Vector3(50, -50, 0);
        step.ShowNext = false;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464, -94);
        step.GirlFlipX = true;
        chain.AddStep(step);

        _chainsByCondition.Add(chain);

        //PvpMatch
        chain = new TutorialChain();
        // CheckTutorStepCor never starts this chain. Only CheckPvPMatchChain activates it.
        chain.Type = eTutorChain.PVP_MATCH;

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.PVP_MATCH_STARTED;
        step.ContentSuffix = "StepPvPMatch";
        step.ObgectTag = "TutorialLoudspeaker";
        step.ObjectNeedClick = false;
        step.HoleScale = 25;
        step.HolePulsating = false;
        step.ShowNext = false;
        chain.AddStep(step);

        _chainsByCondition.Add(chain);

        //PromoOffer Starter Pack
        chain = new TutorialChain();
        // Activated in CheckTutorStepCor when the THREE_KICKERS offer exists and is Active. The
        // promo chains skip the CheckMultichain gate, so they can start while a multichain group
        // is part done.
        chain.Type = eTutorChain.STARTER_PROMO;

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.STARTER_PROMO;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_starter_txt";
        step.MessagePos = new Vector3(-438,381);
        step.ObgectTag = "TutorialStarterPromo";
        step.Type = eTutorStep.ACTION;
        step.HoleScale = -30;
        step.NeedArrow = true;
        step.ShowNext = false;
        step.GirlSuffix = "GirlOffice1";
        step.GirlPos = new Vector3(561f, -205f);
        chain.AddStep(step);

        _chainsByCondition.Add(chain);

        //PromoOffer Mini Pack
        chain = new TutorialChain();
        chain.Type = eTutorChain.MINI_PACK_PROMO;

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.MINI_PACK_PROMO;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_minipack_txt";
        step.MessagePos = new Vector3(-438,381);
        step.ObgectTag = "TutorialMiniPackPromo";
        step.Type = eTutorStep.ACTION;
        step.HoleScale = -30;
        step.NeedArrow = true;
        step.ShowNext = false;
        step.GirlSuffix = "GirlOffice1";
        step.GirlPos = new Vector3(561f, -205f);
        chain.AddStep(step);

        _chainsByCondition.Add(chain);

        //Transfer
        chain = new TutorialChain();
        chain.Type = eTutorChain.TRANSFER_GIVE_BOOSTERS;
        // The three chains marked TRANSFER form one group. CheckMultichains counts the group as in
        // progress from the time any of them is Done or Active until all three are Done, and
        // meanwhile CheckMultichain holds back gated chains outside the group.
        chain.MultichainType = eTutorMultiChain.TRANSFER;

        step = new TutorialStep();
        step.Type = eTutorStep.TRANSFER_BOOSTERS;
        step.Trigger = eTutorTrigger.TRANSFER_UNLOCKED;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_transfer_specialists";
        step.MessagePos = new Vector3(360, 364);
        step.ObgectTag = "TutorialSpecialists";
        step.HoleScale = 50;
        step.NeedArrow = true;
        step.GirlSuffix = "GirlOffice1";
        step.GirlPos = new Vector3(-561, -205);
        step.ShowNext = false;
        chain.AddStep(step);

        _chainsByCondition.Add(chain);

        chain = new TutorialChain();
        // Starts only after TRANSFER_GIVE_BOOSTERS is Done, either from CheckTutorStepCor or from
        // a progress update in ProgressUpdateCallback. Its first step waits for
        // TRANSFER_BOOSTER_COMPLETED, which InvokeStartTransferChain and StartTranfserChain fire.
        chain.Type = eTutorChain.TRANSFER_BUY_SCOUT;
        chain.MultichainType = eTutorMultiChain.TRANSFER;

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_transfer_scout1";
        step.Trigger = eTutorTrigger.TRANSFER_BOOSTER_COMPLETED;
        step.Type = eTutorStep.TRANSFER_BOOSTERS_MESSAGE;
        step.MessagePos = new Vector3(250, 450);
        step.ObgectTag = "TutorialScoutImage";
        step.HoleScale = 50;
        step.ObjectNeedClick = false;
        step.NeedArrow = false;
        step.GirlSuffix = "GirlOffice1";
        step.GirlPos = new Vector3(-561, -205);
        chain.AddStep(step);

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_transfer_scout2";
        step.MessagePos = new Vector3(360, 364);
        step.ObgectTag = "TutorialScoutButton";
        step.HoleScale = 50;
        step.NeedArrow = true;
        step.GirlSuffix = "GirlOffice1";
        step.GirlPos = new Vector3(-561, -205);
        step.ShowNext = false;
        chain.AddStep(step);

        _chainsByCondition.Add(chain);

        chain = new TutorialChain();
        // Activated once TRANSFER_BUY_SCOUT is Done. CheckTutorStepCor fires
        // TRANSFER_SCOUT_BOUGHT, this chain's first trigger, right after activating it.
        chain.Type = eTutorChain.TRANSFER_FINISH;
        chain.MultichainType = eTutorMultiChain.TRANSFER;

        step = new TutorialStep();
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_transfer_scout3";
        step.Trigger = eTutorTrigger.TRANSFER_SCOUT_BOUGHT;
        step.Type = eTutorStep.TRANSFER_ICON_FOCUS;
        step.MessagePos = new Vector3(360, 364);
        step.ObgectTag = "TutorialTransfer";
        step.HoleScale = 50;
        step.NeedArrow = true;
        step.GirlSuffix = "GirlOffice1";
        step.GirlPos = new Vector3(-561, -205);
        step.ShowNext = false;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.TRANSFER;
        step.ContentSuffix = "StepText";
        step.Alias = "tutor_transfer_buy";
        step.MessagePos = new Vector3(-160, 364);
        step.ShowNext = false;
        step.GirlSuffix = "GirlOffice0";
        step.GirlPos = new Vector3(561, -205);
        chain.AddStep(step);

        _chainsByCondition.Add(chain);

        //Championship
        chain = new TutorialChain();
        // The first chain CheckTutorStepCor tries, so it wins over PvP, promos and transfer when
        // several qualify at once.
        chain.Type = eTutorChain.CHAMPIONSHIP;

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.CHAMPIONSHIP_UNLOCKED;
        step.ContentSuffix = "StepAction";
        step.Alias = "tutor_championship1_txt";
        step.MessagePos = new Vector3(408, 175);
        step.MessageFlipY = true;
        step.ObgectTag = "TutorialMatch";
        step.Type = eTutorStep.MATCH_CENTER;
        step.HoleScale = 80;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-160, 160);
        step.ArrowDelta = new Vector3(50, -50);
        step.ShowNext = false;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(-464, -94);
        step.GirlFlipX = true;
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.MATCH_CENTER;
        step.ContentSuffix = "StepActionRect";
        step.Alias = "tutor_championship2_txt";
        step.MessagePos = new Vector3(-446, 370);
        step.ObgectTag = "TutorialChampionship";
        step.Type = eTutorStep.CHOOSE_CHAMPIONSHIP;
        step.HoleScale = 28.5f;
        step.HoleScaleX = 42.5f;
        step.AdjustHoleScaleXToAspect = true;
        step.HolePulsating = false;
        step.NeedArrow = true;
        step.ArrowOffset = new Vector3(300, 220);
        step.ShowNext = false;
        step.GirlSuffix = "GirlFun1";
        step.GirlPos = new Vector3(464, -260);
        chain.AddStep(step);

        step = new TutorialStep();
        step.Trigger = eTutorTrigger.CHAMPIONSHIP;
        step.ContentSuffix = "StepAction";
        step.ObgectTag = "TutorialMatch";
        step.Type = eTutorStep.BUILDER_CHAMPIONSHIP;
        step.HoleScale = 66;
        step.NeedArrow = true;
        step.ArrowFlipX = true;
        step.ArrowAngle = -45.0f;
        step.ArrowOffset = new Vector3(-120, 120);
        step.ArrowDelta = new Vector3(50, -50);
        step.ShowNext = false;
        chain.AddStep(step);

        _chainsByCondition.Add(chain);

        // Each of these six events re-runs CheckTutorSteps, and that is how conditional chains get
        // started. Server tutorial progress goes to ProgressUpdateCallback instead. Every
        // subscription here needs a matching removal in OnDestroy.
        EventManager.Instance.addEventListener(InGameEvent.SCREEN_CHANGE_TO_MAIN_SCREEN, CheckTutorSteps);
        EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, CheckTutorSteps);
        EventManager.Instance.addEventListener(InGameEvent.MONEY_COUNT_CHANGE, CheckTutorSteps);
        EventManager.Instance.addEventListener(InGameEvent.MANAGER_XP_COUNT_CHANGE, CheckTutorSteps);
        EventManager.Instance.addEventListener(InGameEvent.BOOST_COUNT_CHANGE, CheckTutorSteps);
        EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_END, CheckTutorSteps);
        EventManager.Instance.addEventListener(InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE, ProgressUpdateCallback);
    }

    /// <summary>
    /// Removes every subscription made in Awake. It also removes the HEAL_DIALOGS_CLOSED handler
    /// that OnTriggerAfterHealDialogs leaves registered while a trigger is still deferred.
    /// </summary>
    void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.SCREEN_CHANGE_TO_MAIN_SCREEN, CheckTutorSteps);
        EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, CheckTutorSteps);
        EventManager.Instance.removeEventListener(InGameEvent.MONEY_COUNT_CHANGE, CheckTutorSteps);
        EventManager.Instance.removeEventListener(InGameEvent.MANAGER_XP_COUNT_CHANGE, CheckTutorSteps);
        EventManager.Instance.removeEventListener(InGameEvent.BOOST_COUNT_CHANGE, CheckTutorSteps);
        EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_END, CheckTutorSteps);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE, ProgressUpdateCallback);
        EventManager.Instance.removeEventListener(InGameEvent.HEAL_DIALOGS_CLOSED, OnHealDialogsClosed);
    }

    /// <summary>
    /// Entry point for tutorial triggers from the game. The switch may first activate a conditional
    /// chain for this trigger. Then the current step of the current chain is tested. A matching
    /// NONE step is completed and the method recurses with the same trigger. Any other matching
    /// step opens TutorialDialog, passing whether it is the chain's first step. A trigger that
    /// matches no current step changes nothing beyond the switch.
    /// </summary>
    public void OnTrigger(eTutorTrigger type)
    {
        // When FINISH and every conditional chain are Done, nothing is left to show. Skip then
        // completes any leftover ordered chains and may set _skipped.
        if(IsFinished(checkAllChains: true))
        {
            Skip();
            return;
        }

        switch (type) {
        case eTutorTrigger.BUILDER_OPEN:
            {
                TutorialChain chain = ChainForType(eTutorChain.TACTIC_TAB);
                // TACTIC_TAB goes first. ROLES_TAB is tried only when BASE is below level 1 or the
                // tactic chain is already Done. Example: BASE level 2 with TACTIC_TAB Done
                // activates ROLES_TAB. With TACTIC_TAB not Done, TACTIC_TAB is activated and
                // ROLES_TAB waits for a later BUILDER_OPEN.
                if (CheckTacticConditions() && !chain.Done)
                {
                    chain.Active = true;
                }
                else
                {
                    chain = ChainForType(eTutorChain.ROLES_TAB);
                    if (CheckRolesConditions() && !chain.Done)
                    {
                        chain.Active = true;
                    }
                }
                break;
            }

        case eTutorTrigger.STADIUM_UPGRADE:
            {
                TutorialChain upgradeChain = ChainForType(eTutorChain.STADIUM_UPGRADE);
                if (CheckStadiumUpgradeConditions())
                {
                    if(!upgradeChain.Done)
                        upgradeChain.Active = true;
                }
                else
                {
                    // The chain is closed for good, and the method returns before the step check,
                    // so this trigger opens no dialog.
                    if(!upgradeChain.Done)
                        upgradeChain.Done = true;
                    return;
                }

                break;
            }
        default:
            break;
        }

        // Read after the switch so that a chain activated just above can answer this same trigger.
        // That happens only if every ordered chain is Done and no earlier conditional chain is
        // Active.
        TutorialChain chain2 = GetCurrentChain();
        if(chain2 != null)
        {
            TutorialStep step = chain2.GetCurrentStep();
            if (step != null && step.Trigger == type)
            {
                // Completing the marker and re-entering lets the following step, or the next chain
                // once this one ends, respond to the same trigger. The recursion stops at the
                // first current step whose Trigger differs or whose type is not NONE.
                if(step.Type == eTutorStep.NONE)
                {
                    chain2.CurrentStepDone();
                    OnTrigger(type);
                }
                else
                {
                    // The flag tells the dialog whether this is the chain's first step.
                    TutorialDialog.Show( chain2.IsFirst( step ) );
                }
            }
        }
    }

    /// <summary>
    /// Heal dialogs take the mount of the frame they are shown in, so while they are up the
    /// trigger waits until they are closed (HEAL_DIALOGS_CLOSED).
    /// </summary>
    public void OnTriggerAfterHealDialogs(eTutorTrigger type)
    {
        // While the heal manager still has dialogs to show, the trigger is parked in
        // _triggerAfterHealDialogs and replayed by OnHealDialogsClosed. Otherwise it fires
        // immediately.
        if (Singleton<HealPlayersManager>.Instance.NeedToShow)
        {
            _triggerAfterHealDialogs = type;
            EventManager.Instance.addEventListener(InGameEvent.HEAL_DIALOGS_CLOSED, OnHealDialogsClosed);
        }
        else
        {
            OnTrigger(type);
        }
    }

    /// <summary>
    /// Unsubscribes before replaying, so each deferral fires once. If the replay defers again, a
    /// fresh subscription is made.
    /// </summary>
    private void OnHealDialogsClosed(ExtentionBehaviour.CallEventArgs arg)
    {
        EventManager.Instance.removeEventListener(InGameEvent.HEAL_DIALOGS_CLOSED, OnHealDialogsClosed);
        OnTrigger(_triggerAfterHealDialogs);
    }

    /// <summary>
    /// Ordered chains always win: a conditional chain can be current only after every chain in
    /// _chains is Done. Returns null when all ordered chains are Done and no conditional chain is
    /// Active, and the Is queries below then answer false.
    /// </summary>
    public TutorialChain GetCurrentChain()
    {
        foreach(TutorialChain chain in _chains)
        {
            if(!chain.Done)
            {
                return chain;
            }
        }

        foreach(TutorialChain chain in _chainsByCondition)
        {
            if(chain.Active)
            {
                return chain;
            }
        }

        return null;
    }

    /// <summary>
    /// Drains every chain in both lists by calling CurrentStepDone until GetCurrentStep returns
    /// null, so the loops rely on each call moving the chain forward. The counts then decide
    /// _skipped.
    /// </summary>
    public void Skip()
    {
        foreach(TutorialChain chain in _chains)
        {
            while(chain.GetCurrentStep() != null)
            {
                chain.CurrentStepDone();
            }
        }

        foreach(TutorialChain chain in _chainsByCondition)
        {
            while(chain.GetCurrentStep() != null)
            {
                chain.CurrentStepDone();
            }
        }

        // Awake builds 17 ordered and 11 conditional chains. Example: if one of those 28 is still
        // not Done, notDone is 1 and _skipped stays false.
        int notDone = _chains.FindAll(ch => ch.Done == false).Count;
        notDone = notDone + _chainsByCondition.FindAll(ch => ch.Done == false).Count;
        _skipped = notDone == 0;
    }

    /// <summary>
    /// Searches the ordered list first, then the conditional list, and returns the first chain of
    /// that type. Returns null for a type with no chain built in Awake. Several callers dereference
    /// the result directly, so they pass only types that Awake creates.
    /// </summary>
    public TutorialChain ChainForType(eTutorChain type)
    {
        foreach(TutorialChain chain in _chains)
        {
            if(chain.Type == type)
                return chain;
        }

        foreach(TutorialChain chain in _chainsByCondition)
        {
            if(chain.Type == type)
                return chain;
            
        }

        return null;
    }

    /// <summary>
    /// True when no conditional chain is left undone, which includes an empty list. A chain that is
    /// Active but not Done counts as undone.
    /// </summary>
    bool IsChainsByConditionDone()
    {
        foreach(TutorialChain chain in _chainsByCondition)
        {
            if(!chain.Done)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Calls CurrentStepDone four times on whatever chain is current, so a current chain must
    /// exist. If each call completes one step and WORLD_TOUR is at its first step, the step tagged
    /// TutorialWTStart becomes current.
    /// </summary>
    public void SkipToBuilder()
    {
        TutorialChain currentChain = GetCurrentChain();
        currentChain.CurrentStepDone();
        currentChain.CurrentStepDone();
        currentChain.CurrentStepDone();
        currentChain.CurrentStepDone();
    }

    /// <summary>
    /// Same as SkipToBuilder with three completions. From the first WORLD_TOUR step, that leaves
    /// the TutorialWTCountry step current, if each call completes one step.
    /// </summary>
    public void SkipToTourTable()
    {
        TutorialChain currentChain = GetCurrentChain();
        currentChain.CurrentStepDone();
        currentChain.CurrentStepDone();
        currentChain.CurrentStepDone();
    }

    /// <summary>
    /// True for every step of WORLD_TOUR, and false once a later chain is current or no chain is.
    /// </summary>
    public bool IsWorldTour()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null)
        {
            if(currentChain.Type == eTutorChain.WORLD_TOUR)
                return true;
        }

        return false;
    }

    /// <summary>
    /// True only for the ACTION step, the second step of INIT_MONEY. The greeting step before it
    /// gives false.
    /// </summary>
    public bool IsInitMoney()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null)
        {
            if(currentChain.Type == eTutorChain.INIT_MONEY)
            {
                TutorialStep step = currentChain.GetCurrentStep();
                if(step != null && step.Type == eTutorStep.ACTION)
                    return true;
            }
        }
        return false;
    }

    public bool IsChooseForm()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null && currentChain.Type == eTutorChain.CHOOSE_FORM)
        {
            return true;
        }

        return false;
    }

    public bool IsSecondMatch()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null)
        {
            if(currentChain.Type == eTutorChain.SUBSTITUTION)
                return true;
        }

        return false;
    }

    /// <summary>
    /// WT_FIRST_WIN and SUBSTITUTION both begin with a step triggered by WT_TOURNAMENT. This is
    /// therefore true while either chain still waits on that first step, and false at
    /// SUBSTITUTION's later steps.
    /// </summary>
    public bool IsNeedShowWT()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null)
        {
            TutorialStep step = currentChain.GetCurrentStep();
            if(currentChain.Type == eTutorChain.WT_FIRST_WIN || currentChain.Type == eTutorChain.SUBSTITUTION)
            {
                if(step != null && step.Trigger == eTutorTrigger.WT_TOURNAMENT)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only while TRAIN's SAVE_SKILLS step, its last step, is current.
    /// </summary>
    public bool IsAfterSkillsAdjustment()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null)
        {
            TutorialStep step = currentChain.GetCurrentStep();
            if(currentChain.Type == eTutorChain.TRAIN && step != null && step.Type == eTutorStep.SAVE_SKILLS)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsBuildShop()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null)
        {
            if(currentChain.Type == eTutorChain.BUILD_SHOP)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Reads the current step without a null check, so WORLD_TOUR is expected to have a current
    /// step whenever it is the current chain.
    /// </summary>
    public bool NeedTutorInViewer()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null && currentChain.Type == eTutorChain.WORLD_TOUR)
        {
            if(currentChain.GetCurrentStep().Type == eTutorStep.VIEWER)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Covers both SUBSTITUTION-typed steps of the chain, but not its first ACTION step or its
    /// closing NONE step.
    /// </summary>
    public bool IsSubstitution()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null && currentChain.Type == eTutorChain.SUBSTITUTION)
        {
            if(currentChain.GetCurrentStep().Type == eTutorStep.SUBSTITUTION)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Like NeedTutorInViewer, it expects WORLD_TOUR to have a current step whenever it is the
    /// current chain.
    /// </summary>
    public bool IsInitPosition()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null && currentChain.Type == eTutorChain.WORLD_TOUR)
        {
            if(currentChain.GetCurrentStep().Type == eTutorStep.INIT_POSITION)
                return true;
        }

        return false;
    }

    /// <summary>
    /// STARTER_PROMO always exists because Awake builds it, so the direct dereference holds.
    /// </summary>
    public bool IsStarterPromoFinished()
    {
        return ChainForType(eTutorChain.STARTER_PROMO).Done;
    }

    public bool IsMiniPackPromoFinished()
    {
        return ChainForType(eTutorChain.MINI_PACK_PROMO).Done;
    }

    /// <summary>
    /// The default form looks only at the FINISH chain. OnTrigger passes checkAllChains so that
    /// pending conditional chains keep the tutorial running. Example: with FINISH Done and PVP not
    /// Done, the result is true by default and false with checkAllChains.
    /// </summary>
    public bool IsFinished(bool checkAllChains = false)
    {
        return ChainForType(eTutorChain.FINISH).Done && (!checkAllChains || IsChainsByConditionDone());
    }

    /// <summary>
    /// True only at the very first step of the first chain in _chains. CheckTutorSteps resets
    /// Settings while this holds.
    /// </summary>
    public bool IsFirstStep()
    {
        TutorialChain chain = GetCurrentChain();
        if(chain != null)
        {
            if(chain == _chains[0] && chain.IsFirst(chain.GetCurrentStep()))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reacts only at the CHOOSE_COLOR step of CHOOSE_FORM. It starts the hide tween of the object
    /// tagged TutorialContent and leaves the step itself uncompleted. FindGameObjectWithTag returns
    /// null when no active object has the tag, so that content must be on screen when this runs.
    /// </summary>
    public void ColorClicked()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null && currentChain.Type == eTutorChain.CHOOSE_FORM)
        {
            TutorialStep step = currentChain.GetCurrentStep();
            if(step != null && step.Type == eTutorStep.CHOOSE_COLOR)
            {
                GameObject contentGO = GameObject.FindGameObjectWithTag("TutorialContent");
                contentGO.GetComponent<TutorialContent>().StartHideTween();
            }
        }
    }

    /// <summary>
    /// Reopens the tutorial dialog at the CHOOSE_FORM_SAVE step, but only when GetModuleComponent
    /// finds no TutorialDialog already present.
    /// </summary>
    public void ColorPicked()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null && currentChain.Type == eTutorChain.CHOOSE_FORM)
        {
            TutorialStep step = currentChain.GetCurrentStep();
            if(step != null && step.Type == eTutorStep.CHOOSE_FORM_SAVE)
            {
                if (!SelravexUIRoot.Instance.GetModuleComponent<TutorialDialog>())
                    TutorialDialog.Show(false);
            }
        }
    }

    /// <summary>
    /// Handles the form screen closing at either of the two form steps and fires MAIN_GUI
    /// afterwards in both cases. Other steps of CHOOSE_FORM are ignored.
    /// </summary>
    public void ChooseFormClosed()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null && currentChain.Type == eTutorChain.CHOOSE_FORM)
        {
            TutorialStep step = currentChain.GetCurrentStep();
            if(step != null)
            {
                if(step.Type == eTutorStep.CHOOSE_FORM_SAVE)
                {
                    GameObject contentGO = GameObject.FindGameObjectWithTag("TutorialContent");
                    // With tutorial content present, only its hide tween starts here. The step is
                    // completed directly only when no such object exists.
                    if (contentGO)
                    {
                        contentGO.GetComponent<TutorialContent>().StartHideTween();
                    } else
                    {
                        currentChain.CurrentStepDone();
                    }
                    OnTrigger(eTutorTrigger.MAIN_GUI);
                }
                else if(step.Type == eTutorStep.CHOOSE_COLOR)
                {
                    // ShowNext is cleared before hiding, then the step is completed before
                    // MAIN_GUI fires. This path also dereferences the tagged content without a
                    // null check.
                    step.ShowNext = false;
                    GameObject contentGO = GameObject.FindGameObjectWithTag("TutorialContent");
                    contentGO.GetComponent<TutorialContent>().StartHideTween();
                    currentChain.CurrentStepDone();
                    OnTrigger(eTutorTrigger.MAIN_GUI);
                }
            }
        }
    }

    /// <summary>
    /// Acts only at the first SUBSTITUTION step, the ACTION step that waits for WT_TOURNAMENT. It
    /// switches the game to E_WT_TOURNMENT for the last world-tour tournament and then destroys the
    /// player list dialog, which GetModuleComponent must find.
    /// </summary>
    public void PlayerProfileClosed()
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain != null && currentChain.Type == eTutorChain.SUBSTITUTION)
        {
            TutorialStep step = currentChain.GetCurrentStep();
            if(step != null && step.Type == eTutorStep.ACTION)
            {
                GameManager.Instance.SetState(eGameState.E_WT_TOURNMENT,
                                              Globals.Instance.State.WorldTour.LastTournament,
                                              true);
                SelravexUIRoot.Instance.GetModuleComponent<PlayerListDialog>().DestroyDialog();
            }
        }
    }

    /// <summary>
    /// Shared handler for the six EventManager events. With no current chain, it starts
    /// CheckTutorStepCor, but only while some conditional chain is still not Done. With a current
    /// chain, its only effect is resetting Settings at the very first tutorial step. So no
    /// conditional chain is started while another chain is current.
    /// </summary>
    public void CheckTutorSteps(ExtentionBehaviour.CallEventArgs arg)
    {
        TutorialChain currentChain = GetCurrentChain();
        if(currentChain == null)
        {
            if (!IsChainsByConditionDone())
                StartCoroutine (CheckTutorStepCor());
        }
        else
        {
            TutorialStep currentStep = currentChain.GetCurrentStep();
            if(IsFirstStep())
            {
                Settings.Instance.Reset();
            }
        }
    }

    /// <summary>
    /// Tries the conditional chains in a fixed priority order, and only when Utils.CheckMainScreen
    /// passes: CHAMPIONSHIP, PVP, the two promos, then the three TRANSFER chains. The first one
    /// that qualifies is activated, its opening trigger fired, and the coroutine ends, so at most
    /// one chain starts per run. Done chains are passed over. Championship, PvP and transfer chains
    /// must also pass CheckMultichain.
    /// </summary>
    IEnumerator CheckTutorStepCor()
    {
        // Defers every check to the next frame after the event that started the coroutine.
        yield return null;

        if(Utils.CheckMainScreen())
        {
            TutorialChain chain = ChainForType(eTutorChain.CHAMPIONSHIP);
            if(!chain.Done && CheckMultichain(chain))
            {
                if(Globals.Instance.IsChampionshipAvailable())
                {
                    chain.Active = true;
                    OnTrigger(eTutorTrigger.CHAMPIONSHIP_UNLOCKED);
                    yield break;
                }
            }

            chain = ChainForType(eTutorChain.PVP);
            if(!chain.Done && CheckMultichain(chain))
            {
                if(Globals.Instance.IsPvPLeagueAvailable())
                {
                    chain.Active = true;
                    OnTrigger(eTutorTrigger.PVP_UNLOCKED);
                    yield break;
                }
            }

            chain = ChainForType(eTutorChain.STARTER_PROMO);
            // The offer must exist and be Active. The chain then activates the offer and shows its
            // promo button before firing STARTER_PROMO. MINIPACK below follows the same pattern.
            var offer = Globals.Instance.State.PromoManager.GetOffer(PromoType.THREE_KICKERS);
            if (!chain.Done && offer != null && offer.Active)
            {
                chain.Active = true;
                offer.Activate();
                BottomLeftMenu.Instance.ShowPromoButton(PromoType.THREE_KICKERS);
                OnTrigger(eTutorTrigger.STARTER_PROMO);
                yield break;
            }

            chain = ChainForType(eTutorChain.MINI_PACK_PROMO);
            offer = Globals.Instance.State.PromoManager.GetOffer(PromoType.MINIPACK);
            if (!chain.Done && offer != null && offer.Active){
                chain.Active = true;
                offer.Activate();
                BottomLeftMenu.Instance.ShowPromoButton(PromoType.MINIPACK);
                OnTrigger(eTutorTrigger.MINI_PACK_PROMO);
                yield break;
            }

            chain = ChainForType(eTutorChain.TRANSFER_GIVE_BOOSTERS);
            // Needs OFFICE above level 1 and no scouts yet, meaning scout level 0.
            if(!chain.Done && CheckMultichain(chain) && CheckTransferTutorialConditions())
            {
                chain.Active = true;
                OnTrigger(eTutorTrigger.TRANSFER_UNLOCKED);
                yield break;
            }

            chain = ChainForType(eTutorChain.TRANSFER_BUY_SCOUT);
            if(!chain.Done && CheckMultichain(chain) && CheckTransferTutorialConditions())
            {
                TutorialChain transferMoneyChain = ChainForType(eTutorChain.TRANSFER_GIVE_BOOSTERS);
                // Follows TRANSFER_GIVE_BOOSTERS only. When no chain is current, the transfer flow
                // starts right away through InvokeStartTransferChain. The chain is marked Active
                // in either case and the coroutine ends.
                if(transferMoneyChain.Done)
                {
                    if(GetCurrentChain() == null)
                    {
                        chain.Active = true;
                        InvokeStartTransferChain();
                    }
                    chain.Active = true;
                    yield break;
                }
            }

            chain = ChainForType(eTutorChain.TRANSFER_FINISH);
            // The scout-level test is dropped here. Example: OFFICE level 2 and scout level 1
            // passes only because checkScoutBought is false.
            if(!chain.Done && CheckMultichain(chain) && CheckTransferTutorialConditions(checkScoutBought: false))
            {
                TutorialChain middleTransferChain = ChainForType(eTutorChain.TRANSFER_BUY_SCOUT);
                if(middleTransferChain.Done)
                {
                    chain.Active = true;
                    OnTrigger(eTutorTrigger.TRANSFER_SCOUT_BOUGHT);
                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// Lets a chain through when no group is in progress or when the chain belongs to the group in
    /// progress. Example: while TRANSFER is current, CHAMPIONSHIP is held back unless its
    /// MultichainType is TRANSFER.
    /// </summary>
    bool CheckMultichain(TutorialChain chain)
    {
        return _currentMultichain == eTutorMultiChain.NONE || _currentMultichain == chain.MultichainType;
    }

    /// <summary>
    /// Activates PVP_MATCH and returns true when it is not Done, passes the multichain gate, and
    /// the PvP league or PvP tournament is available. It keeps returning true on later calls until
    /// the chain is Done.
    /// </summary>
    public bool CheckPvPMatchChain()
    {
        TutorialChain chain = ChainForType(eTutorChain.PVP_MATCH);
        if(!chain.Done && CheckMultichain(chain))
        {
            if(Globals.Instance.IsPvPLeagueAvailable() || Globals.Instance.IsPVPTournamentAvailable())
            {
                chain.Active = true;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Runs by name through Invoke in InvokeStartTransferChain, so renaming it breaks that call
    /// without a compile error. It needs a current chain with a current step. Unless that step is
    /// InProgress, it clears MountingInProcess, fires TRANSFER_BOOSTER_COMPLETED to open the first
    /// TRANSFER_BUY_SCOUT step, and puts any open specialists dialog into its transfer tutorial
    /// mode.
    /// </summary>
    private void StartTranfserChain()
    {
        Debug.Log("StartTransferChain");
        if (!GetCurrentChain().GetCurrentStep().InProgress)
        {
            UIRoot11x11.MountingInProcess = false;
            OnTrigger(eTutorTrigger.TRANSFER_BOOSTER_COMPLETED);
            SpecialistsDialog dialog = SelravexUIRoot.Instance.GetComponentInChildren<SpecialistsDialog>();
            if(dialog != null)
            {
                dialog.SetTransferTutorial();
            }
        }
    }

    /// <summary>
    /// Makes sure the specialists dialog is open before TRANSFER_BUY_SCOUT opens its first step. A
    /// freshly shown dialog gets 0.2 seconds before StartTranfserChain runs. An existing dialog
    /// gets the trigger and SetTransferTutorial at once. Both paths clear MountingInProcess first
    /// and end by scrolling the dialog to the scout.
    /// </summary>
    private void InvokeStartTransferChain()
    {
        SpecialistsDialog dialog = SelravexUIRoot.Instance.GetComponentInChildren<SpecialistsDialog>();
        if(dialog == null)
        {
            Debug.Log("Specialists dialog is null, mounting dlg");
            UIRoot11x11.MountingInProcess = false;
            dialog = SpecialistsDialog.Show();
            Invoke("StartTranfserChain", 0.2f);
        }
        else
        {
            UIRoot11x11.MountingInProcess = false;
            OnTrigger(eTutorTrigger.TRANSFER_BOOSTER_COMPLETED);
            dialog.SetTransferTutorial();
        }
        dialog.ScrollToScout();
    }

    /// <summary>
    /// Handles SFS_TUTORIAL_PROGRESS_UPDATE. The payload's string value is parsed as an eTutorChain
    /// name, and Enum.Parse throws for a name that is not a member. Only TRANSFER_GIVE_BOOSTERS is
    /// acted on.
    /// </summary>
    void ProgressUpdateCallback(ExtentionBehaviour.CallEventArgs obj)
    {
        Debug.Log("Tutorial progressUpdateCallback");
        // After a skip that left every chain Done, updates are ignored, so this cannot restart the
        // tutorial.
        if(!_skipped)
        {
            string str = (obj.Content as common.Str).value;
            eTutorChain tutorialStep = (eTutorChain)System.Enum.Parse(typeof(eTutorChain), str);
            Debug.Log(string.Format("Tutorial step type: {0}", str));
            switch(tutorialStep)
            {
            case eTutorChain.TRANSFER_GIVE_BOOSTERS:
                {
                    Debug.Log("case eTutorChain.TRANSFER_GIVE_BOOSTERS");
                    TutorialChain chain = GetCurrentChain();
                    // With no chain current, TRANSFER_BUY_SCOUT starts at once, without the
                    // office, scout and multichain checks that CheckTutorStepCor applies.
                    if(chain == null)
                    {
                        Debug.Log("Chain is null, activating TRANSFER Chain");
                        TutorialChain transferChain = ChainForType(eTutorChain.TRANSFER_BUY_SCOUT);
                        transferChain.Active = true;
                        InvokeStartTransferChain();
                    }
                    break;
                }
            default:
                break;
            }
        }
    }

    /// <summary>
    /// Requires OFFICE above level 1, and by default no scouts yet. Example: office level 2 with
    /// scout level 0 gives true. With scout level 1, the result is true only when checkScoutBought
    /// is false. Office level 1 gives false either way.
    /// </summary>
    bool CheckTransferTutorialConditions(bool checkScoutBought = true)
    {
        var office = Globals.Instance.State.GetBuilding(eBuildingType.OFFICE);
        int scoutLevel = Globals.Instance.State.Staff.Scouts.Level;
        return office.Level > 1 && ((scoutLevel == 0) || !checkScoutBought);
    }

    /// <summary>
    /// Gate for TACTIC_TAB: BASE building at level 1 or higher.
    /// </summary>
    bool CheckTacticConditions()
    {
        var stadium = Globals.Instance.State.GetBuilding(eBuildingType.BASE);
        return stadium.Level >= 1;
    }

    /// <summary>
    /// Gate for ROLES_TAB: BASE building at level 2 or higher, so a BASE that meets it also meets
    /// the tactic gate.
    /// </summary>
    bool CheckRolesConditions()
    {
        var stadium = Globals.Instance.State.GetBuilding(eBuildingType.BASE);
        return stadium.Level >= 2;
    }

    /// <summary>
    /// Gate for STADIUM_UPGRADE: the STADIUM building at level exactly 1. OnTrigger closes the
    /// chain at any other level.
    /// </summary>
    bool CheckStadiumUpgradeConditions()
    {
        var stadium = Globals.Instance.State.GetBuilding(eBuildingType.STADIUM);
        return stadium.Level == 1;
    }

    /// <summary>
    /// Recomputes _currentMultichain from the conditional chains' Done and Active flags, going
    /// through the enum values in enum value order. The first group that has started but is not
    /// finished becomes current, and if none qualifies the field goes back to NONE. Example with
    /// the three TRANSFER chains: GIVE_BOOSTERS Done and the rest idle gives one in process with
    /// one Done, so TRANSFER becomes current. With all three Done, 3 is not below 3 and the group
    /// is passed over.
    /// </summary>
    public void CheckMultichains()
    {
        foreach(eTutorMultiChain multichainType in System.Enum.GetValues(typeof(eTutorMultiChain)))
        {
            if(multichainType != eTutorMultiChain.NONE)
            {
                List<TutorialChain> multichainChains = _chainsByCondition.FindAll(c => c.MultichainType == multichainType);
                if(multichainChains.Count > 0)
                {
                    List<TutorialChain> multichainChainsDone = multichainChains.FindAll(c => c.Done);
                    List<TutorialChain> multichainChainsActive = multichainChains.FindAll(c => c.Active);
                    int chainsInProcess = multichainChainsDone.Count + multichainChainsActive.Count;
                    if(chainsInProcess > 0 && multichainChainsDone.Count < multichainChains.Count)
                    {
                        _currentMultichain = multichainType;
                        return;
                    }
                }
            }
        }
        _currentMultichain = eTutorMultiChain.NONE;
    }

    /// <summary>
    /// Also true while _currentMultichain, as last computed by CheckMultichains, names a group even
    /// though none of its chains is Active. An example is the gap between two TRANSFER chains.
    /// </summary>
    public bool IsInTutorial()
    {
        return GetCurrentChain() != null || _currentMultichain != eTutorMultiChain.NONE;
    }

    /// <summary>
    /// True in the gap after TRANSFER_BUY_SCOUT is Done and before TRANSFER_FINISH is, provided
    /// TRANSFER is the recorded multichain.
    /// </summary>
    public bool IsOnBuyScoutStep()
    {
        return _currentMultichain == eTutorMultiChain.TRANSFER && 
                ChainForType(eTutorChain.TRANSFER_BUY_SCOUT).Done &&
                    !ChainForType(eTutorChain.TRANSFER_FINISH).Done;
    }
}
