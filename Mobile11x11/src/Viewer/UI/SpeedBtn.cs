/*
 * Cycles the match speed on each click, wrapping from x4 back to x1, and raises OnSpeedChange;
 * Start raises it once with the initial x1.
 */
using System;
using Selravex.UI;
using UnityEngine;

namespace Viewer.UI
{
    public class SpeedBtn : MonoBehaviour
    {	
        public Action<eMatchTimeSpeed> OnSpeedChange;
		[SerializeField]
		private SelravexUILabel label;
		
		private eMatchTimeSpeed speed = eMatchTimeSpeed.x1;
		
        void Start()
        {
            // The empty handler keeps the delegate non-null, so it can be invoked directly.
            OnSpeedChange += (eMatchTimeSpeed matchSpeed) => 
            {
            };

			UIEventListener.Get(gameObject).onClick += OnSpeedClick;
			UpdateSpriteState((int)speed);
			OnSpeedChange(speed);
        }
		
		void OnSpeedClick(GameObject go) 
		{
			// speed++ steps to the next enum value; the label then shows that value's integer
			// after "x".
			if (speed == eMatchTimeSpeed.x4)
				speed = eMatchTimeSpeed.x1;
			else
				speed++;

			MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1);
			UpdateSpriteState((int)speed);		
			OnSpeedChange(speed);
		}
		
		void UpdateSpriteState(int speed)
		{
			label.text = "x" + speed.ToString();
		}
    }
}
