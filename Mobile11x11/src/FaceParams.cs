/*
 * Stores skin and hair colors by numeric id. Adding with an existing id replaces the color, and
 * looking up an unknown id returns Color.red instead of throwing.
 */
using System.Collections.Generic;
using UnityEngine;

public class FaceParams {

	private  Dictionary<int, Color> SkinColorHolder = new Dictionary<int, Color>();
	private  Dictionary<int, Color> HearColorHolder = new Dictionary<int, Color>();
	
	public void AddColorToSkinColorHolde(int id, Color color){
		SkinColorHolder[id] = color;
	}
	
	public void AddColorToHairColorHolder(int id, Color color){
		HearColorHolder[id] = color;
	}
	
	public Color GetSkinColor(int id){
		if(SkinColorHolder.ContainsKey(id)){
			return SkinColorHolder[id];
		}
		return Color.red;
	}
	
	public Color GetHairColor(int id){
		if(HearColorHolder.ContainsKey(id)){
			return HearColorHolder[id];
		}
		return Color.red;
	}

}
