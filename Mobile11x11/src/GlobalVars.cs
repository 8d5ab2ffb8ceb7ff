/*
 * Holds the program's shared asset locations and a few numeric settings as static read-only
 * fields, and on first use links the regular Tahoma font to its bold variant for the UI label
 * class. Nearly every field is a relative path string: prefab paths ending in ".prefab", folder
 * prefixes ending in "/", sound file paths, and texture folders whose second segment is built from
 * ResolutionInfo.Current in upper case. The two fonts are loaded through GlobalLoad.Get during
 * type initialization, and the static constructor then adds an entry to SelravexUILabel.BoldFonts
 * keyed by the regular font's name. C# runs all field initializers in textual order before the
 * static constructor body, so both fonts are loaded before that entry is added. Because the class
 * has an explicit static constructor, this whole sequence runs once, at the first access to any
 * member, so the bold entry exists only after some code has read a member of GlobalVars.
 */
using Selravex.UI;
using UnityEngine;

/// <summary>
/// Being static, the class cannot be instantiated and only holds shared values. Every field is
/// static readonly rather than const, so each value is assigned once during type initialization and
/// cannot be reassigned afterwards. Callers read it from this class at run time instead of having
/// it copied into their own compiled code, as const would do. Readonly also allows initializers
/// that call methods, such as GlobalLoad.Get and ResolutionInfo.Current.ToUpper(), which a const
/// declaration cannot contain.
/// </summary>
public static class GlobalVars
{
	// Начало глобальных переменных
	public static readonly Font TahomaFont = GlobalLoad.Get<Font>("Font/tahoma.ttf", string.Empty);

    /// <summary>
    /// Loaded straight after TahomaFont. Both fonts are ready before the static constructor body
    /// runs, so moving either declaration within the field list would not change that. The
    /// constructor uses TahomaFont.name as the key and this font as the value. If the load left
    /// TahomaFont null, reading its name would throw inside the static constructor. The runtime
    /// would then raise a TypeInitializationException on that access and on every later access to
    /// any GlobalVars member.
    /// </summary>
    public static readonly Font TahomaBoldFont = GlobalLoad.Get<Font>("Font/tahomabd.ttf", string.Empty);
	
    /// <summary>
    /// A shared integer setting with the value 10. Because it is a readonly field and not a literal
    /// repeated in callers, changing it here changes it for every reader at once.
    /// </summary>
    public static readonly int BuildingDepthFactor = 10;

    /// <summary>
    /// Fixed identifier 111, kept in one place so every comparison against it uses the same number.
    /// A caller that hard-codes 111 itself would not follow a change made here.
    /// </summary>
    public static readonly int NewZealandCountryID = 111;

    /// <summary>
    /// Holds 100 as the first identifier of its range. Only the starting value is defined here, so
    /// any upper bound or range check has to come from the code that reads it.
    /// </summary>
    public static readonly int FirstVipShirtID = 100;

	// Диалоги
	public static readonly string MainDialogPath = "GUI/Prefabs/Common/Dialog/MainDialog.prefab";

	/// <summary>
	/// The dialog shells in this group are full relative paths that include the ".prefab"
	/// extension. They use the same form as the font paths passed to GlobalLoad.Get above. Apart
	/// from TutorialDialogPath, all of them sit in GUI/Prefabs/Common/Dialog.
	/// </summary>
	public static readonly string MainTabsDialogPath = "GUI/Prefabs/Common/Dialog/MainTabsDialog.prefab";
	
	/// <summary>
	/// Fullscreen variants have three separate prefabs: a plain shell, a shell with tabs, and one
	/// for content. Each needs its own field because the file names differ.
	/// </summary>
	public static readonly string FullscreenDialogPath = "GUI/Prefabs/Common/Dialog/FullscreenDialog.prefab";
	
	public static readonly string FullscreenTabsDialogPath = "GUI/Prefabs/Common/Dialog/FullscreenTabsDialog.prefab";
	
	public static readonly string FullscreenContentDialogPath = "GUI/Prefabs/Common/Dialog/FullscreenContentDialog.prefab";

    public static readonly string WorldTourDialogPath = "GUI/Prefabs/Common/Dialog/WorldTourDialog.prefab";

	/// <summary>
	/// The simple shell shares the Common/Dialog folder with the other shells, so moving that
	/// folder means updating all of these strings and DialogButtonsPath together.
	/// </summary>
	public static readonly string SimpleDialogPath = "GUI/Prefabs/Common/Dialog/SimpleDialog.prefab";
	
	/// <summary>
	/// Unlike the other dialog shells, this one lives under the TutorialDialog folder, next to the
	/// tutorial content and girl folders defined further down.
	/// </summary>
	public static readonly string TutorialDialogPath = "GUI/Prefabs/TutorialDialog/TutorialDialog.prefab";

	/// <summary>
	/// A folder prefix, not a prefab: it ends in "/", so a full path is formed by appending a file
	/// name, e.g. "GUI/Prefabs/Common/Dialog/" + "OkButton.prefab" gives
	/// "GUI/Prefabs/Common/Dialog/OkButton.prefab". It names the same folder as the dialog shells
	/// above.
	/// </summary>
	public static readonly string DialogButtonsPath = "GUI/Prefabs/Common/Dialog/";
	
	/// <summary>
	/// The tab button is kept in the dialog folder rather than with the tab dialogs' content, so
	/// both tab shells above can reference the same prefab.
	/// </summary>
	public static readonly string TabButtonPath = "GUI/Prefabs/Common/Dialog/TabButton.prefab";
	
	// Таблицы (BaseTable, TableHeader, TableRow, MatchPlayerRow, ScrollBar)
	public static readonly string BaseTablePath = "GUI/Prefabs/Common/Table/BaseTable.prefab";

	/// <summary>
	/// The table parts come as separate prefabs: a header, a header cell, several row kinds and a
	/// text cell. A table is therefore made of several of these pieces, not a single asset.
	/// </summary>
	public static readonly string TableHeaderPath = "GUI/Prefabs/Common/Table/TableHeader.prefab";

	public static readonly string HeaderCellPath = "GUI/Prefabs/Common/Table/HeaderCell.prefab";
	
	public static readonly string TableRowPath = "GUI/Prefabs/Common/Table/TableRow.prefab";

	/// <summary>
	/// Replay, player and match-player rows are distinct prefabs from the generic TableRowPath, so
	/// each row kind can change its layout without affecting the others.
	/// </summary>
	public static readonly string ReplayRowPath = "GUI/Prefabs/Common/Table/ReplayRow.prefab";

    public static readonly string PlayerRowPath = "GUI/Prefabs/Common/Table/PlayerRow.prefab";

	public static readonly string MatchPlayerRowPath = "GUI/Prefabs/Common/Table/MatchPlayerRow.prefab";
	
	public static readonly string TextCellPath = "GUI/Prefabs/Common/Table/TextCell.prefab";

