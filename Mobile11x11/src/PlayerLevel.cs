/*
 * Shows a player's level with bonuses beside an icon in one of two sizes. When a training-end
 * event arrives for this same player object, it refreshes the number and plays a scale tween. If
 * OnTweenEnd is called while the tween runs forward, it plays the tween back. The listener is
 * added in Start and removed in OnDestroy.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class PlayerLevel : MonoBehaviour {
	
	public SelravexUILabel Level;
	public SelravexUISprite Icon;
	public TweenScale Tween;
	public HeaderHintCreator hintCreator;
	Player _player;

	public enum eType { BIG, SMALL }
	eType _type;
	
	void Start () 
	{
		EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END, OnTrainEnd);
	}

	void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END, OnTrainEnd);
	}

	public Player Player 
	{
		set 
		{
			_player = value;
			Level.text = _player.LevelWhisBonuses + "";
		}
	}

	public int Lvl 
	{
		// Parses the label text back, so it throws if the text is not a plain integer.
		get { return int.Parse(Level.text); }
		set { Level.text = value + ""; }
	}

	public eType Type {
		set {
			_type = value;
			switch (_type) {
				case eType.BIG:
					Icon.width = 90;
					Icon.height = 90;
					Level.fontSize = 48;
					break;

				case eType.SMALL:
					Icon.width = 76;
					Icon.height = 76;
					Level.fontSize = 42;
					break;
			}
		}
	}

	public void OnTweenEnd() 
	{
		if(Tween.direction == AnimationOrTween.Direction.Forward) 
		{
			Tween.PlayReverse();
		}
	}

	void OnTrainEnd(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		if (_player == callEventArgs.Content)
		{
		    Tween.PlayForward();
            Level.text = _player.LevelWhisBonuses + "";
		}
	}
}
