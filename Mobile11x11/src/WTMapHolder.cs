/*
 * Base for world-tour map views. Setting MapType creates the map texture on first use, loads the
 * zone or world image, and places the map using the scale and position saved in Settings.
 * PositionToSettings writes the current position back, so subclasses hook it to map changes.
 */
using UnityEngine;
using Mobile11x11;

public class WTMapHolder : MonoBehaviour {
	protected eWTZones _mapType; 

	protected UITexture Map;
	
	protected eWTZones MapType {
		set {
			_mapType = value;

			// The texture widget is created once and reused when the type changes.
			if(Map == null) {
				Map = NGUITools.AddChild<UITexture>(gameObject);
				Map.gameObject.name = "Map";
			}
			
			if(value != eWTZones.E_WORLD) {
				WTParmZone wtZoneParm = Globals.Instance.Parms.WorldTourParms.GetZone(value);
				Map.mainTexture = GlobalLoad.Get<Texture>(GlobalVars.WTMapsPath + wtZoneParm.MapTextureName + ".png");
			}
			else {
				Map.mainTexture = GlobalLoad.Get<Texture>(GlobalVars.WTMapsPath + "wt_world_map.png");
			}

			// Fixed map size, used below for centring.
			Map.width = 2692;
			Map.height = 1336;

			float mapScale = Settings.Instance.GetScaleForZone(value);
			Map.transform.localScale = new Vector3(mapScale, mapScale, 1f);
			Vector3 pos = Settings.Instance.GetPositionForZone(value);
			// float.MaxValue in x means nothing is saved. The map is then centred horizontally
			// over the parent UIPanel, and its y comes from the size difference; the parent must
			// have a UIPanel. Example: panel 1920 by 1080 at scale 1 gives x = round((1920 - 2692)
			// / 2) = -386 and y = round((1336 - 1080) / 2) = 128.
			if (pos.x == float.MaxValue)
			{
				UIPanel panel = transform.parent.GetComponent<UIPanel>();
				pos.x = Mathf.Round((panel.width - Map.width * mapScale) / 2f);
				pos.y = Mathf.Round((Map.height * mapScale - panel.height) / 2f);
				Settings.Instance.SetPositionForZone(value, pos, mapScale);
			}
			Map.transform.localPosition = Settings.Instance.GetPositionForZone(value);
		}
	}

	protected void PositionToSettings()
	{
		// Scale is stored as a single value taken from x, matching the uniform scale applied
		// above.
		Settings.Instance.SetPositionForZone(_mapType, Map.transform.localPosition, Map.transform.localScale.x);
	}
}