    /// <summary>
    /// This scroll bar lives in Common/Table. ScrollBarBluePath, further down, names a different
    /// prefab in Common, so the two are not interchangeable.
    /// </summary>
    public static readonly string ScrollBarPath = "GUI/Prefabs/Common/Table/ScrollBar.prefab";
	
	// Подсказки (BaseHint, Preloader, HeaderHint)
	public static readonly string BaseHintPath = "GUI/Prefabs/Common/BaseHint.prefab";
	
	public static readonly string PreloaderPath = "GUI/Prefabs/Common/Preloader.prefab";
	
	/// <summary>
	/// The hint shell here is in Common. HeaderHintContentPath, further down, names a separate
	/// content prefab in the HeaderHint folder, so changing one does not change the other.
	/// </summary>
	public static readonly string HeaderHintPath = "GUI/Prefabs/Common/HeaderHint.prefab";
    
	// Изобрадения зданий
	public static readonly string BuildingImagePath = "GUI/Prefabs/Common/BuildingImage.prefab";
	
	/// <summary>
	/// The box variant is a separate prefab from BuildingImagePath above. MapBuildingImagePath,
	/// further down, is a third, map-specific one in MainGui.
	/// </summary>
	public static readonly string BuildingImageBoxPath = "GUI/Prefabs/Common/BuildingImageBox.prefab";
	
	// Пользовательские данные (Money, UnionPoints, Freebe, Xp, Brick, Cement, etc.)
	public static readonly string UserValuesPath = "GUI/Prefabs/Common/UserValues.prefab";
	
	/// <summary>
	/// One value item prefab next to the UserValues container above. The flag, plus-button and
	/// colour-picker entries that follow share the same Common folder.
	/// </summary>
	public static readonly string ValueItemPath = "GUI/Prefabs/Common/ValueItem.prefab";
	
	/// <summary>
	/// This big flag is a Common prefab. PlayerFlagBigPath in the PlayersGrid section is a
	/// different file, so the two are not interchangeable.
	/// </summary>
	public static readonly string FlagBigPath = "GUI/Prefabs/Common/FlagBig.prefab";
	
	public static readonly string PlusButtonPath = "GUI/Prefabs/Common/PlusButton.prefab";
	
	public static readonly string ColorPickerPath = "GUI/Prefabs/Common/ColorPicker/ColorPicker.prefab";
	
	/// <summary>
	/// The colour picker and its item are kept together in their own ColorPicker subfolder.
	/// Relocating the picker means updating both paths.
	/// </summary>
	public static readonly string ColorItemPath = "GUI/Prefabs/Common/ColorPicker/ColorItem.prefab";
	
	/// <summary>
	/// A second scroll bar prefab, separate from ScrollBarPath in Common/Table. The two strings
	/// differ in both folder and file name.
	/// </summary>
	public static readonly string ScrollBarBluePath = "GUI/Prefabs/Common/ScrollBarBlue.prefab";

	public static readonly string ImageItemPath = "GUI/Prefabs/Common/ImageItem.prefab";
	
	// Контент диалогов игровых окон
	// Диалог, запрашивающий недостающие ресурсы игрока
	public static readonly string NotEnoughResourcesContentPath = "GUI/Prefabs/NotEnoughResourcesDialog/NotEnoughResourcesContent.prefab";
	
	// Диалог Повышения ранга (Manager)
	public static readonly string ManagerLvlUpDialogContentPath = "GUI/Prefabs/ManagerLvlUpDialog/ManagerLvlUpDialogContent.prefab";

	// Диалог РЕЙТИНГИ
	// Таблица рейтингов Кланов
	public static readonly string TopClubsContentPath = "GUI/Prefabs/Rating/TopClubsContent.prefab";
	
	// Таблица рейтингов Игроков
	public static readonly string TopPlayersContentPath = "GUI/Prefabs/Rating/TopPlayersContent.prefab";
	
	// Поиск игрока
	public static readonly string SearchPlayerContentPath = "GUI/Prefabs/Rating/SearchPlayerContent.prefab";
	
	// Диалог Сообщения
	public static readonly string MessageContentPath = "GUI/Prefabs/MessageDialog/MessageContent.prefab";

	// Диалог Сообщения Init
	public static readonly string MessageInitContentPath = "Init/MessageDialog/MessageContent.prefab";
	
	// Контент диалога Выбора команды
	public static readonly string ChooseCommandContentPath = "GUI/Prefabs/ChooseCommandDialog/ChooseCommandContent.prefab";
	
	// Контент диалога Выбора команды "Смена имени"
	public static readonly string ChangeNameContentPath = "GUI/Prefabs/ChooseCommandDialog/ChangeNameContent.prefab";
	
	// Контент диалога Выбора состава
	public static readonly string ChooseFormContentPath = "GUI/Prefabs/ChooseFormDialog/ChooseFormContent.prefab";
	
	// Контент диалога Статистики
	public static readonly string StatisticInfoContentPath = "GUI/Prefabs/StatisticInfoDialog/StatisticInfoContents.prefab";
	
	// Контент диалога Конструкции Стадиона
	public static readonly string ConstructionContentPath = "GUI/Prefabs/ConstructionDialog/ConstructionContent.prefab";
	
	/// <summary>
	/// The stadium-upgrade content in the ConstructionDialog folder is a different prefab from
	/// StadiumUpgradeContentPath, which lives in the StadiumUpgradeDialog folder.
	/// </summary>
	public static readonly string ConstructionStadiumUpgradeContentPath = "GUI/Prefabs/ConstructionDialog/ConstructionStadiumUpgradeContent.prefab";
	
	/// <summary>
	/// The resource bar sits in the construction dialog folder, not in Common, so it shares that
	/// folder's location with the construction content prefabs.
	/// </summary>
	public static readonly string ResourceBarPath = "GUI/Prefabs/ConstructionDialog/ResourceBar.prefab";
	
	// Контент диалога Доступность в Магазине игроков
	public static readonly string AvailabilityContentPath = "GUI/Prefabs/AvailabilityDialog/AvailabilityContent.prefab";
	
	// Контент диалога Трансфера
	public static readonly string TransferContentPath = "GUI/Prefabs/TransferDialog/TransferContent.prefab";
	
	// Контент диалога "Выставите игрока на продажу"
	public static readonly string TransferSaleContentPath = "GUI/Prefabs/TransferDialog/TransferSaleContent.prefab";
	
	// Контент диалога "Список игроков" (Таблица фигурантов)
	public static readonly string PlayerListContentPath = "GUI/Prefabs/PlayerList/PlayerListContent.prefab";
	
	// Контент диалога Конструктора
	public static readonly string BuilderContentPath = "GUI/Prefabs/Builder/BuilderContent.prefab";
	
	// Контент диалога Мирового турнира (выбор континента)
	public static readonly string WTZonesContentPath = "GUI/Prefabs/WorldTour/WTZonesContent.prefab";
	
