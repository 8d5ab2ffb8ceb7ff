/*
 * Builds and drives an in-game encyclopedia screen: a collapsible menu of up to three levels on
 * the left, built from the menu data in the global parameters, and an info panel with a title,
 * formatted text and an image. Clicking a row calls SelectItemByIndex, which creates submenus
 * lazily, opens or closes them with scale and position tweens, sets highlights and refreshes the
 * text and image. Tween completion runs OnTweenEnd, then ClosePrevSubMenu, a bounds check and
 * EnableClick, which re-enables input. Jumping to an alias, from Init or from a link in the text,
 * records the index path in menuPath and walks it one level per EnableClick pass. The pass ends by
 * springing the selected row into view. The flags tweenIsActive, needToCloseSubMenu and
 * useAnimation are shared across these steps, so the call order matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Library11x11;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class EncyclopediaRulesContent : MonoBehaviour
{
    /// <summary>
    /// The menu scroll view.
    /// </summary>
    [SerializeField] private SelravexUIScrollView _menuScrollView;

    /// <summary>
    /// The menu container.
    /// </summary>
    [SerializeField] private GameObject _menuContainer;

    /// <summary>
    /// The content scroll view.
    /// </summary>
    [SerializeField] private SelravexUIScrollView _contentScrollView;

    /// <summary>
    /// Info panel widgets; _infoBg is also the reference frame used by EnableClick to decide
    /// whether the selected row is visible.
    /// </summary>
    [SerializeField] private SelravexUISprite _infoBg;
    [SerializeField] private SelravexUILabel _infoTitle;
    [SerializeField] private SelravexUILabel _infoText;

    /// <summary>
    /// _imageBg frames whichever picture UpdateImage shows: the sprite, the texture or a generated
    /// building image, and it is hidden when none applies.
    /// </summary>
    [SerializeField] private SelravexUISprite _imageBg;
    [SerializeField] private SelravexUISprite _imageSprite;
    [SerializeField] private SelravexUITexture _imageTexture;

    /// <summary>
    /// Atlases picked by UpdateImage from the item's icon type, and by UpdateInfoText as the source
    /// of inline images for the talent, position and perk pages.
    /// </summary>
    [SerializeField] private UIAtlas _screenshotsAtlas;
    [SerializeField] private UIAtlas _commonWithMipmapsAtlas;
    [SerializeField] private UIAtlas _commonAtlas;
    [SerializeField] private UIAtlas _specialistsAtlas;
    [SerializeField] private UIAtlas _playersCommonAtlas;

    /// <summary>
    /// Holders for the live widgets placed over the inline images of the three special help pages;
    /// each is created the first time its page is shown, then only switched active or inactive.
    /// </summary>
    private GameObject TalentStarsContainer;
    private GameObject PositionsContainer;
    private GameObject PerksContainer;

    /// <summary>
    /// Building picture from the previous selection; UpdateImage destroys it before drawing a new
    /// image.
    /// </summary>
    private BuildingImage _buildingImage;

    /// <summary>
    /// Top-level rows; their order matches the indices stored in each item's Data.menuIndex.
    /// </summary>
    private List<EncyclopediaMenuItem> menuItems;
    private EncyclopediaMenuItem selectedItem;
    /// <summary>
    /// Item whose submenu is currently open and which ClosePrevSubMenu may close once the selection
    /// moves outside it.
    /// </summary>
    private EncyclopediaMenuItem lastItemWithSubMenu;

    /// <summary>
    /// Cleared while Init jumps to an alias and while OnTweenEnd performs a pending close, so
    /// ToggleSubmenu and MoveMenuItems apply positions and scales at once instead of tweening.
    /// </summary>
    private bool useAnimation = true;

    /// <summary>
    /// While set, clicks routed to SelectItemByIndex are ignored; it is set when a submenu tween
    /// starts and cleared only in the last branch of EnableClick.
    /// </summary>
    private bool tweenIsActive;

    /// <summary>
    /// Set when a submenu other than lastItemWithSubMenu is closed, so OnTweenEnd still has to
    /// collapse lastItemWithSubMenu's own nested rows.
    /// </summary>
    private bool needToCloseSubMenu;

    /// <summary>
    /// Indices from the top level down to the alias target, for example [1,3,2]; null when no alias
    /// jump is in progress.
    /// </summary>
    private List<int> menuPath;

    /// <summary>
    /// Number of menuPath levels already selected during an alias jump. 1 and 2 select deeper
    /// levels, 3 scrolls the target into view, and 100 means no jump is pending, so EnableClick
    /// goes straight to re-enabling input.
    /// </summary>
    private int pathIndex = 100;
    /// <summary>
    /// Label width before any page switched it to ResizeFreely; the plain-text branch restores it.
    /// </summary>
    private int startInfoTextWidth;
    /// <summary>
    /// Order matters: entry i is shown on the i-th position_bg placeholder of the positions page.
    /// </summary>
    private List<Positions> positionsList;

    public EncyclopediaRulesContent() {

    }
    #region menu
    /// <summary>
    /// Creates the content.
    /// </summary>
    public void Init(string menuAlias)
    {
        // Only the top level is built here; deeper levels are created on first selection.
        menuItems = CreateMenu(null, EncyclopediaMenuItem.MenuType.MainMenu);
        menuItems[0].SetFullHeight();

        // Hooks FormatInfo into the label so links in the help text get their styling.
        _infoText.PreFormatFunc = FormatInfo;
        startInfoTextWidth = _infoText.width;
        positionsList = new List<Positions>()
        {
            Positions.GK,
            Positions.DL,
            Positions.DC,
            Positions.DR,
            Positions.DML,
            Positions.DMC,
            Positions.DMR,
            Positions.ML,
            Positions.MC,
            Positions.MR,
            Positions.AML,
            Positions.AMC,
            Positions.AMR,
            Positions.STL,
            Positions.STC,
            Positions.STR
        };

        // Without an alias the first top-level row is opened as the default page.
        if(string.IsNullOrEmpty(menuAlias)) {
            SelectItemByIndex(0);
        } else {
            // Animation is switched off so the menus leading to the alias open at once; it is
            // switched back on after the call returns.
            useAnimation = false;
            SelectItem(menuAlias);
            useAnimation = true;
        }
    }

    /// <summary>
    /// Searches the whole menu data tree from the root; returns false when no item has this alias.
    /// </summary>
    private bool SelectItem(string alias) {
        return SelectItem(Singleton<Globals>.Instance.Parms.EncyclopediaParameters.MenuData, alias, string.Empty);
    }

    /// <summary>
    /// Depth-first search. path holds the comma-separated indices of the ancestors, e.g. "1,3"
    /// while scanning the children of item 3 under top-level item 1. A match there at i = 2
    /// produces menuPath [1,3,2]. The first match in tree order wins.
    /// </summary>
    private bool SelectItem(List<EncyclopediaMenuItemData> dataItems, string alias, string path) {
        for(int i = 0; i < dataItems.Count; i++) {
            if(dataItems[i].menuAlias == alias) {
                menuPath = new List<int>();
                if(path.Length > 0) {
                    string[] menuPaths = path.Split(',');
                    foreach(string menuItem in menuPaths) {
                        menuPath.Add(int.Parse(menuItem));
                    }
                }
                menuPath.Add(i);


                // Finds how far the path can be selected right now: it descends only while the
                // submenu at that level is already open, leaving pathIndex at the first level
                // still closed or at the last index.
                List<EncyclopediaMenuItem> menu = menuItems;
                for(pathIndex = 0; pathIndex < menuPath.Count - 1; pathIndex++) {
                    if(!menu[menuPath[pathIndex]].SubMenuOpened) {
                        break;
                    }
                    menu = menu[menuPath[pathIndex]].SubMenu;
                }
                // Selects only the levels reachable now; EnableClick selects the remaining levels
                // one by one after each open animation. For [1,3,2] with item 1 closed, pathIndex
                // is 0 and only item 1 is selected here.
                SelectItemByIndex(menuPath[0], pathIndex >= 1 ? menuPath[1] : -1, pathIndex >= 2 ? menuPath[2] : -1);
                return true;
            } else if(dataItems[i].subMenu != null) {
                if(SelectItem(dataItems[i].subMenu, alias, path + (path.Length > 0 ? "," + i : i.ToString()))) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Selects the item by index.
    /// </summary>
    /// <param name="menuIndex">Menu index.</param>
    /// <param name="subMenuIndex">Sub menu index.</param>
    private void SelectItemByIndex(int menuIndex, int subMenuIndex = -1, int secondSubMenuIndex = -1, bool checkTween = true)
    {
        // User clicks are dropped during a tween; the steps of an alias walk pass checkTween =
        // false so they can run while the menu is still locked.
        if (checkTween && tweenIsActive)
        {
            return;
        }

        // Links in the text stay unclickable until EnableClick finishes, so a new jump cannot
        // start midway.
        _infoText.GetComponent<Collider>().enabled = false;

        EncyclopediaMenuItem item = menuItems[menuIndex];
        if (item.Data.subMenu != null)
        {
            // Submenu rows are created on first use and reused afterwards.
            if (item.SubMenu == null)
            {
                item.SubMenu = CreateMenu(item, EncyclopediaMenuItem.MenuType.SubMenu);
            }
            // Clicking a top-level row toggles its submenu; a deeper selection opens it only when
            // it is closed and never closes it.
            if (subMenuIndex == -1 || !item.SubMenuOpened)
            {
                ToggleSubmenu(item, null);
            }

            if (subMenuIndex != -1 && item.Data.subMenu[subMenuIndex].subMenu != null)
            {
                if (item.SubMenu[subMenuIndex].SubMenu == null)
                {
                    item.SubMenu[subMenuIndex].SubMenu = CreateMenu(item.SubMenu[subMenuIndex], EncyclopediaMenuItem.MenuType.SecondSubMenu);
                }
                if (secondSubMenuIndex == -1 || !item.SubMenu[subMenuIndex].SubMenuOpened)
                {
                    // currentSubMenuItemsCount counts every visible row under the top-level item,
                    // including open nested rows, so ToggleSubmenu can shift the top-level rows by
                    // the right height. E.g. 4 rows plus a nested 3 gives 7, and closing the
                    // nested menu returns it to 4.
                    int menuIndexFactor = item.SubMenu[subMenuIndex].SubMenuOpened ? -1 : 1;
                    item.currentSubMenuItemsCount += menuIndexFactor * item.SubMenu[subMenuIndex].SubMenu.Count;
                    ToggleSubmenu(item.SubMenu[subMenuIndex], item);
                }
            }
        }

        // The highlight is removed from the previous top-level row only when the selection moves
        // to a different top-level branch.
        if (selectedItem != null && selectedItem.Data.menuIndex != menuIndex)
        {
            menuItems[selectedItem.Data.menuIndex].Select(false, false);
        }
        // For a third-level target the previous selection is re-marked with Select(true, false)
        // before the new target is selected.
        if (secondSubMenuIndex != -1)
        {
            selectedItem.Select(true, false);
        }
        EncyclopediaMenuItem selectTarget;
        if (subMenuIndex == -1)
        {
            selectTarget = item;
        }
        else if (secondSubMenuIndex == -1)
        {
            selectTarget = item.SubMenu[subMenuIndex];
        }
        else
        {
            selectTarget = item.SubMenu[subMenuIndex].SubMenu[secondSubMenuIndex];
        }
        selectTarget.Select(true, true);

        selectedItem = selectTarget;

        // During an alias walk the text and image are refreshed only on the final step, so
        // intermediate levels do not flash their pages.
        if (menuPath == null || pathIndex >= menuPath.Count - 1)
        {
            UpdateInfoText();
            UpdateImage();
            _contentScrollView.ResetPosition();
        }

        // An open submenu keeps its rows marked; for a second-level target the sibling rows are
        // unmarked and the top-level parent is marked.
        if (selectTarget.SubMenu != null)
        {
            if (selectTarget.SubMenuOpened)
            {
                foreach (EncyclopediaMenuItem row in selectTarget.SubMenu)
                {
                    row.Select(true, false);
                }
                if (selectTarget.ItemType == EncyclopediaMenuItem.MenuType.SubMenu)
                {
                    foreach (EncyclopediaMenuItem row in item.SubMenu)
                    {
                        if (row != selectTarget)
                        {
                            row.Select(false, false);
                        }
                    }
                    item.Select(true, false);
                }
            }
        }
        else if (selectTarget.ItemType == EncyclopediaMenuItem.MenuType.SubMenu)
        {
            foreach (EncyclopediaMenuItem row in item.SubMenu)
            {
                if (row != selectTarget)
                {
                    row.Select(true, false);
                }
            }
            item.Select(true, true);
        }

        // With animation off, or when the target has no submenu, no new tween is needed for the
        // target, so the end-of-transition chain starts here.
        if (!useAnimation || selectedItem.SubMenu == null)
        {
            OnTweenEnd();
        }
    }

    /// <summary>
    /// Updates the info text.
    /// </summary>
    private void UpdateInfoText()
    {
        // Title and body are set through localisation aliases; three body aliases get inline
        // widgets, and every other alias is handled as plain text.
        _infoTitle.Alias = selectedItem.Data.titleAlias;

        _infoText.Alias = selectedItem.Data.infoAlias;
        if(selectedItem.Data.infoAlias == "help_text_talent") {
            // ResizeFreely lets the label grow in width for the inline images, which is why the
            // plain branch restores startInfoTextWidth.
            _infoText.overflowMethod = UILabel.Overflow.ResizeFreely;
            _infoText.Images = _commonWithMipmapsAtlas;
            _infoText.DefaultImageOffsetY = 10;
            // Fifteen placeholders: each inline sprite only marks a spot, and a talent widget for
            // values 1 to 15 is placed over it.
            _infoText.Format("talent_star", "talent_star", "talent_star", "talent_star", "talent_star",
                             "talent_star", "talent_star", "talent_star", "talent_star", "talent_star",
                             "talent_star", "talent_star", "talent_star", "talent_star", "talent_star");
            // Widgets are built once; on later visits the stored container is just reactivated,
            // which assumes the placeholder layout is unchanged.
            bool isCreated = false;
            if(TalentStarsContainer == null) {
                isCreated = true;
                TalentStarsContainer = NGUITools.AddChild(_infoText.gameObject);
            } else {
                isCreated = false;
                TalentStarsContainer.SetActive(true);
            }
            for(int i = 0; i < _infoText.ImagesInfo.Count; i++) {
                // The atlas placeholder is hidden so that only the widget drawn over it is
                // visible.
                _infoText.ImagesInfo[i].Sprite.gameObject.SetActive(false);
                if(isCreated) {
                    var star = TalentStarsContainer.AddChild<PlayerTalent>(GlobalVars.PlayerTalentBigPath);
                    star.transform.localPosition = _infoText.ImagesInfo[i].Sprite.transform.localPosition;
                    star.Talent = i + 1;
                    star.Table.pivot = UIWidget.Pivot.Left;
                    // The depth is raised so the widget renders above the label.
                    star.gameObject.AdjustDepth(5, true);
                }
            }
            // Containers from the other special pages are hidden so that only this page's widgets
            // remain over the label.
            if(PositionsContainer != null) {
                PositionsContainer.SetActive(false);
            }
            if(PerksContainer != null) {
                PerksContainer.SetActive(false);
            }
        } else if(selectedItem.Data.infoAlias == "help_text_positions") {
            _infoText.overflowMethod = UILabel.Overflow.ResizeFreely;
            _infoText.Images = _playersCommonAtlas;
            _infoText.DefaultImageOffsetY = 10;
            // Sixteen placeholders, one per entry of positionsList, in the same order.
            _infoText.Format("position_bg", "position_bg", "position_bg", "position_bg", "position_bg",
                            "position_bg", "position_bg", "position_bg", "position_bg", "position_bg",
                            "position_bg", "position_bg", "position_bg", "position_bg", "position_bg",
                             "position_bg");
            bool isCreated = false;
            if(PositionsContainer == null) {
                isCreated = true;
                PositionsContainer = NGUITools.AddChild(_infoText.gameObject);
            } else {
                isCreated = false;
                PositionsContainer.SetActive(true);
            }
            for(int i = 0; i < _infoText.ImagesInfo.Count; i++) {
                _infoText.ImagesInfo[i].Sprite.gameObject.SetActive(false);
                if(isCreated) {
                    var position = PositionsContainer.AddChild<PlayerPosition>(GlobalVars.PlayerPositionBigPath);
                    // Shifted right by half the widget width, since the placeholder position is
                    // used as the widget's left edge.
                    position.transform.localPosition = _infoText.ImagesInfo[i].Sprite.transform.localPosition + Vector3.right * (position.Width / 2);
                    position.SetPositions(positionsList[i], 0);
                    // The collider is disabled so touches reach the label and its links instead of
                    // the position widget.
                    position.SinglePosSpr.GetComponent<Collider>().enabled = false;
                    position.gameObject.AdjustDepth(5, true);
                }
            }
            if(TalentStarsContainer != null) {
                TalentStarsContainer.SetActive(false);
            }
            if(PerksContainer != null) {
                PerksContainer.SetActive(false);
            }
        } else if(selectedItem.Data.infoAlias == "help_text_perks") {
            _infoText.overflowMethod = UILabel.Overflow.ResizeFreely;
            _infoText.Images = _commonAtlas;
            _infoText.DefaultImageOffsetY = 10;
            // Three placeholders, filled with the penaltist perk at levels 1 to 3.
            _infoText.Format("perk_bg", "perk_bg",
                "perk_bg");
            bool isCreated = false;
            if(PerksContainer == null) {
                isCreated = true;
                PerksContainer = NGUITools.AddChild(_infoText.gameObject);
            } else {
                isCreated = false;
                PerksContainer.SetActive(true);
            }
            for(int i = 0; i < _infoText.ImagesInfo.Count; i++) {
                _infoText.ImagesInfo[i].Sprite.gameObject.SetActive(false);
                if(isCreated) {
                    var perk = PerksContainer.AddChild<PerkIcon>(GlobalVars.PerkIconBigPath);
                    perk.transform.localPosition = _infoText.ImagesInfo[i].Sprite.transform.localPosition;
                    perk.SetPerk(new Pair<Perk, int> () {First = Perk.PENALTIST, Second = i + 1 });
                    perk.GetComponent<Collider>().enabled = false;
                    perk.gameObject.AdjustDepth(5, true);
                }
            }
            if(TalentStarsContainer != null) {
                TalentStarsContainer.SetActive(false);
            }
            if(PositionsContainer != null) {
                PositionsContainer.SetActive(false);
            }
        } else {
            // Plain page: inline image offset, height-only resizing and the original width are all
            // reset, since a special page may have changed them.
            _infoText.DefaultImageOffsetY = 0;
            _infoText.overflowMethod = UILabel.Overflow.ResizeHeight;
            _infoText.width = startInfoTextWidth;
            if(TalentStarsContainer != null) {
                TalentStarsContainer.SetActive(false);
            }
            if(PositionsContainer != null) {
                PositionsContainer.SetActive(false);
            }
            if(PerksContainer != null) {
                PerksContainer.SetActive(false);
            }
            // The text goes through FormatInfo whether or not the label uses formatting, so links
            // are styled either way.
            if(!_infoText.FormatUse) {
                _infoText.text = FormatInfo(_infoText.text);
            } else {
                _infoText.Format();
            }
        }
    }

    /// <summary>
    /// Updates the image.
    /// </summary>
    private void UpdateImage()
    {
        // At most one of atlas, texturePath and building ends up set; the first one found below
        // decides the picture.
        UIAtlas atlas = null;
        string texturePath = null;
        Building building = null;
        switch (selectedItem.Data.iconType)
        {
            case EncyclopediaImageType.ScreenshotTexture:
                texturePath = GlobalVars.ScreenshotTexturesPath;
                break;
            // Screenshot sprites set none of the three sources, so this case falls through to
            // hiding the image frame.
            case EncyclopediaImageType.ScreenshotSprite:
                break;
            case EncyclopediaImageType.CommonWithMipmaps:
                atlas = _commonWithMipmapsAtlas;
                break;
            case EncyclopediaImageType.Common:
                atlas = _commonAtlas;
                break;
            case EncyclopediaImageType.MatchCentre:
                texturePath = GlobalVars.MatchTypeTexturesPath;
                break;
            case EncyclopediaImageType.Specialists:
                atlas = _specialistsAtlas;
                break;
            case EncyclopediaImageType.MasterClass:
                texturePath = GlobalVars.MasterClassTexturesPath;
                break;
            case EncyclopediaImageType.STADIUM:
            case EncyclopediaImageType.BASE:
            case EncyclopediaImageType.OFFICE:
            case EncyclopediaImageType.SHOP:
            case EncyclopediaImageType.TRAINING_FIELD:
            case EncyclopediaImageType.PARKING:
            case EncyclopediaImageType.HOTEL:
            case EncyclopediaImageType.RESTAURANT:
            case EncyclopediaImageType.GUILD_HOUSE:
            case EncyclopediaImageType.TICKET:
            case EncyclopediaImageType.MEDICAL_CENTRE:
                // The icon type name must also be an eBuildingType name; Enum.Parse throws an
                // ArgumentException otherwise.
                var buildingType = (eBuildingType)Enum.Parse(typeof(eBuildingType), selectedItem.Data.iconType.ToString());
                building = Singleton<Globals>.Instance.State.GetBuilding(buildingType);
                break;
        }
        // The building image is rebuilt for every selection, so the previous one is destroyed even
        // when the new item shows no building.
        if (_buildingImage != null)
        {
            NGUITools.Destroy(_buildingImage.gameObject);
        }
        // The frame sits 50 units below the bottom of the info text, so UpdateInfoText must run
        // first for the text height to be current.
        _imageBg.transform.localPosition = new Vector3(0, _infoText.transform.localPosition.y - _infoText.height - imageBgTopPad);

        if (atlas != null)
        {
            _imageBg.gameObject.SetActive(true);
            _imageSprite.gameObject.SetActive(true);
            _imageSprite.atlas = atlas;
            _imageSprite.spriteName = selectedItem.Data.icon;
            // Pixel-perfect sizing gives the sprite its native size before setSize scales it down
            // to at most 993 wide.
            _imageSprite.MakePixelPerfect();
            _imageTexture.gameObject.SetActive(false);
            setSize(_imageSprite);
        }
        else if (texturePath != null)
        {
            _imageBg.gameObject.SetActive(true);
            _imageTexture.gameObject.SetActive(true);
            // The file is loaded as the folder path plus the icon name plus ".png".
            _imageTexture.mainTexture = GlobalLoad.Get<Texture>(string.Format("{0}{1}.png", texturePath, selectedItem.Data.icon), string.Empty);
            // Fixed sizes for known textures; an icon not listed keeps whatever width and height
            // the texture widget had before.
            switch (selectedItem.Data.icon)
            {
                case "championship_divisions":
                    _imageTexture.width = 993;
                    _imageTexture.height = 557;
                    break;
                case "clan":
                    _imageTexture.width = 993;
                    _imageTexture.height = 790;
                    break;
                case "main":
                    _imageTexture.width = 993;
                    _imageTexture.height = 557;
                    break;
                case "masterclass":
                    _imageTexture.width = 993;
                    _imageTexture.height = 557;
                    break;
                case "matchcentre":
                    _imageTexture.width = 993;
                    _imageTexture.height = 557;
                    break;
                case "player":
                    _imageTexture.width = 993;
                    _imageTexture.height = 229;
                    break;
                case "player_injury":
                    _imageTexture.width = 993;
                    _imageTexture.height = 229;
                    break;
                case "player_level":
                    _imageTexture.width = 993;
                    _imageTexture.height = 229;
                    break;
                case "player_perk":
                    _imageTexture.width = 993;
                    _imageTexture.height = 229;
                    break;
                case "player_position":
                    _imageTexture.width = 993;
                    _imageTexture.height = 229;
                    break;
                case "player_stamina":
                    _imageTexture.width = 993;
                    _imageTexture.height = 229;
                    break;
                case "player_superposition":
                    _imageTexture.width = 993;
                    _imageTexture.height = 229;
                    break;
                case "player_talent":
                    _imageTexture.width = 993;
                    _imageTexture.height = 229;
                    break;
                case "players_rarity":
                    _imageTexture.width = 993;
                    _imageTexture.height = 557;
                    break;
                case "pvp_league_screen":
                    _imageTexture.width = 993;
                    _imageTexture.height = 764;
                    break;
                case "quests":
                    _imageTexture.width = 993;
                    _imageTexture.height = 761;
                    break;
                case "quests_paid":
                    _imageTexture.width = 993;
                    _imageTexture.height = 758;
                    break;
                case "roles":
                    _imageTexture.width = 993;
                    _imageTexture.height = 557;
                    break;
                case "scheme":
                    _imageTexture.width = 993;
                    _imageTexture.height = 557;
                    break;
                case "skill":
                    _imageTexture.width = 993;
                    _imageTexture.height = 257;
                    break;
                case "specialists":
                    _imageTexture.width = 993;
                    _imageTexture.height = 662;
                    break;
                case "stadium_upgrades":
                    _imageTexture.width = 993;
                    _imageTexture.height = 557;
                    break;
                case "tactics_screen":
                    _imageTexture.width = 993;
                    _imageTexture.height = 557;
                    break;
                case "team":
                    _imageTexture.width = 993;
                    _imageTexture.height = 557;
                    break;
                case "transfer":
                    _imageTexture.width = 993;
                    _imageTexture.height = 557;
                    break;

                // These 1314-wide textures are scaled by setSize to 993/1314 ≈ 0.756, giving about
                // 993 × 422.
                case "championship":
                    _imageTexture.width = 1314;
                    _imageTexture.height = 558;
                    break;
                case "pvp_league":
                    _imageTexture.width = 1314;
                    _imageTexture.height = 558;
                    break;
                case "pvp_tournament":
                    _imageTexture.width = 1314;
                    _imageTexture.height = 558;
                    break;
                case "world_tour":
                    _imageTexture.width = 1314;
                    _imageTexture.height = 558;
                    break;

                case "ball":
                    _imageTexture.width = 857;
                    _imageTexture.height = 345;
                    break;
                case "individual":
                    _imageTexture.width = 857;
                    _imageTexture.height = 345;
                    break;
                case "tactics":
                    _imageTexture.width = 857;
                    _imageTexture.height = 345;
                    break;
            }
            setSize(_imageTexture);
            _imageSprite.gameObject.SetActive(false);
        }
        else if (building != null)
        {
            _imageBg.gameObject.SetActive(true);
            _buildingImage = Utils.AddBuildingImage(_imageBg.gameObject);
            // For building items the icon string holds the level number; int.Parse throws a
            // FormatException on anything else.
            _buildingImage.Level = int.Parse(selectedItem.Data.icon);
            _buildingImage.BuildingData = building;
            // The building picture is always scaled to exactly 993 wide, enlarging it when it is
            // narrower.
            setSize(_buildingImage.Widget, true);
            // The picture is placed below the frame's origin by its scaled height plus a 25-unit
            // gap.
            _buildingImage.transform.localPosition = new Vector3(0, -_buildingImage.Widget.height * _buildingImage.Widget.transform.localScale.x - imagePad);
            _imageTexture.gameObject.SetActive(false);
            _imageSprite.gameObject.SetActive(false);
        }
        else
        {
            _imageBg.gameObject.SetActive(false);
        }
    }
    private const int menuPadX = 0;
    private const int menuPadY = -2;
    private const int depthStep = 3;
    private const int imageBgTopPad = 50;
    private const int imagePad = 25;
    private const float maxImageWidth = 993;
    /// <summary>
    /// Scales a widget down to 993 units wide, or to that width whenever setMaxWidth is set, then
    /// sizes the frame to the scaled picture plus 50 on each axis. E.g. 1314 × 558 gives scale ≈
    /// 0.756 and a frame of 1043 × 472, while 857 × 345 stays at scale 1 with a frame of 907 × 395.
    /// </summary>
    private void setSize(UIWidget image, bool setMaxWidth = false) {
        float scale = 1;
        if(image.width > maxImageWidth || setMaxWidth) {
            scale = maxImageWidth / image.width;
            image.transform.localScale = new Vector3(scale, scale, 1);
        }
        // The scale is reset even when no shrink is needed, since the same sprite or texture
        // widget may carry a reduced scale from an earlier item.
        image.transform.localScale = new Vector3(scale, scale, 1);
        _imageBg.width =
        Mathf.RoundToInt(image.width * scale) + imageBgTopPad;
        _imageBg.height = Mathf.RoundToInt(image.height * scale) + imageBgTopPad;
    }
    /// <summary>
    /// Creates the menu.
    /// </summary>
    /// <returns>The menu.</returns>
    /// <param name="parentMenuItem">Parent menu item.</param>
    /// <param name="menuType">Menu type.</param>
    private List<EncyclopediaMenuItem> CreateMenu(EncyclopediaMenuItem parentMenuItem, EncyclopediaMenuItem.MenuType menuType)
    {
        List<EncyclopediaMenuItem> items = new List<EncyclopediaMenuItem>();

        GameObject container;
        List<EncyclopediaMenuItemData> dataItems;
        // A submenu gets its own container under the parent row, placed one row height below it
        // and created with zero Y scale, so it starts collapsed until ToggleSubmenu scales it
        // open.
        if (menuType != EncyclopediaMenuItem.MenuType.MainMenu)
        {
            container = NGUITools.AddChild(parentMenuItem.gameObject);
            container.transform.localPosition = Vector3.down * parentMenuItem.Height;
            container.transform.localScale = new Vector3(1f, 0, 1f);
            dataItems = parentMenuItem.Data.subMenu;
            // The visible row count starts at the direct children; nested rows are added when they
            // open.
            parentMenuItem.currentSubMenuItemsCount = dataItems.Count;
        }
        else
        {
            container = _menuContainer;
            dataItems = Singleton<Globals>.Instance.Parms.EncyclopediaParameters.MenuData;
        }

        for (int i = 0; i < dataItems.Count; ++i)
        {
            EncyclopediaMenuItem item = container.AddChild<EncyclopediaMenuItem>(GlobalVars.EncyclopediaMenuItemPath);
            // Rows are stacked downward one row height apart; top-level rows get an extra offset
            // of -2.
            item.transform.localPosition = new Vector3(menuType == EncyclopediaMenuItem.MenuType.MainMenu ? menuPadX : menuPadX, -i * item.Height + (menuType == EncyclopediaMenuItem.MenuType.MainMenu ? menuPadY : 0));
            // The depth is raised by (count + 1) × 3 for every row in the list.
            item.gameObject.AdjustDepth((dataItems.Count + 1) * depthStep, true);
            // Every row reports clicks back through SelectItemByIndex; the last argument is true
            // only for the first top-level row.
            item.Init(menuType, dataItems[i], SelectItemByIndex, menuType == EncyclopediaMenuItem.MenuType.MainMenu ? i == 0 : false);
            // Only the last row of each list keeps its separator line shown permanently.
            if(i == dataItems.Count - 1) {
                item.ShowLineAlways = true;
            }
            items.Add(item);
        }

        return items;
    }

    /// <summary>
    /// Toggles the submenu.
    /// </summary>
    /// <param name="menuItem">Menu item.</param>
    /// <param name="parentMenuItem">Parent menu item.</param>
    /// <param name="moveParentItemsOnly">If set to <c>true</c> move parent items only.</param>
    private void ToggleSubmenu(EncyclopediaMenuItem menuItem, EncyclopediaMenuItem parentMenuItem, bool moveParentItemsOnly = false)
    {
        // Flips the open state of one submenu, scales its container open or shut, and shifts the
        // rows below it by the submenu's height.
        menuItem.SubMenuOpened = !menuItem.SubMenuOpened;
        if (menuItem.SubMenuOpened)
        {
            // The container is activated before it is scaled open; when closing it is deactivated
            // later in OnTweenEnd, after the shrink finishes.
            menuItem.SubMenu[0].transform.parent.gameObject.SetActive(true);
        }
        else
        {
            // Closing the remembered open item clears it; closing any other item leaves a pending
            // close for OnTweenEnd.
            if (menuItem == lastItemWithSubMenu)
            {
                lastItemWithSubMenu = null;
            }
            else
            {
                needToCloseSubMenu = true;
            }
        }

        if (useAnimation)
        {
            tweenIsActive = true;
            // Scrolling is disabled during the tween and re-enabled at the end of EnableClick;
            // OnTweenEnd is called when the scale tween finishes.
            _menuScrollView.enabled = false; ;
            TweenScale.Begin(menuItem.SubMenu[0].transform.parent.gameObject, 0.2f, menuItem.SubMenuOpened ? Vector3.one : new Vector3(1f, 0, 1f)).AddOnFinished(OnTweenEnd);
        }
        else
        {
            menuItem.SubMenu[0].transform.parent.localScale = menuItem.SubMenuOpened ? Vector3.one : new Vector3(1f, 0, 1f);
        }

        Vector3 dy;
        if (parentMenuItem != null)
        {
            // Nested submenu: its siblings inside the parent's list move by its row count × the
            // first row's height + 2, e.g. 3 × 60 + 2 = 182, and the same distance is applied to
            // the top-level rows below.
            dy = (menuItem.SubMenuOpened ? Vector3.down : Vector3.up) * (menuItem.SubMenu[0].Height * menuItem.SubMenu.Count + -menuPadY);
            MoveMenuItems(parentMenuItem.SubMenu, menuItem.Data.subMenuIndex, dy);
        }
        else
        {
            //Для действий с подменю 1-го уровня
            dy = (menuItem.SubMenuOpened ? Vector3.down : Vector3.up) * (menuItem.SubMenu[0].Height * menuItem.currentSubMenuItemsCount + -menuPadY);
        }
        // moveParentItemsOnly skips the top-level shift when that distance was already covered by
        // an earlier move.
        if (!moveParentItemsOnly)
        {
            MoveMenuItems(menuItems, menuItem.Data.menuIndex, dy);
        }
    }

    /// <summary>
    /// Moves the menu items.
    /// </summary>
    /// <param name="menuList">Menu list.</param>
    /// <param name="itemIndex">Item index.</param>
    /// <param name="dy">Dy.</param>
    private void MoveMenuItems(List<EncyclopediaMenuItem> menuList, int itemIndex, Vector3 dy)
    {
        // Only rows after itemIndex move; rows above the toggled item stay in place.
        for (int i = itemIndex + 1; i < menuList.Count; ++i)
        {
            if (useAnimation)
            {
                TweenPosition.Begin(menuList[i].gameObject, 0.2f, menuList[i].transform.localPosition + dy);
            }
            else
            {
                menuList[i].transform.localPosition += dy;
            }
        }
    }

    /// <summary>
    /// Raises the tween end event.
    /// </summary>
    private void OnTweenEnd()
    {
        // Pending close: lastItemWithSubMenu's nested rows are collapsed instantly, and only its
        // siblings move, because the top-level shift just made was computed from a count that
        // still included those rows.
        if (needToCloseSubMenu)
        {
            useAnimation = false;
            menuItems[lastItemWithSubMenu.Data.menuIndex].currentSubMenuItemsCount -= lastItemWithSubMenu.SubMenu.Count;
            ToggleSubmenu(lastItemWithSubMenu, menuItems[lastItemWithSubMenu.Data.menuIndex], true);
            useAnimation = true;
            needToCloseSubMenu = false;
        }

        // When a previous submenu is being closed, this pass stops here; the closing toggle starts
        // another tween that calls OnTweenEnd again.
        if (!ClosePrevSubMenu()) {
            if(selectedItem.SubMenu != null && !selectedItem.SubMenuOpened)
            {
                // A closed submenu's container is deactivated only now, after its shrink tween has
                // run.
                selectedItem.SubMenu[0].transform.parent.gameObject.SetActive(false);
                selectedItem.UpdateLine();
            }
            if (useAnimation)
            {
                // With animation, the bounds check is deferred by one frame; otherwise it runs at
                // once.
                StartCoroutine(CheckBoundsNextFrame());
            } else {
                CheckBounds();
            }
        }
    }

    private IEnumerator CheckBoundsNextFrame() {
        yield return null;
        CheckBounds();
    }
    private void CheckBounds() {
        // The scroll view is pulled back inside its bounds, instantly when animation is off. If it
        // had to move with animation, input is unlocked when the spring finishes; otherwise it is
        // unlocked right away.
        if (_menuScrollView.RestrictWithinBounds(!useAnimation) && useAnimation)
        {
            SpringPanel springPanel = _menuScrollView.GetComponent<SpringPanel>();
            springPanel.onFinished += OnSpringEnd;
        }
        else
        {
            EnableClick();
        }
    }

    /// <summary>
    /// Returns true and schedules a close when the remembered open submenu is unrelated to the new
    /// selection, meaning neither its parent, its child nor a second-level row. Otherwise it
    /// records which item now holds the open submenu and returns false.
    /// </summary>
    private bool ClosePrevSubMenu()
    {
        if (lastItemWithSubMenu != null && lastItemWithSubMenu != selectedItem && selectedItem.ItemType != EncyclopediaMenuItem.MenuType.SecondSubMenu && !lastItemWithSubMenu.SubMenu.Exists(delegate(EncyclopediaMenuItem x)
        {
            return x == selectedItem;
        }))
        {
            if (selectedItem.SubMenu == null || !selectedItem.SubMenu.Exists(delegate(EncyclopediaMenuItem x)
            {
                return x == lastItemWithSubMenu;
            }))
            {
                // The same top-level index means the remembered item is a second-level row in the
                // current branch, so only it is closed; otherwise the whole top-level branch that
                // owns it is closed.
                if (lastItemWithSubMenu.Data.menuIndex == selectedItem.Data.menuIndex)
                {
                    StartCoroutine(CloseLastMenu());
                }
                else
                {
                    StartCoroutine(CloseMainMenu());
                }
                return true;
            }
        }

        // The new holder is the selection itself if its submenu is open, or else the nearest
        // ancestor row that owns the selection's list.
        if (selectedItem.SubMenuOpened)
        {
            lastItemWithSubMenu = selectedItem;
        } else if (selectedItem.ItemType == EncyclopediaMenuItem.MenuType.SecondSubMenu) {
            lastItemWithSubMenu = menuItems[selectedItem.Data.menuIndex].SubMenu[selectedItem.Data.subMenuIndex];
        } else if (selectedItem.ItemType == EncyclopediaMenuItem.MenuType.SubMenu) {
            lastItemWithSubMenu = menuItems[selectedItem.Data.menuIndex];
        } else {
            lastItemWithSubMenu = null;
        }

        return false;
    }

    private IEnumerator CloseLastMenu()
    {
        // Waits one frame, then removes the nested rows from the top-level count before closing,
        // so the shift distances stay consistent.
        yield return null;
        menuItems[lastItemWithSubMenu.Data.menuIndex].currentSubMenuItemsCount -= lastItemWithSubMenu.SubMenu.Count;
        ToggleSubmenu(lastItemWithSubMenu, menuItems[lastItemWithSubMenu.Data.menuIndex], false);
    }

    private IEnumerator CloseMainMenu()
    {
        // Closes the entire top-level branch that contained the remembered item, one frame later.
        yield return null;
        ToggleSubmenu(menuItems[lastItemWithSubMenu.Data.menuIndex], null, false);
    }

    /// <summary>
    /// Raises the spring end event.
    /// </summary>
    private void OnSpringEnd()
    {
        SpringPanel springPanel = _menuScrollView.GetComponent<SpringPanel>();
        // Unsubscribing keeps later springs on the same panel from calling EnableClick again.
        springPanel.onFinished -= OnSpringEnd;
        EnableClick();
    }

    /// <summary>
    /// Enables the click.
    /// </summary>
    private void EnableClick()
    {
        // Advances an alias walk by one level per call. Once menuPath has no deeper index, the
        // step jumps to 3. E.g. for [1,3] the steps go 0→1, selecting (1,3), then 2→3.
        if (pathIndex <= 2)
        {
            pathIndex++;
            if (pathIndex >= menuPath.Count)
            {
                pathIndex = 3;
            }
        }
        if (pathIndex == 1)
        {
            SelectItemByIndex(menuPath[0], menuPath[1], -1, false);
        }
        else if (pathIndex == 2)
        {
            SelectItemByIndex(menuPath[0], menuPath[1], menuPath[2], false);
        }
        else if (pathIndex == 3)
        {
            pathIndex = 100;
            menuPath = null;
            // The selected row's position is converted into the info background's space to test
            // whether it lies outside the visible area.
            Vector3 ptSelectedItemInContent = Utils.TransformPoint(selectedItem.transform.parent, _infoBg.transform, selectedItem.transform.localPosition);
            // A positive dyDown means the row reaches below the area and the panel springs up by
            // that amount. E.g. height 60, area 800, y -780 gives 60 - 20 = 40. A negative dyUp
            // means the row is above the top.
            float dyDown = selectedItem.Height - (_infoBg.height + ptSelectedItemInContent.y);
            float dyUp = -ptSelectedItemInContent.y;
            float dy;
            if (dyDown > 0) {
                dy = dyDown;
            } else if (dyUp < 0) {
                dy = dyUp;
            } else {
                dy = 0;
            }
            if (dy != 0) {
                SpringPanel springPanel = SpringPanel.Begin(_menuScrollView.gameObject, _menuScrollView.transform.localPosition + Vector3.up * dy, 10f);
                springPanel.onFinished += OnSpringEnd;
            } else {
                // With nothing to scroll, the recursive call finds pathIndex at 100 and falls
                // through to unlocking input.
                EnableClick();
            }
        }
        else
        {
            // Final step: links, clicks and scrolling are all re-enabled.
            _infoText.GetComponent<Collider>().enabled = true;
            tweenIsActive = false;
            _menuScrollView.enabled = true;
        }
    }
    #endregion

    #region info
    public void OnInfoTextClick() {
        // A link's value is a menu alias, so clicking it jumps through SelectItem to that
        // encyclopedia entry; unknown aliases are only logged.
        string url = _infoText.GetUrlAtPosition(UICamera.lastWorldPosition);
        if (!string.IsNullOrEmpty(url) && !SelectItem(url))
        {
            Debug.Log("Error alias: " + _infoText.Alias + ". Unknown url: " + url);

        }
    }

    public string FormatInfo(string infoText)
    {
        // Each [url=...] span is wrapped in underline and blue-colour markup, with the closing
        // tags added after [/url] in reverse order so the nesting stays balanced.
        infoText = infoText.Replace("[url=", "[u][c][0000ff][url=").Replace("[/url]", "[/url][-][/c][/u]");
        return infoText;
    }

    #endregion
}
