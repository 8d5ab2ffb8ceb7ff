/*
 * Shows a bought pack's image and a booster amount that adds the verification pack's base and
 * bonus amounts; for example, 100 plus 20 shows 120.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;
using Selravex.Utils;

public class SubscriptionBoughtContent : MonoBehaviour
{
	[SerializeField]
	private SelravexUISprite icon;

	[SerializeField]
	private SelravexUILabel label;

	public void Init(PackInfo packInfo)
	{
		var verificationPack = Globals.Instance.Parms.Products.GetVerificationPack(packInfo.ID);

		icon.spriteName = packInfo.Image;
		label.Format("booster_icon_big", verificationPack.Amount + verificationPack.BonusAmount);
	}
}