	// Контент диалога Мирового турнира (выбор субрегиона)
	public static readonly string WTSubZonesContentPath = "GUI/Prefabs/WorldTour/WTSubZonesContent.prefab";
	
	// Контент диалога Мирового турнира (выбор страны)
	public static readonly string WTContriesContentPath = "GUI/Prefabs/WorldTour/WTCountriesContent.prefab";
	
	// Контент диалога Мирового турнира (турнирная сетка)
	public static readonly string WTTournamentContentPath = "GUI/Prefabs/WorldTour/WTTournamentContent.prefab";
	
	// Контент диалога Мирового турнира (результаты)
	public static readonly string WTResultsContentPath = "GUI/Prefabs/WorldTour/WTResultsContent.prefab";
	
	// Контент диалога Турнира между игроками
    public static readonly string PVPTournamentContentPath = "GUI/Prefabs/PVPTournamentDialog/PVPTournamentContent.prefab";
		
	// Обучение
	public static readonly string TutorialContentPath = "GUI/Prefabs/TutorialDialog/Content/";
	
	/// <summary>
	/// Like TutorialContentPath above, this is a folder prefix ending in "/". Neither field names a
	/// single prefab; a file name must be appended to either.
	/// </summary>
	public static readonly string TutorialGirlPath = "GUI/Prefabs/TutorialDialog/Girls/";

	// Диалог Настроек
	public static readonly string SettingsContentPath = "GUI/Prefabs/SettingsDialog/SettingsContent.prefab";
	
	// Диалог Миссий
	public static readonly string QuestsContentPath = "GUI/Prefabs/QuestsDialog/QuestsContent.prefab";
	
	// Диалог Матч-центра
	public static readonly string MatchCentrePath = "GUI/Prefabs/MatchCentre/MatchCentreContent.prefab";
	
	// Диалог Покупки за реальную валюту
	public static readonly string PaymentsContentPath = "GUI/Prefabs/PaymentsDialog/PaymentsContent.prefab";
	
	// Диалог Лиги
	public static readonly string LeagueDialogContentPath = "GUI/Prefabs/LeagueDialog/LeagueDialogContent.prefab";
	
	/// <summary>
	/// Unlike the other league entries, this path names a dialog shell of its own rather than
	/// content. It is kept in the LeagueDialog folder instead of Common/Dialog.
	/// </summary>
	public static readonly string LeagueUpDialogPath = "GUI/Prefabs/LeagueDialog/LeagueUpDialog.prefab";
	
	/// <summary>
	/// The league-up content is the companion of LeagueUpDialogPath above; both live in the same
	/// LeagueDialog folder.
	/// </summary>
	public static readonly string LeagueUpContentPath = "GUI/Prefabs/LeagueDialog/LeagueUpContent.prefab";	
	
	public static readonly string LeagueFinishContentPath = "GUI/Prefabs/LeagueDialog/LeagueFinishContent.prefab";
	
	public static readonly string LeagueInfoContentPath = "GUI/Prefabs/LeagueDialog/LeagueInfoContent.prefab";
	
	public static readonly string CurrentLeagueInfoContentPath = "GUI/Prefabs/LeagueDialog/CurrentLeagueInfoContent.prefab";
	
	/// <summary>
	/// The league rating content and the two cells below it live in the same LeagueDialog folder as
	/// the other league prefabs.
	/// </summary>
	public static readonly string LeagueRatingContentPath = "GUI/Prefabs/LeagueDialog/LeagueRatingContent.prefab";
	
	public static readonly string MyLeagueUserCellPath = "GUI/Prefabs/LeagueDialog/MyLeagueUserCell.prefab";

	/// <summary>
	/// The field's name and the file it points to differ: the value is the RatingCell prefab in the
	/// LeagueDialog folder. Go by the string when locating the asset.
	/// </summary>
	public static readonly string AllianceRatingCellPath = "GUI/Prefabs/LeagueDialog/RatingCell.prefab";	
	
	public static readonly string MyLeagueListContentPath = "GUI/Prefabs/LeagueDialog/MyLeagueListContent.prefab";

	// Кабинет специалистов
	public static readonly string ReplaysDialogContentPath = "GUI/Prefabs/ReplaysDialog/ReplaysDialogContent.prefab";
	
	/// <summary>
	/// The specialist, master class, results and perk content each sit in their own dialog folder.
	/// Each path therefore changes independently when its folder moves.
	/// </summary>
	public static readonly string SpecialistsContentPath = "GUI/Prefabs/SpecialistsDialog/SpecialistsContent.prefab";
	
	public static readonly string MasterClassContentPath = "GUI/Prefabs/MasterClassDialog/MasterClassContent.prefab";
	
	public static readonly string MasterClassResultsContentPath = "GUI/Prefabs/MasterClassResultsDialog/MasterClassResultsContent.prefab";
	
	public static readonly string ChoosePerkContentPath = "GUI/Prefabs/ChoosePerkDialog/ChoosePerkContent.prefab";

    // Выбиралка с карусельками
	public static readonly string ChoosePlayerContentPath = "GUI/Prefabs/ChoosePlayerDialog/ChoosePlayerContent.prefab";

	// Энциклопедия
	public static readonly string EncyclopediaRulesContentPath = "GUI/Prefabs/EncyclopediaDialog/EncyclopediaRulesContent.prefab";
	
	// Диалог улучшения стадиона
	public static readonly string StadiumUpgradeContentPath = "GUI/Prefabs/StadiumUpgradeDialog/StadiumUpgradeContent.prefab";
	
	// Диалог Стройки стадиона
	public static readonly string StadiumConstructionContentPath = "GUI/Prefabs/StadiumUpgradeDialog/StadiumConstructionContent.prefab";
	
	// Диалог переподключения
	public static readonly string ReconnectContentPath = "GUI/Prefabs/ReconnectDialog/ReconnectContent.prefab";

	// Диалог покупки подписки
	public static readonly string SubscriptionBoughtContentPath = "GUI/Prefabs/SubscriptionBoughtDialog/SubscriptionBoughtContent.prefab";
	
	// Повышение уровня вип
	public static readonly string VipLevelUpContentPath = "GUI/Prefabs/VipLevelUpDialog/VipLevelUpContent.prefab";
	
	// Диалог покупки доп перков
	public static readonly string HealPlayerContentPath = "GUI/Prefabs/HealPlayerDialog/HealPlayerContent.prefab";

	// Диалог покупки дополнительных ячеек для площадки
	public static readonly string MaxPlayerSlotsContentPath = "GUI/Prefabs/MaxPlayerSlotDialog/MaxPlayerSlotsContent.prefab";

	// Диалог выбора языка
	public static readonly string ChooseLanguageContentPath = "GUI/Prefabs/ChooseLanguageDialog/ChooseLanguageContent.prefab";
	
	// Диалог Vip
	public static readonly string VipInfoContentPath = "GUI/Prefabs/VipInfo/VipInfoDialogContent.prefab";
	
