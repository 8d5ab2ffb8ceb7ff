/*
 * Switches the system cursor between a hand texture and the default as the UI object under the
 * pointer changes. Tutorial content other than step text, default-cursor objects, dialog-info and
 * drag-scale widgets keep the default.
 */
using UnityEngine;
using Selravex;

public class CursorSetter : MonoBehaviour {
	
	[SerializeField]
	private Texture2D handCursor = null;
	
	private GameObject lastHovered = null;
	
	void Start () {
		Destroy(this);
	}
	
	// Update is called once per frame
	void Update () {
		// Acts only when the hovered object changes, so SetCursor is not called every frame.
		if (lastHovered != UICamera.hoveredObject)
		{
			lastHovered = UICamera.hoveredObject;
			bool state = true;
			TutorialChain chain = null;
			if (lastHovered != null && lastHovered.CompareTag("TutorialContent"))
			{
				// Tutorial content shows the hand only while the current step's content suffix is
				// StepText.
				chain = MonoBehaviourSingleton<TutorialController>.Instance.GetCurrentChain();
				if (chain != null && chain.GetCurrentStep() != null && chain.GetCurrentStep().ContentSuffix != "StepText")
				{
					//this canvas interfere with the panningball game, so we exclude them
					state = false;
				}	
			
				
			}
			else if (lastHovered == null || lastHovered.CompareTag("DefaultCursor") || lastHovered.name.IndexOf("DefaultCursor") != -1 
					 || lastHovered.GetComponent<SelravexUIDialogInfo>() != null 
					 || lastHovered.GetComponent<SelravexUIDragScaleWidget>() != null )
			{
				state = false;	
			}			
			
			if (state)
			{
				// The hotspot (6,1) is the texture pixel that marks the click point.
				Cursor.SetCursor(handCursor, new Vector2(6f,1f), CursorMode.Auto );
			}
			else
			{
				Cursor.SetCursor( null, Vector2.zero, CursorMode.Auto );   
			}
		}
		
		
	}
}
