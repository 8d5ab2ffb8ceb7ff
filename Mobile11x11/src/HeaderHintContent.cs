/*
 * Gives header hint content access to its label.
 */
using UnityEngine;
using Selravex.UI;

public class HeaderHintContent : MonoBehaviour
{
    [SerializeField] private SelravexUILabel _label;

    public SelravexUILabel Label
    {
        get { return _label; }
    }
}