	// Информация об улучшениях стадиона
	public static readonly string StadiumInfoContentPath = "GUI/Prefabs/StadiumInfoDialog/StadiumInfoContent.prefab";
	
	// Фоны карточек в каталоге зинданий 
	public static readonly string BuildingImagesPath = "GUI/Prefabs/MainGui/Buildings/";
	
	/// <summary>
	/// A map-specific building image in MainGui. It is separate both from the Common
	/// BuildingImagePath and from the BuildingImagesPath folder prefix above it.
	/// </summary>
	public static readonly string MapBuildingImagePath = "GUI/Prefabs/MainGui/MapBuildingImage.prefab";
	
	/// <summary>
	/// The scaffold prefab sits beside the map building image in MainGui.
	/// </summary>
	public static readonly string ScaffoldPath = "GUI/Prefabs/MainGui/Scaffold.prefab";
	
	public static readonly string BuildingButtonPath = "GUI/Prefabs/MainGUI/BuildingButton.prefab";

	// Пункт покупки за реал в PaymentsContent
	public static readonly string PaymentItemPath = "GUI/Prefabs/PaymentsDialog/PaymentItem.prefab";
	
	// Анимации начисления ресурсов на карте
	public static readonly string BubbleResourcePath = "GUI/Prefabs/ResourceCollections/BubbleResource.prefab";

	// Инфобаббл для театра, подземелий
	public static readonly string InfoBubblePath = "GUI/Prefabs/InfoBubble/InfoBubble.prefab";

	// Строительство здания
	public static readonly string ConstructionInfoPath = "GUI/Prefabs/MainGui/Buildings/ConstructionInfo.prefab";
	
	/// <summary>
	/// This progress bar shares the ProgressBar folder with PlayerProgressBarPath further down; the
	/// two are separate files.
	/// </summary>
	public static readonly string ConstructionProgressBarPath = "GUI/Prefabs/ProgressBar/ConstructionProgressBar.prefab";
		
	// Пункт описания статистики вип
	public static readonly string VipInfoItemPath = "GUI/Prefabs/VipInfo/VipInfoItem.prefab";
	
	// Пункт описания статистики вип для виджетика
	public static readonly string VipBonusRowPath = "GUI/Prefabs/VipInfo/VipBonusRow.prefab";
	
	// Контент для повышения Вип-уровня
	public static readonly string VipLevelUpInfoPath = "GUI/Prefabs/VipLevelUpDialog/VipLevelUpInfo.prefab";
	
	// Пункт выбора перка в отдельном диалоге
	public static readonly string ChoosePerkItemPath = "GUI/Prefabs/ChoosePerkDialog/ChoosePerkItem.prefab";
	
	// Персонажи/декор на карте
	public static readonly string RoadUserBusPath = "GUI/Prefabs/RoadUsers/Bus.prefab";
	
	/// <summary>
	/// There is one prefab per road user kind, all in the RoadUsers folder. Adding a kind means
	/// adding a new field, since no folder prefix is provided for this group.
	/// </summary>
	public static readonly string RoadUserGreenCarPath = "GUI/Prefabs/RoadUsers/GreenCar.prefab";
	
	public static readonly string RoadUserHumanPath = "GUI/Prefabs/RoadUsers/Human.prefab";
	
	public static readonly string RoadUserMotorbikePath = "GUI/Prefabs/RoadUsers/Motorbike.prefab";
	
	public static readonly string RoadUserRedCarPath = "GUI/Prefabs/RoadUsers/RedCar.prefab";
	
	public static readonly string RoadUserTankerPath = "GUI/Prefabs/RoadUsers/Tanker.prefab";
	
	public static readonly string RoadUserTruckPath = "GUI/Prefabs/RoadUsers/Truck.prefab";
	
	public static readonly string RoadUserVanPath = "GUI/Prefabs/RoadUsers/Van.prefab";

	// Таблица трансфера
	public static readonly string TransferActionCellPath = "GUI/Prefabs/TransferDialog/TransferActionCell.prefab";

	// Текстуры для таблиц MatchCentre и HallOfFame
	public static readonly string MatchTypeTexturesPath = "GUI/" + ResolutionInfo.Current.ToUpper() + "/Textures/MatchCentre/";

	/// <summary>
	/// Like MatchTypeTexturesPath above, the value is built once, during type initialization, by
	/// reading ResolutionInfo.Current and upper-casing it with the current culture's rules. For
	/// example, if Current were "abc", the value would be "GUI/ABC/Textures/HallOfFame/". A later
	/// change to Current does not update this string, and a null Current would make initialization
	/// throw.
	/// </summary>
	public static readonly string HallOfFameTexturesPath = "GUI/" + ResolutionInfo.Current.ToUpper() + "/Textures/HallOfFame/";

	// Таблица игроков
	public static readonly string PlayerActionCellPath = "GUI/Prefabs/PlayerList/PlayerListActionCell.prefab";

	/// <summary>
	/// Most table cell prefabs here live in the PlayersTable folder. PlayerActionCellPath, just
	/// above, is the exception and points into PlayerList.
	/// </summary>
	public static readonly string ShirtCellPath = "GUI/Prefabs/PlayersTable/ShirtCell.prefab";

	public static readonly string ShirtStaminaCellPath = "GUI/Prefabs/PlayersTable/ShirtStaminaCell.prefab";

	public static readonly string FlagCellPath = "GUI/Prefabs/PlayersTable/FlagCell.prefab";

	public static readonly string PlayerNameCellPath = "GUI/Prefabs/PlayersTable/PlayerNameCell.prefab";

	public static readonly string PlayerNameBuilderCellPath = "GUI/Prefabs/PlayersTable/PlayerNameBuilderCell.prefab";

	public static readonly string PlayerPositionCellPath = "GUI/Prefabs/PlayersTable/PlayerPositionCell.prefab";

	public static readonly string PlayerStaminaCellPath = "GUI/Prefabs/PlayersTable/PlayerStaminaCell.prefab";

	public static readonly string PlayerTalentCellPath = "GUI/Prefabs/PlayersTable/PlayerTalentCell.prefab";

	public static readonly string PlayerSkillCellPath = "GUI/Prefabs/PlayersTable/PlayerSkillCell.prefab";

	public static readonly string PlayerLevelCellPath = "GUI/Prefabs/PlayersTable/PlayerLevelCell.prefab";

	public static readonly string PlayerActionInfoCellPath = "GUI/Prefabs/PlayersTable/PlayerActionInfoCell.prefab";

	public static readonly string PlayerShirtBkgCellPath = "GUI/Prefabs/PlayersTable/PlayerShirtBkgCell.prefab";

	/// <summary>
	/// A table perk icon, distinct from PerkIconSmallPath and PerkIconBigPath in the PlayersGrid
	/// section. These are three separate files.
	/// </summary>
	public static readonly string PerkIconPath = "GUI/Prefabs/PlayersTable/PerkIcon.prefab";

