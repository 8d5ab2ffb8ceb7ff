/*
 * Builds a player's face from layered sprites. Each part's sprite name is a fixed prefix plus the
 * index stored in PlayerHead. Skin color is shared by the face and nose. Hair color is shared by
 * the hair, beard and eyebrows. Fade sets one alpha on all seven layers.
 */
using UnityEngine;

using Mobile11x11;
using Selravex.UI;

public class PlayerHeadComposer : MonoBehaviour 
{
	public SelravexUISprite Face;
	public SelravexUISprite Eyes;
	public SelravexUISprite Eyebrows;
	public SelravexUISprite Nose;
	public SelravexUISprite Mouth;
	public SelravexUISprite Beard;
	public SelravexUISprite Hair;
	
	#region PlayerHead
	
	public PlayerHead Head
	{
		set 
		{
			// Names are prefix plus index; for example, Face = 3 gives "face_3".
			Face.spriteName = "face_" + value.Face;
			Eyes.spriteName = "eyes_" + value.Eyes;
			Eyebrows.spriteName = "brows_" + value.Eyebrows;
			Nose.spriteName = "nose_" + value.Nose;
			Mouth.spriteName = "lips_" + value.Mouth;
			Beard.spriteName = "beard_" + value.Beard;
			
			// Beard and hair are the only optional parts. Their objects are hidden when the atlas
			// has no sprite for the composed name.
			if (Beard.GetAtlasSprite() == null)
			{
				Beard.gameObject.SetActive(false);
			}
			else
			{
				Beard.gameObject.SetActive(true);
			}
			
			Hair.spriteName = "hair_" + value.Hair;
			
			if (Hair.GetAtlasSprite() == null)
			{
				Hair.gameObject.SetActive(false);
			}
			else
			{
				Hair.gameObject.SetActive(true);
			}

			Color CommonColor = Globals.Instance.Parms.FaceParameters.GetSkinColor(value.SkinColor);
			Nose.color = Face.color = CommonColor;
			Hair.color = Globals.Instance.Parms.FaceParameters.GetHairColor(value.HairColor);
			Beard.color = Hair.color;
			Eyebrows.color = Hair.color;
		}
	}
	
	public void Fade(float alpha)
	{
		Face.alpha = alpha;
		Eyes.alpha = alpha;
		Eyebrows.alpha = alpha;
		Nose.alpha = alpha;
		Mouth.alpha = alpha;
		Beard.alpha = alpha;	
		Hair.alpha = alpha;		
	}
	
	#endregion
}
