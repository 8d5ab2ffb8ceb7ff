/*
 * Content of the VIP level-up dialog. It shows the level's icon and adds a VipInfoItem for that
 * level under the container.
 */
using UnityEngine;
using Selravex;
using Selravex.UI;

public class VipLevelUpContent : MonoBehaviour {
	private const float MaxInfoWidth = 1850f;
	private const float MaxInfoHeight = 630f;
	
	[SerializeField] private SelravexUISprite vipIcon;
	[SerializeField] private SelravexUILabel availableLabel;
	[SerializeField] private GameObject vipInfoContainer;
	
	public void Init(int level) {
		// The sprite is looked up by the level number as its name.
		vipIcon.spriteName = level.ToString();
		
		VipInfoItem vipInfoItem = SelravexUtils.AddChild<VipInfoItem>(vipInfoContainer, GlobalVars.VipLevelUpInfoPath);
		vipInfoItem.Init(level);
	}
}