	public static readonly string PlayerPerksCellPath = "GUI/Prefabs/PlayersTable/PlayerPerksCell.prefab";
		
	// Кастомная ячейка шкалы Stamina для описания игрока
	public static readonly string PlayerStaminaTextPath = "GUI/Prefabs/PlayerProfileDialog/PlayerStaminaText.prefab";
		
	// Подсказки
	public static readonly string PlayerHintContentPath = "GUI/Prefabs/PlayerHint/PlayerHintContent.prefab";
	
	/// <summary>
	/// The player progress bar sits in the ProgressBar folder, not in PlayerHint with the hint
	/// content above it.
	/// </summary>
	public static readonly string PlayerProgressBarPath = "GUI/Prefabs/ProgressBar/PlayerProgressBar.prefab";

	/// <summary>
	/// The content prefab for the header hint, separate from the HeaderHintPath shell in Common.
	/// </summary>
	public static readonly string HeaderHintContentPath = "GUI/Prefabs/HeaderHint/HeaderHintContent.prefab";
	
	// Конструктор
	public static readonly string BuilderTableRowPath = "GUI/Prefabs/Builder/BuilderTableRow.prefab";
	
	/// <summary>
	/// The builder shirt and role cell share the Builder folder with BuilderContentPath and the
	/// builder table row.
	/// </summary>
	public static readonly string BuilderShirtPath = "GUI/Prefabs/Builder/BuilderShirt.prefab";
	
	public static readonly string RolePlayerCellPath = "GUI/Prefabs/Builder/RolePlayerCell.prefab";
	
	// Чат
	public static readonly string ChatMessageRowPath = "GUI/Prefabs/Chat/ChatMessageRow.prefab";
	
	/// <summary>
	/// Chat uses three row prefabs: message, ads and event. A chat list can therefore mix row
	/// kinds, each loaded from its own path.
	/// </summary>
	public static readonly string ChatAdsRowPath = "GUI/Prefabs/Chat/ChatAdsRow.prefab";
	
	public static readonly string ChatEventRowPath = "GUI/Prefabs/Chat/ChatEventRow.prefab";
	
	// Мисии
	public static readonly string QuestRowPath = "GUI/Prefabs/QuestsDialog/QuestRow.prefab";

	// Звуки Viewer
	public static readonly string ViewerSoundFolder = "AudioClips/Viewer/";
	
	/// <summary>
	/// These viewer fields have no "Path" suffix, but each is still a full prefab path.
	/// ViewerSoundFolder above is a folder prefix under "AudioClips/" rather than the "Music/" root
	/// used by the sound section further down.
	/// </summary>
	public static readonly string ViewerMediaPlayerRedCardIco = "GUI/Prefabs/Viewer/MediaPlayer/RedCardIco.prefab";
	
	public static readonly string ViewerMediaPlayerYellowCardIco = "GUI/Prefabs/Viewer/MediaPlayer/YellowCardIco.prefab";
	
	public static readonly string ViewerMediaPlayerCameraIco = "GUI/Prefabs/Viewer/MediaPlayer/CameraIco.prefab";
	
	public static readonly string ViewerMediaPlayerGoalIco = "GUI/Prefabs/Viewer/MediaPlayer/GoalIco.prefab";
	
	public static readonly string ViewerMediaPlayerSubstitutionIco = "GUI/Prefabs/Viewer/MediaPlayer/SubstitutionIco.prefab";
	
	public static readonly string ViewerMediaPlayerHeavyInjuryIco = "GUI/Prefabs/Viewer/MediaPlayer/HeavyInjuryIco.prefab";
	
	public static readonly string ViewerMediaPlayerLightInjuryIco = "GUI/Prefabs/Viewer/MediaPlayer/LightInjuryIco.prefab";

	/// <summary>
	/// The time start mark sits in the same MediaPlayer folder as the event icons.
	/// </summary>
	public static readonly string ViewerMediaPlayerTimeStartMark = "GUI/Prefabs/Viewer/MediaPlayer/TimeStartMark.prefab";

	/// <summary>
	/// The second yellow card has its own icon prefab, separate from
	/// ViewerMediaPlayerYellowCardIco.
	/// </summary>
	public static readonly string ViewerMediaPlayerSecondYellowCardIco = "GUI/Prefabs/Viewer/MediaPlayer/SecondYellowCardIco.prefab";

	// Diaglogs
	public static readonly string ViewerGameEventRow = "GUI/Prefabs/Viewer/GameEvent/GameEventRow.prefab";

	/// <summary>
	/// The penalty dot sits directly in the Viewer prefab folder, not in a subfolder like the game
	/// event row above.
	/// </summary>
	public static readonly string ViewerPenaltyDotPath = "GUI/Prefabs/Viewer/PenaltyDot.prefab";

	public static readonly string MatchEventsContentPath = "GUI/Prefabs/Viewer/MatchStatisticDialog/MatchEventsContent.prefab";

	public static readonly string MatchResultContentPath = "GUI/Prefabs/Viewer/MatchStatisticDialog/MatchResultContent.prefab";

	public static readonly string MatchLineupContentPath = "GUI/Prefabs/Viewer/MatchStatisticDialog/MatchLineupContent.prefab";

	public static readonly string MatchStatisticContentPath = "GUI/Prefabs/Viewer/MatchStatisticDialog/MatchStatisticContent.prefab";

	/// <summary>
	/// Most match statistic parts below share the MatchStatisticDialog folder. The file names do
	/// not all follow their field names, e.g. this field points to "EventRow.prefab".
	/// </summary>
	public static readonly string MatchEventRowPath = "GUI/Prefabs/Viewer/MatchStatisticDialog/EventRow.prefab";

	public static readonly string RowLineupPath = "GUI/Prefabs/Viewer/MatchStatisticDialog/RowLineup.prefab";

	public static readonly string TeamsInfoPath = "GUI/Prefabs/Viewer/MatchStatisticDialog/TeamsInfo.prefab";

	// Диалог техосмотра
	public static readonly string TechIssueContentPath = "GUI/Prefabs/TechIssueDialog/TechIssueContent.prefab";

	// Анимации эффектов
	public static readonly string EffectXPPath = "GUI/Prefabs/Effects/EffectsXP.prefab"; // Повышение звания

	/// <summary>
	/// Each effect in this group has its own prefab in the Effects folder, and each file name
	/// carries an "Effects" prefix.
	/// </summary>
	public static readonly string EffectMoneyPath = "GUI/Prefabs/Effects/EffectsMoney.prefab";

	public static readonly string EffectUnionPointsPath = "GUI/Prefabs/Effects/EffectsUnionPoints.prefab";

	// Профиль игрока
	public static readonly string PlayerProfileContentPath = "GUI/Prefabs/PlayerProfileDialog/PlayerProfileContent.prefab";

