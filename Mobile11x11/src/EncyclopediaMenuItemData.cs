/*
 * One node of the encyclopedia menu tree; each index field left at -1 means the item sits above
 * that depth.
 */
using System.Collections.Generic;

public class EncyclopediaMenuItemData
{
	public int menuIndex;
	public string menuAlias;
	public string titleAlias;
	public string infoAlias;
	public EncyclopediaImageType iconType;
	public string icon;
	public List<EncyclopediaMenuItemData> subMenu;
	public int subMenuIndex = -1;
	public int secondSubMenuIndex = -1;
}
