/*
 * When the tablet debug flag is off, moves the statistics panel and field, enlarges the field,
 * shifts the left anchor and then reapplies the anchors.
 */
using UnityEngine;


public class SchemeResize : MonoBehaviour 
{	
	public UIWidget Statistic;
	public UIWidget Field;
	
	private void Start()
	{
		if (!SystemProperties.IsTabletDebug)
		{
			Statistic.gameObject.transform.localPosition = new Vector3(-30, 762, 0);
			Field.gameObject.transform.localPosition = new Vector3(0, 87, 0);
			Field.gameObject.transform.localScale = new Vector3(1.18f, 1.18f, 1);

			GetComponent<UIWidget>().leftAnchor.absolute = -1168;
			Utils.UpdateAnchors(gameObject);
		}
	}
}