	/// <summary>
	/// The short profile is a separate prefab from the full profile content above; both sit in
	/// PlayerProfileDialog.
	/// </summary>
	public static readonly string PlayerProfileShortContentPath = "GUI/Prefabs/PlayerProfileDialog/PlayerProfileShortContent.prefab";

	public static readonly string InsufficientSpecContentPath = "GUI/Prefabs/InsufficientSpecDialog/InsufficientSpecContent.prefab";

	public static readonly string BuySpecContentPath = "GUI/Prefabs/BuySpecDialog/BuySpecContent.prefab";

	/// <summary>
	/// The team profile has its own dialog folder, separate from the player profile prefabs.
	/// </summary>
	public static readonly string TeamProfileContentPath = "GUI/Prefabs/TeamProfileDialog/TeamProfileContent.prefab"; 
	
	// Звуки
	public static readonly string MainThemeMusic = "Music/MainTheme.ogg";

	/// <summary>
	/// Extensions are part of these strings, so the file format is fixed here: the main theme is
	/// ".ogg" while this and the other sounds are ".wav".
	/// </summary>
	public static readonly string NoMusicBackground = "Music/Background2.wav";
	
	/// <summary>
	/// This sound and seventeen other fields further down in this section all point to
	/// "Music/Map/oneclick2.wav". Each action has its own field so its sound can be changed without
	/// affecting the others.
	/// </summary>
	public static readonly string SoundFoldUnfoldWindow = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundCollectMoney = "Music/Map/cash.wav";
	
	public static readonly string SoundCollectXP = "Music/Map/experience.wav";
	
	public static readonly string SoundClickStadium = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundClickOffice = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundClickStore = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundClickBuilding = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundClickTrainingField = "Music/Map/oneclick2.wav";
	
	/// <summary>
	/// The construction start sound has its own file, unlike the click-style entries around it.
	/// </summary>
	public static readonly string SoundConstructionStart = "Music/Map/construction_or_building_start.wav";
	
	/// <summary>
	/// SoundTrainingComplete points to the same "complete.wav". Editing either field separates the
	/// two without touching the other.
	/// </summary>
	public static readonly string SoundConstructionComplete = "Music/Map/complete.wav";
	
	public static readonly string SoundTrainingComplete = "Music/Map/complete.wav";
	
	/// <summary>
	/// The error sound uses a dedicated file, not the shared click.
	/// </summary>
	public static readonly string SoundError = "Music/Map/nope.wav";
	
	public static readonly string SoundBuilderAuto = "Music/Map/oneclick2.wav";
	
	/// <summary>
	/// Like SoundPopupWindow below, this sound comes from "Music/Matches" rather than "Music/Map".
	/// </summary>
	public static readonly string SoundBuilderChangePlayer = "Music/Matches/changing_player.wav";
	
	public static readonly string SoundCloseClick = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundCloseFullScreenWindow = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundHighlightCountry = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundOpenFullScreenWindow = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundPlayButton = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundPlayButtonSelectCountry = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundPopupWindow = "Music/Matches/pop_up_window.wav";
	
	public static readonly string SoundSaveOutfitColor = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundSelectOutfitColor = "Music/Map/oneclick2.wav";
	
	public static readonly string SoundTapCountry = "Music/Map/oneclick2.wav";

	// Новые звуки
	public static readonly string SoundButtonClick = "Music/Map/oneclick2.wav";

	/// <summary>
	/// These newer button and dialog sounds point to the same click file as the older entries
	/// above. Both sets of fields remain available side by side.
	/// </summary>
	public static readonly string SoundDialogOpen = "Music/Map/oneclick2.wav";

	public static readonly string SoundDialogClose = "Music/Map/oneclick2.wav";

	/// <summary>
	/// "medalka.wav" is referenced only by this field in this class.
	/// </summary>
	public static readonly string SoundGetReward = "Music/Map/medalka.wav";
    
	// Мировой турнир
	public static readonly string WTMapsPath = "GUI/" + ResolutionInfo.Current.ToUpper() + "/Textures/WorldTour/";
	
	/// <summary>
	/// Unlike WTMapsPath above, which depends on the resolution, the World Tour button and item
	/// prefabs have fixed paths.
	/// </summary>
	public static readonly string WTZoneButtonPath = "GUI/Prefabs/WorldTour/WTZoneBtn.prefab";
	
	public static readonly string WTCountryButtonPath = "GUI/Prefabs/WorldTour/WTCountryBtn.prefab";
	
	public static readonly string WTStageItemPath = "GUI/Prefabs/WorldTour/TournamentStageItem.prefab";
	
	/// <summary>
	/// This pair item is a different file from PairItemPath in the PVP section, so the two
	/// tournament views do not share a pair prefab.
	/// </summary>
	public static readonly string WTPairItemPath = "GUI/Prefabs/WorldTour/WTTournamentPairItem.prefab";
	
	public static readonly string WTForkItemPath = "GUI/Prefabs/WorldTour/WTTournamentForkItem.prefab";
	
	// Стадион
	public static readonly string StadiumStellaPath = "GUI/Prefabs/MainGui/Buildings/Stadium/Stella.prefab";
	
	/// <summary>
	/// The stadium and the viewer prefabs below use the "Viewer/" root, not "GUI/Prefabs/".
	/// </summary>
	public static readonly string StadiumPath = "Viewer/Prefabs/Stadium.prefab";
	
	/// <summary>
	/// The stadium field texture folder is resolution-dependent. It is computed once during
	/// initialization in the same way as the other upper-cased texture folders.
	/// </summary>
	public static readonly string ViewerStadiumTexturesPath = "GUI/" + ResolutionInfo.Current.ToUpper() + "/Textures/StadionField/";
	
	public static readonly string CharactersRenderPath = "Viewer/Prefabs/CharactersRender.prefab";
	
	/// <summary>
	/// Although the folder segment is "Texture", the value names a prefab, "shirt.prefab".
	/// </summary>
	public static readonly string ShirtPath = "Viewer/Texture/shirt.prefab";
	
	public static readonly string FootballerShirtPath = "Viewer/Prefabs/FootballerShirt.prefab";
	
	public static readonly string RefereeShirtPath = "Viewer/Prefabs/RefereeShirt.prefab";
	
	public static readonly string NewBallPath = "Viewer/Prefabs/ball.prefab";
	
	/// <summary>
	/// The ball and its clone are two separate prefabs, so each can be changed on its own.
	/// </summary>
	public static readonly string BallClonePath = "Viewer/Prefabs/ballClone.prefab";
	
	public static readonly string PlayerShadowPath = "Viewer/Prefabs/PlayerShadow.prefab";
	
	/// <summary>
	/// Player and ball shadows are separate prefabs in the same Viewer folder.
	/// </summary>
	public static readonly string BallShadowPath = "Viewer/Prefabs/BallShadow.prefab";
	
	public static readonly string PercIcocontrollerPath = "Viewer/Prefabs/PercIcoController.prefab";
	
