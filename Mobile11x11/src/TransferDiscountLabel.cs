/*
 * Wraps a discount label so callers read and write its text through LabelStr.
 */
using UnityEngine;

using Selravex.Utils;
using Selravex.UI;

public class TransferDiscountLabel : MonoBehaviour
{
    [SerializeField]
    private SelravexUILabel discount;
    public string LabelStr
    {
        get { return discount.text; }
        set { discount.text = value; }
    }
}
