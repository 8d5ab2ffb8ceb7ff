/*
 * Builds the encyclopedia menu tree from a YAML mapping, making one item per child mapping and
 * recursing into each item's Children mapping. Parse stores the top-level list in MenuData.
 * ParseMenuData passes the parent's indices down, so each item carries the position path that
 * leads to it.
 */
using System.Collections.Generic;
using Selravex.Yaml;

public class EncyclopediaParams
{
	public List<EncyclopediaMenuItemData> MenuData { get; private set; }

	public void Parse (Mapping data)
	{
		MenuData = ParseMenuData(data);
	}

	private List<EncyclopediaMenuItemData> ParseMenuData (Mapping menu, int menuIndex = -1, int subMenuIndex = -1)
	{
		List<EncyclopediaMenuItemData> list = new List<EncyclopediaMenuItemData>();
		int i = 0;

		foreach (Mapping m in menu)
		{
			EncyclopediaMenuItemData menuData = new EncyclopediaMenuItemData();

			// Top-level items get their position as menuIndex. Second-level items keep the
			// parent's menuIndex and take their own position as subMenuIndex. Deeper items also
			// keep the parent's subMenuIndex and take their position as secondSubMenuIndex. For
			// example, the third child of the second child of the first root item gets (0, 1, 2).
			if (menuIndex != -1)
			{
				menuData.menuIndex = menuIndex;

				if (subMenuIndex != -1)
				{
					menuData.subMenuIndex = subMenuIndex;
					menuData.secondSubMenuIndex = i;
				}
				else
				{
					menuData.subMenuIndex = i;
				}
			}
			else menuData.menuIndex = i;

			menuData.menuAlias = m.key;
			menuData.titleAlias = m.GetText("Title").text;
			menuData.infoAlias = m.GetText("Text").text;

			// Icon is read only when IconType is present; otherwise icon stays null and the type
			// is None. Enum.Parse throws if the text names no EncyclopediaImageType member.
			if (m.GetText("IconType") != null)
			{
				menuData.iconType = (EncyclopediaImageType)System.Enum.Parse(typeof (EncyclopediaImageType), m.GetText("IconType").text);
				menuData.icon = m.GetText("Icon").text;
			}
			else
			{
				menuData.iconType = EncyclopediaImageType.None;
			}

			list.Add(menuData);

			Mapping subMenu = m.GetMapping("Children");
			if(subMenu != null)
			{
				menuData.subMenu = ParseMenuData(subMenu, menuData.menuIndex, menuData.subMenuIndex);
			}

			i++;
		}

		return list;
	}
}