	public static readonly string PlayerProfileAvatarPath = "GUI/Prefabs/PlayerProfileDialog/PlayerProfileAvatar.prefab";
	
	public static readonly string PlayerCombinationContentPath = "GUI/Prefabs/PlayerCombinationDialog/PlayerCombinationContent.prefab";
	
	public static readonly string CombinationSelectorPath = "GUI/Prefabs/PlayerCombinationDialog/CombinationSelector.prefab";
	
	// MainGui
	public static readonly string EventMessagePath = "GUI/Prefabs/MainGui/Events/EventMessage.prefab";
	
	/// <summary>
	/// The notification counter and promo icon sit directly in MainGui, not in its Events subfolder
	/// like EventMessagePath above.
	/// </summary>
	public static readonly string NotificationCntrPath = "GUI/Prefabs/MainGui/NotificationCntr.prefab";
	
	public static readonly string PromoIconPath = "GUI/Prefabs/MainGui/PromoIcon.prefab";

	// Сетка игроков
	public static readonly string PlayersGridPath = "GUI/Prefabs/Common/PlayersGrid/PlayersGrid.prefab";

	public static readonly string PlayersGridFilterBtnPath = "GUI/Prefabs/Common/PlayersGrid/PlayersGridFilterButton.prefab";

	/// <summary>
	/// Grid cells come in Small and Big versions. Their CellContent prefabs are paired the same way
	/// for avatar, perk icon, position, talent and flag, while PlayerLevel, PlayerPerks and
	/// TransferDiscountLabel each have only one version.
	/// </summary>
	public static readonly string PlayersGridSmallCellPath = "GUI/Prefabs/Common/PlayersGrid/PlayersGridSmallCell.prefab";

	public static readonly string PlayersGridBigCellPath = "GUI/Prefabs/Common/PlayersGrid/PlayersGridBigCell.prefab";

	public static readonly string PlayerAvatarSmallPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PlayerAvatarSmall.prefab";

	public static readonly string PlayerAvatarBigPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PlayerAvatarBig.prefab";

	public static readonly string PlayerLevelPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PlayerLevel.prefab";

	public static readonly string PlayerPerksPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PlayerPerks.prefab";

	public static readonly string PerkIconSmallPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PerkIconSmall.prefab";

	public static readonly string PerkIconBigPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PerkIconBig.prefab";

	public static readonly string PlayerPositionSmallPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PlayerPositionSmall.prefab";

	public static readonly string PlayerPositionBigPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PlayerPositionBig.prefab";

	public static readonly string PlayerTalentSmallPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PlayerTalentSmall.prefab";

	public static readonly string PlayerTalentBigPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PlayerTalentBig.prefab";

	public static readonly string PlayerFlagSmallPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PlayerFlagSmall.prefab";

	/// <summary>
	/// This big flag lives in PlayersGrid/CellContent. It is distinct from FlagBigPath in Common
	/// and FlagCellPath in PlayersTable.
	/// </summary>
	public static readonly string PlayerFlagBigPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/PlayerFlagBig.prefab";

	public static readonly string TransferDiscountLabelPath = "GUI/Prefabs/Common/PlayersGrid/CellContent/TransferDiscountLabel.prefab";

	public static readonly string ChampionshipTeamRowPath = "GUI/Prefabs/Championship/ChampionshipTeamRow.prefab";

	/// <summary>
	/// The championship content, finished view, bottom, subtitle and cells all share the
	/// Championship folder.
	/// </summary>
	public static readonly string ChampionshipContentPath = "GUI/Prefabs/Championship/ChampionshipContent.prefab";

	public static readonly string ChampionshipFinishedPath = "GUI/Prefabs/Championship/ChampionshipFinishedContent.prefab";

	public static readonly string ChampionshipBottomPath = "GUI/Prefabs/Championship/ChampionshipBottom.prefab";

	public static readonly string ChampionshipSubtitlePath = "GUI/Prefabs/Championship/TextSubtitle.prefab";

	public static readonly string PositionCellPath = "GUI/Prefabs/Championship/PositionCell.prefab";

	/// <summary>
	/// The field name and file name differ here: the value ends in "Top11Cell.prefab".
	/// </summary>
	public static readonly string Top11Path = "GUI/Prefabs/Championship/Top11Cell.prefab";

	public static readonly string EncyclopediaMenuItemPath = "GUI/Prefabs/EncyclopediaDialog/EncyclopediaMenuItem.prefab";

	/// <summary>
	/// A resolution-dependent texture folder, built once when the class initializes, like the other
	/// upper-cased folders.
	/// </summary>
	public static readonly string ScreenshotTexturesPath = "GUI/" + ResolutionInfo.Current.ToUpper() + "/Textures/Screenshots/";

	/// <summary>
	/// SpecialistPanelPath2 at the end of the class names a different prefab in the DefeatDialog
	/// folder; the two strings differ only in that folder.
	/// </summary>
	public static readonly string SpecialistPanelPath = "GUI/Prefabs/SpecialistsDialog/SpecialistPanel.prefab";

    public static readonly string StadiumUpgradePanelPath = "GUI/Prefabs/StadiumUpgradeDialog/StadiumUpgradePanel.prefab";

	public static readonly string MasterClassPlayerPath = "GUI/Prefabs/MasterClassDialog/MCPlayerCell.prefab";

	public static readonly string MasterClassPanelPath = "GUI/Prefabs/MasterClassDialog/MCActionPanel.prefab";

	/// <summary>
	/// The master class texture folder is fixed at initialization from ResolutionInfo.Current, in
	/// the same way as the other texture folders.
	/// </summary>
	public static readonly string MasterClassTexturesPath = "GUI/" + ResolutionInfo.Current.ToUpper() + "/Textures/MasterClass/";


	/// <summary>
	/// The fans icon is kept in the stadium upgrade folder, next to StadiumUpgradePanelPath.
	/// </summary>
	public static readonly string FansIconPath = "GUI/Prefabs/StadiumUpgradeDialog/FansIcon.prefab";

	// Alliances
	public static readonly string CreateAllianceDialogContent = "GUI/Prefabs/CreateAllianceDialog/CreateAllianceDialogContent.prefab";

	/// <summary>
	/// Several alliance fields, such as this one, JoinAllianceCell, LoadingCell and
	/// AllianceGridFilterButton, have no "Path" suffix. Their values are still full prefab paths.
	/// </summary>
	public static readonly string JoinAllianceContent = "GUI/Prefabs/JoinAllianceDialog/JoinAllianceContent.prefab";
    
	public static readonly string JoinAllianceCell = "GUI/Prefabs/JoinAllianceDialog/JoinAllianceCell.prefab";

	/// <summary>
	/// The loading cell sits in the JoinAllianceDialog folder, beside the join cell.
	/// </summary>
	public static readonly string LoadingCell = "GUI/Prefabs/JoinAllianceDialog/LoadingCell.prefab";

    public static readonly string AllianceSettingsContentPath = "GUI/Prefabs/AllianceDialog/AllianceSettingsContent.prefab";
    
