/*
 * Lays stitch sprites, created once in Awake, along a circular arc from From to a point offset
 * from To, and turns each one to follow the arc; UpdatePositions can also be run from the
 * component's context menu.
 */
using UnityEngine;
using Selravex;
using Selravex.UI;
using System.Collections.Generic;

public class StitchDrawer : MonoBehaviour 
{
    [SerializeField]
    private GameObject StitchPrefab;
    [SerializeField]
    private int StitchCount;

    public Transform From;
    public Transform To;
    [Range(0f, 360f)]
    public float AngleSector = 180f;
    private List<SelravexUISprite> _stitches = new List<SelravexUISprite>();
	
    void Awake()
    {
        for (int i = 0; i < StitchCount; i++)
        {
            SelravexUISprite st = SelravexUtils.AddChild<SelravexUISprite>(gameObject, GlobalVars.StitchPath);
            _stitches.Add(st);
        }
    }

    [ContextMenu("Execute")]
    public void UpdatePositions()
    {
        Vector3 from = transform.InverseTransformPoint(From.position);
        Vector3 to = transform.InverseTransformPoint(To.position) + new Vector3(-150f, 50);
        Vector3 center = Utils.Center(from, to, AngleSector);
        float radius = (center - from).magnitude;

        float fromAngle = Mathf.Atan2(from.y - center.y, from.x - center.x);
        float toAngle = Mathf.Atan2(to.y - center.y, to.x - center.x);
        for (int i = 0; i < _stitches.Count; i++)
        {
            SelravexUISprite stitch = _stitches[i];
            // The fraction starts at 1/n, so no stitch sits at fromAngle and the last one sits at
            // toAngle; with 4 stitches it is 0.25, 0.5, 0.75, 1.
            float angle = Mathf.Lerp(fromAngle, toAngle, (i + 1f) / _stitches.Count);
            Vector3 pos = new Vector3(center.x + radius * Mathf.Cos(angle), center.y + radius * Mathf.Sin(angle));
            Vector3 dir = new Vector3 (center.y - pos.y, pos.x - center.x);
            // dir is the radius turned by 90°, which is the arc's tangent; Vector3.Angle gives an
            // unsigned 0–180° angle, measured from left past π/2 and from right otherwise.
            stitch.transform.localEulerAngles = new Vector3(0, 0, Vector3.Angle(angle > Mathf.PI / 2 ? Vector3.left : Vector3.right, dir));
            stitch.transform.localPosition = pos;
        }
    }
}
