/*
 * Drives the bottom bar of the championship screen. When the current division is finished, only
 * the continue button is shown. Otherwise the bar shows the stage and tour, the opponent's name
 * and shirt, and a play button. UpdatePlayButton switches that button between a paid early start
 * with a countdown, fed by GlobalTimer ticks, and a plain play label. The countdown calls
 * UpdatePlayButton again when time runs out. CheckSize centers the opponent name between the stage
 * label and the play button.
 */
using System;
using UnityEngine;
using Mobile11x11;
using Selravex.Utils;

public class ChampionshipBottom : MonoBehaviour
{
    [SerializeField]
    Selravex.UI.SelravexUISprite _bg;
    public Selravex.UI.SelravexUISprite Bg { get { return _bg; } }

    [SerializeField]
    DialogButtonCreator _continueBtnCreator;

    [SerializeField]
    DialogButtonCreator _playBtnCreator;
    
    [SerializeField]
    UIButton _info;

    [SerializeField]
    Selravex.UI.SelravexUILabel _opponentName;

    [SerializeField]
    UIWidget _shirtContainer;

    [SerializeField]
    Selravex.UI.SelravexUILabel _stageLabel;

    [SerializeField]
    Selravex.UI.SelravexUILabel _timeLabel;

    private DialogButton _continueButton;
    public DialogButton ContinueButton { get { return _continueButton; } }
	private DialogButton _playButton;
    public DialogButton PlayButton { get { return _playButton; } }
	
    private ShirtCell _shirt;

    private ChampionshipParticipant _opponent;

    const int TimePosDx = -28;

    // Use this for initialization
    void Awake()
    {
        // Buttons are created before Init because Init toggles and relabels them.
        _continueButton = _continueBtnCreator.CreateButton();
        _continueButton.gameObject.SetActive(false);
		
        _playButton = _playBtnCreator.CreateButton();
		_playButton.tag = "TutorialMatch";

        Init();
    }

    public void Init()
    {
        if ( Globals.Instance.State.Championship.CurrentDivision.IsFinished )
        {
            _continueButton.gameObject.SetActive( true );

            _info.gameObject.SetActive( false );
            _opponentName.gameObject.SetActive( false );
            _shirtContainer.gameObject.SetActive( false );
            _stageLabel.gameObject.SetActive( false );
            _playButton.gameObject.SetActive( false );
            _timeLabel.gameObject.SetActive( false );
        }
        else
        {
            // The shirt cell is created once and reused when Init runs again.
            if ( _shirt == null )
            {
                _shirt = Selravex.SelravexUtils.AddChild<ShirtCell>( _shirtContainer.gameObject, GlobalVars.ShirtCellPath );
                _shirt.Align = CellDataAlign.Center;
                _shirt.UpdateAlign();
            }

            _continueButton.gameObject.SetActive( false );

            _info.gameObject.SetActive( true );
            _opponentName.gameObject.SetActive( true );
            _shirtContainer.gameObject.SetActive( true );
            _stageLabel.gameObject.SetActive( true );
            _playButton.gameObject.SetActive( true );

            // The tour text shows the current tour over the participant count minus one: in tour 3
            // with 8 participants it reads 3/7.
            _stageLabel.text = Localization.Get( "championship_title" ).String + "\n[i]" +
                               String.Format( Localization.Get( "championship_results_tour" ).String, 
                               (Globals.Instance.State.Championship.CurrentDivision.CurrentTour.ToString() + "/" + (Globals.Instance.State.Championship.CurrentDivision.Participants.Count - 1)));

            UpdatePlayButton();

            _opponent = Globals.Instance.State.Championship.OpponentTeam;
            _opponentName.text = _opponent.UIName;
            _shirt.Data = _opponent;

            Utils.UpdateAnchors( this.gameObject );
        }
    }

    public void CheckSize()
    {
        Utils.UpdateAnchors( this.gameObject );

        // This is the midpoint between the stage label's x plus its width and the play button's x
        // minus half its width. For example, 100 + 300 and 900 - 100 give (400 + 800) / 2 = 600.
        int xPos = (int)((_stageLabel.transform.localPosition.x + _stageLabel.width + _playButton.transform.localPosition.x - _playButton.Width / 2) / 2);

        _opponentName.transform.localPosition = new Vector3( xPos, _opponentName.transform.localPosition.y );
        // The time label follows the name, shifted by TimePosDx.
        _timeLabel.transform.localPosition = new Vector3( _opponentName.transform.localPosition.x + TimePosDx, _timeLabel.transform.localPosition.y );
    }

    public void UpdatePlayButton()
    {
        // The paid early start applies only while no match was bought and the wait is still
        // running. Otherwise the button shows the plain play label.
        if ( !Globals.Instance.State.Championship.CurrentDivision.BoughtMatch && Globals.Instance.State.Championship.CurrentDivision.NextMatchTimeLeft > 0 )
        {
            _playButton.Label.Alias = "image_value47";
            _playButton.Label.Format( "booster_icon_big", Globals.Instance.State.Championship.CurrentDivision.GetNextRefreshPrice() );

            _timeLabel.gameObject.SetActive( true );
            // The name moves to the negated y of the time label less 10. The else branch puts it
            // back at y 0.
            _opponentName.transform.localPosition = new Vector3( _opponentName.transform.localPosition.x, -_timeLabel.transform.localPosition.y - 10 );

            UpdateTimerLabel();
            // This subscription drives the countdown. It is removed in the else branch once time
            // is up, and in OnDestroy.
            GlobalTimer.Instnce.addEventListener( GlobalTimer.EVENT_TICK, UpdateTimerLabel );
        }
        else
        {
            _playButton.Label.Alias = "play";

            _timeLabel.gameObject.SetActive( false );
            _opponentName.transform.localPosition = new Vector3( _opponentName.transform.localPosition.x, 0 );
			
			_shirtContainer.UpdateAnchors();
			
			Utils.UpdateAnchors( _info.gameObject );

            GlobalTimer.Instnce.removeEventListener( GlobalTimer.EVENT_TICK, UpdateTimerLabel );
        }
    }

    protected void UpdateTimerLabel( ExtentionBehaviour.CallEventArgs callEventArgs = null )
    {
        _timeLabel.Format( "clock_icon", Utils.FormatTime( (int)Globals.Instance.State.Championship.CurrentDivision.NextMatchTimeLeft, null, "time" ) );

        // When the countdown reaches zero, UpdatePlayButton switches to the plain play label and
        // unsubscribes from ticks.
        if ( Globals.Instance.State.Championship.CurrentDivision.NextMatchTimeLeft <= 0 )
        {
            UpdatePlayButton();
        }
    }

    void OnDestroy()
    {
        // Without this, the global timer would keep calling UpdateTimerLabel on a destroyed
        // object.
        GlobalTimer.Instnce.removeEventListener( GlobalTimer.EVENT_TICK, UpdateTimerLabel );
    }

    public void OnChampionshipInfoClick()
    {
        TeamProfileDialog.Show( Globals.Instance.State.Championship.OpponentTeam );
    }
}