	public static readonly string AllianceRequestsContentPath = "GUI/Prefabs/AllianceDialog/AllianceRequestsContent.prefab";

	public static readonly string AllianceMembersContentPath = "GUI/Prefabs/AllianceDialog/AllianceMembersContent.prefab";

	/// <summary>
	/// The alliance user cell and the profile user cell below are separate prefabs in the same
	/// AllianceDialog folder.
	/// </summary>
	public static readonly string AllianceUserCellPath = "GUI/Prefabs/AllianceDialog/AllianceUserCell.prefab";

	public static readonly string AllianceProfileUserCellPath = "GUI/Prefabs/AllianceDialog/AllianceProfileUserCell.prefab";
    
	public static readonly string AllianceSelectRoleContentPath = "GUI/Prefabs/AllianceDialog/AllianceSelectRoleContent.prefab";

	public static readonly string AllianceProfileContentPath = "GUI/Prefabs/AllianceDialog/AllianceProfileContent.prefab";

    public static readonly string AllianceLogoPath = "GUI/Prefabs/AllianceDialog/AllianceLogo.prefab";

	public static readonly string AllianceLogosListPath = "GUI/Prefabs/AllianceDialog/AllianceLogosList.prefab";

	public static readonly string AllianceGridFilterButton = "GUI/Prefabs/AllianceDialog/AllianceGridFilterButton.prefab";

	// Рекламный буклет
	public static readonly string AdsContentPath = "GUI/Prefabs/AdsDialog/AdsContent.prefab";

	// Зал славы
	public static readonly string HallOfFameContentPath = "GUI/Prefabs/HallOfFame/HallOfFameContent.prefab";

	/// <summary>
	/// The hall of fame cell shares its folder with the content prefab above it. Its textures come
	/// from HallOfFameTexturesPath, which is a resolution-dependent folder.
	/// </summary>
	public static readonly string HallOfFameCellPath = "GUI/Prefabs/HallOfFame/HallOfFameCell.prefab";

	// Insufficient Resources
	public static readonly string ConfirmResourceUseContentPath = "GUI/Prefabs/ConfirmResourceUseDialog/ConfirmResourceUseContent.prefab";

	public static readonly string NotEnoughVipContentPath = "GUI/Prefabs/NotEnoughVipDialog/NotEnoughVipContent.prefab";

	// Restore player dialog
	public static readonly string ConfirmTransferContentPath = "GUI/Prefabs/ConfirmTransferDialog/ConfirmTransferContent.prefab";

	/// <summary>
	/// The player info content sits inside the ConfirmTransferDialog folder, next to the transfer
	/// confirmation content.
	/// </summary>
	public static readonly string PlayerInfoContentPath = "GUI/Prefabs/ConfirmTransferDialog/PlayerInfoContent.prefab";

	public static readonly string ConfirmMCContentPath = "GUI/Prefabs/ConfirmMCDialog/ConfirmMCContent.prefab";

	/// <summary>
	/// The master class and sell confirmations each have their own dialog folder.
	/// </summary>
	public static readonly string ConfirmSellContentPath = "GUI/Prefabs/ConfirmSellDialog/ConfirmSellContent.prefab";

	// Modules
	public static readonly string ModulesPath = "GUI/Prefabs/modules/";

	/// <summary>
	/// A resolution-dependent texture folder. ModulesPath above is a fixed folder prefix that does
	/// not depend on the resolution.
	/// </summary>
	public static readonly string TutorialTexturesPath = "GUI/" + ResolutionInfo.Current.ToUpper() + "/Textures/Tutorial/";
    
	// Choose Profile
	public static readonly string ChooseProfileContentPath = "GUI/Prefabs/ChooseProfileDialog/ChooseProfileContent.prefab";

	// Promo
	public static readonly string Promo3PlayersContentPath = "GUI/Prefabs/PromoDialog/";

	/// <summary>
	/// Unlike Promo3PlayersContentPath above, which is a folder prefix ending in "/", this field
	/// names a single prefab.
	/// </summary>
	public static readonly string PromoEuro2016ContentPath = "GUI/Prefabs/PromoDialog/PromoEuro2016Content.prefab";

	/// <summary>
	/// This holds the same folder string as Promo3PlayersContentPath. Both are prefixes that need a
	/// file name appended, so changing one does not change the other.
	/// </summary>
	public static readonly string PromoPlayerCellPath = "GUI/Prefabs/PromoDialog/";

	public static readonly string PlayerAvatarPromoPath = "GUI/Prefabs/PromoDialog/PlayerAvatarPromo.prefab";

	public static readonly string PromoMiniPackContentPath = "GUI/Prefabs/PromoDialog/PromoMiniPackContent.prefab";

	// PVP Tournament
	public static readonly string PVPTournamentListContentPath = "GUI/Prefabs/PVPTournamentListDialog/PVPTournamentListContent.prefab";

	/// <summary>
	/// The PVP grid and its cell live in Common rather than in the PVP dialog folders, so other
	/// views can load them as well.
	/// </summary>
	public static readonly string PVPTournamentGridPath = "GUI/Prefabs/Common/PVPTournamentGrid/PVPTournamentGrid.prefab";

	public static readonly string PVPTournamentCellPath = "GUI/Prefabs/Common/PVPTournamentGrid/PVPTournamentGridCell.prefab";

	public static readonly string PairItemPath = "GUI/Prefabs/PVPTournamentDialog/TournamentPairItem.prefab";

	/// <summary>
	/// Unlike the other entries, this is a ".png" texture, and it sits directly in GUI/Textures
	/// without the upper-cased resolution segment the computed texture folders use.
	/// </summary>
	public static readonly string PVPTournamentBackgroundPath = "GUI/Textures/back_no_logo.png";

    // Tutorial
	public static readonly string StitchPath = "GUI/Prefabs/TutorialDialog/Stitch.prefab";

	// Defeat content
	public static readonly string DefeatContent = "GUI/Prefabs/DefeatDialog/DefeatContent.prefab";

	/// <summary>
	/// A separate specialist panel prefab for the defeat content. It differs from
	/// SpecialistPanelPath only in the folder, DefeatDialog instead of SpecialistsDialog.
	/// </summary>
	public static readonly string SpecialistPanelPath2 = "GUI/Prefabs/DefeatDialog/SpecialistPanel.prefab";
    // Конец глобальных переменных

    /// <summary>
    /// Инициализация. Метод должен быть вызван до создания синглтон-обьектов
    /// </summary>
    static GlobalVars()
    {
        // Хак для шрифта Жирность. Т.к. ему кровь из носу нужен шрифт Tahoma, но 
        // шрифты активити представлены только как Normal. Перемещено сюда из UIManager
        // Tahoma - Normal
        // Tahoma_Bold - Жирность
        SelravexUILabel.BoldFonts.Add(TahomaFont.name, TahomaBoldFont);
    }
}
