/*
 * Base for promo dialog bodies; PromoDialog assigns Dialog and calls ShowContent on refresh to
 * reveal objects that start hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class PromoContent : MonoBehaviour 
{
    [HideInInspector]
    public PromoDialog Dialog;

    [SerializeField]
    private List<GameObject> _preHidedContent;

    public virtual void ShowContent()
    {
        foreach (GameObject go in _preHidedContent)
        {
            go.SetActive(true);
        }
    }
}
