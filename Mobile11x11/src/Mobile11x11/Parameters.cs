/*
 * Loads the game's configuration sections into one object that other code reads through
 * properties. The constructor creates an empty container for each section. Init then fetches each
 * section's text by key and passes it to a matching parser, which fills those containers or this
 * object's own properties. Each section has a FromKey method that resolves the key to a path and
 * loads the text, and a FromText method that parses YAML with YamlDocumentSelravex (or XML, for
 * the verification config). Some parsers write outside this object, into
 * Singleton<Globals>.Instance.State.PvPHelper and Singleton<BundleManager>.Instance. The world
 * tour and championship rosters share ParsePlayer, which finds player templates through a delegate
 * into that section's own template table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Library11x11;
using Selravex;
using Selravex.Yaml;
using UnityEngine;

namespace Mobile11x11
{
    public class Parameters
    {
        /// <summary>
        /// Both values are public static fields rather than constants, so every instance shares
        /// them and any code can reassign them at run time.
        /// </summary>
        public static int STAMINA_REGENERATION_SHOW_THRESHOLD = 75;
        /// <summary>
        /// Only the token text is held here; no substitution of this placeholder happens in this
        /// class.
        /// </summary>
        public static string PLACEHOLDER_FOR_PLAYER_NAME = "%PLAYER%";
        /// <summary>
        /// Every section container is created before any parsing because the Init parsers add into
        /// these objects rather than creating them. Some members are only created once Init reads
        /// their sections, so they stay null until then: the position combination, perks and rarity
        /// objects, both UpdatePrice fields, the transfer dependencies, ExchangePrice,
        /// BonusForRarity and BonusForPerk.
        /// </summary>
        public Parameters()
        {
            _playerInitial = new Dictionary<string, object>();
            _buildingsInfo = new BuildingsInfo();
            _playerThresholds = new List<TrainingThreshold>();
            _transfersInfo = new TransfersInfo();
            _leaguesInfo = new LeagueParamsInfo();
            _countries = new Countries();
            _wtParams = new WorldTourParms();
            _csParams = new ChampionshipParms();
            _specialistsParams = new SpecialistsParms();
            _managerProgress = new ManagerProgress();
            _questsParms = new QuestsParms();
            _staduimUpgradesParms = new StadiumUpgradesParms();
            _skillsWeights = new Dictionary<Positions, Dictionary<Skill, int>>();
            _masterClassParms = new MasterClassParms();
            _productParameters = new ProductParameters();
            _balancers = new SFSBalancerParms();
            // VipRankParams must exist here because its setter is private and InitVipRanksFromText
            // only appends to it.
            VipRankParams = new List<VipRankParm>();
            _allianceParam = new AllianceParameters();
            // InitPlayerProgressFromText appends to the Prices and Borders lists of this object
            // and never replaces it.
            StaminaRegeneration = new FootbollerStaminaRegeneration();
            _promoParams = new Dictionary<PromoType, PromoParam>();
            _injuryParms = new InjuryParameters();
            _autoSchemes = new List<AutoScheme>();
            _pvpTournParams = new PvPTournamentParameters();
            _faceParams = new FaceParams();
            _encyclopediaParams = new EncyclopediaParams();

            // The perk list is built in code, so PerksList is usable right after construction,
            // before Init runs.
            FillPerks();
            
            // isApprovalBuild stays false unless InitGeneralParamsFromText picks the approval
            // server group. MaxSubstCount is assigned only here, because its setter is private and
            // no parser in this class changes it.
            isApprovalBuild = false;
            MaxSubstCount = 3;
        }

        /// <summary>
        /// Keyed by promo type and filled with Dictionary.Add, so two promo entries of the same
        /// type make InitPromoOffersFromText throw ArgumentException.
        /// </summary>
        protected Dictionary<PromoType, PromoParam> _promoParams;
        public AllianceParameters AllianceParam { 
            get { return _allianceParam; } 
            private set { _allianceParam = value; } 
        }

        /// <summary>
        /// Reads through _buildingsInfo on every call, so it always reflects whatever the last
        /// buildings load put there.
        /// </summary>
        public List<BuildingParm> BuildParameters
        {
            get { return _buildingsInfo.Buildings; }
        }
        public BuildingsInfo BuildingsInfo
        {
            get { return _buildingsInfo; }
        }
        public List<TrainingThreshold> PlayerThresholds
        {
            get { return _playerThresholds; }
        }
        public SpecialistsParms SpecialistParameters
        {
            get { return _specialistsParams; }
        }
        public LeagueParamsInfo LeaguesInfo
        {
            get { return _leaguesInfo; }
            private set { _leaguesInfo = value; }
        }
        public Countries Countries
        {
            get { return _countries; }
        }
        public WorldTourParms WorldTourParms
        {
            get { return _wtParams; }
        }
        public ChampionshipParms ChampionshipParms
        {
            get { return _csParams; }
        }
        public ManagerProgress ManagerProgress
        {
            get { return _managerProgress; }
        }
        /// <summary>
        /// Per field position, the weight of each skill. Goalkeeper entries hold ONE_ON_ONE,
        /// REACTION, GK_TECHNICAL, POSITIONING and ATHLETICISM. Every other position holds
        /// TACKLING, PASSING, SHOOTING, DRIBBLING and ATHLETICISM.
        /// </summary>
        public Dictionary<Positions, Dictionary<Skill, int>> SkillsWeights
        {
            get { return _skillsWeights; }
        }
        /// <summary>
        /// This property, PerksParams and RarityParams return null until InitPlayerProgressFromText
        /// builds their objects from the Progress section.
        /// </summary>
        public PositionCombination PositionCombination
        {
            get { return _positionCombination; }
        }
        public PerksParams PerksParams
        {
            get { return _perksParams; }
        }
        public RarityParams RarityParams
        {
            get { return _rarityParams; }
        }
        public MasterClassParms MasterClassParms
        {
            get { return _masterClassParms; }
        }
        public QuestsParms QuestsParms
        {
            get { return _questsParms; }
        }
        public StadiumUpgradesParms StadiumUpgradesParms
        {
            get { return _staduimUpgradesParms; }
        }
        /// <summary>
        /// Values are stored as object, so readers must unbox them. The only entry set in this
        /// class is "TeamLevel", which holds an int.
        /// </summary>
        public Dictionary<string, object> InitialValues
        {
            get { return _playerInitial; }
        }

        /// <summary>
        /// Filled by InitGeneralParamsFromText with the chosen server group's ID/URL pairs and with
        /// the default server IP and port.
        /// </summary>
        public SFSBalancerParms Balancers
        {
            get { return _balancers; }
        }
        /// <summary>
        /// Stays 0 until InitPlayerProgressFromText reads "Min talent to custom distribute" from
        /// the Skills mapping.
        /// </summary>
        public int MinTalentToDistributeSkills
        {
            get { return _minTalentToDistributeSkills; }
        }
        public UpdatePrice RestoreTeamStaminaPrice
        {
            get { return _restoreTeamStaminaPrice; }
        }
        public UpdatePrice TransferUpdatePrice
        {
            get { return _transferUpdatePrice; }
        }
        public List<Dependency> TransferDependencies
        {
            get { return _transferDependencies; }
        }
        
        /// <summary>
        /// Built as a whole by InitResourcePricesFromText from three price tables, and null before
        /// that call.
        /// </summary>
        public ResourcePrice ExchangePrice { get; private set; }

        /// <summary>
        /// The setter is protected, so only this class or a subclass can swap the object. The
        /// parsers only add to its lists.
        /// </summary>
        public FootbollerStaminaRegeneration StaminaRegeneration { get; protected set; }
        public ProductParameters Products
        {
            get { return _productParameters; }
        }

        public InjuryParameters Injuries
        {
            get { return _injuryParms; }
        }
        

        public List<Perk> PerksList { get; set; }

        /// <summary>
        /// Read from SecondsForOneStaminaRecovery. The public setter lets other code override the
        /// loaded value.
        /// </summary>
        public float StaminaRegenerationTime { get; set; }
        /// <summary>
        /// If the PvPStopSearchDelay sequence has several entries, this holds the Time of the last
        /// one.
        /// </summary>
        public float TimeToStopSearchPvPOpponent { get; private set; }

        /// <summary>
        /// Parsed with float.Parse, which uses the current culture's decimal separator.
        /// </summary>
        public float TrainDiscountForTalent { get; private set; }

        public List<VipRankParm> VipRankParams { get; private set; }

        public Dictionary<PromoType, PromoParam> PromoParams
        {
            get { return _promoParams; }
        }

        public List<AutoScheme> AutoSchemes
        {
            get
            {
                return _autoSchemes;
            }
        }

        /// <summary>
        /// Becomes true only when the second child of the Android balancer mapping has the integer
        /// key 169; otherwise it is false.
        /// </summary>
        public bool isApprovalBuild { get; private set; }
        public int MaxSubstCount { get; private set; }

        public PvPTournamentParameters PvPTournamentParams
        {
            get { return _pvpTournParams; }
        }

        public FaceParams FaceParameters { get { return _faceParams; } }

        public EncyclopediaParams EncyclopediaParameters { get { return _encyclopediaParams; } }

        /// <summary>
        /// Both lists are read in file order from root-level sequences of the player progress text
        /// and are replaced, not extended, on each load.
        /// </summary>
        public List<int> BonusForRarity { get; private set; }
        public List<int> BonusForPerk { get; private set; }

        /// <summary>
        /// Reads every configuration section in a fixed order. Apart from the early call that
        /// selects servers, sections that only fill their own containers do not depend on each
        /// other. The world tour section does: it resolves its countries' teams through
        /// Singleton&lt;Globals&gt;.Instance.Parms, so this object must be that instance.
        /// </summary>
        public void Init()
        {
            // Each key names one configuration section. The FromKey methods turn it into a path
            // with GlobalPaths.GetPath and load the text with GlobalLoad.GetText.
            string bldgKey = "Buildings";   
            string speclKey = "Specialists";   
            string playersKey = "PlayersProgress";   
            string transferKey = "TransferInfo";   
            string worldParmsKey = "WorldTourParms"; 
            string csParmsKey = "ChampionshipParms"; 
            string managerkey = "ManagerProgress";   
            string vipRanksKey = "VipRanks";
            string masterClassKey = "MasterClass";
            string stadiumUpgradesKey = "StadiumUpgrades";
            string packInfoKey = "PackInfo";
            string verificationKey = "VerificationConfig";
            string countryKey = "Countries";
            string resourceKey = "ResourcePrices";
            string guildKey = "Alliance";
            string leaguesInfoKey = "LeaguesInfo";
            string bundleDependenciesKey = "BundleDependency";
            string questsKey = "QuestsConfig";
            string paramsKey = "GeneralParms";
            string vkItemsKey = "VKItems";
            string promoKey = "Promo";
            string injurieKey = "Injuries";
            string autoSchemeKey = "AutoSchemeConfig";
            string pvpTournParamsKey = "PvPTourParms";
            string faceParamsKey = "FaceParameters";
            string encyclpediaParamsKey = "EncyclopediaParameters";

            // General parameters are the only section taken from
            // Singleton<CDNAccess>.Instance.GetTextData instead of a GlobalPaths key. They run
            // first, so the server list and isApprovalBuild are set before any other section
            // loads.
            InitGeneralParamsFromText(Singleton<CDNAccess>.Instance.GetTextData(paramsKey));

            InitVipRanksFromKey(vipRanksKey);
            InitBuildingsFromKey(bldgKey);
            InitSpecialistFromKey(speclKey);
            // Player progress is parsed before the world tour and championship sections, whose
            // team templates carry their own skill weights.
            InitPlayerProgressFromKey(playersKey);
            InitTransferFromKey(transferKey);
            // The world tour parser resolves its country teams by name against the teams it added
            // earlier in the same call, so its internal order of players, teams and zones matters
            // more than its place in this sequence.
            InitWorldTourFromKey(worldParmsKey);
            InitChampionshipFromKey(csParmsKey);
            InitManagerProgressFromKey(managerkey);
            InitLeaguesInfoFromKey(leaguesInfoKey);
            InitCountriesFromKey(countryKey);
            InitMasterClassFromKey(masterClassKey);
            InitStadiumUpgradesFromKey(stadiumUpgradesKey);
            InitPackInfoFromKey(packInfoKey);
            InitVerificationConfigFromKey(verificationKey);
            InitResourcePricesFromKey(resourceKey);
            InitGuildParamFromKey(guildKey);
            // The bundle dependency text is handed on to BundleManager. Nothing from it is stored
            // in this object.
            InitBundleDependeciesKey(bundleDependenciesKey);
            InitQuestsConfigFromKey(questsKey);
            InitPromoOffersFromKey(promoKey);
            InitInjuriesFromKey(injurieKey);
            InitAutoSchemesFromKey(autoSchemeKey);
            InitPvPTourFromKey(pvpTournParamsKey);
            InitFacesFromKey(faceParamsKey);
            InitEncyclopediaFromKey(encyclpediaParamsKey);
        }

        /// <summary>
        /// Assigning text to string.Empty first has no effect, because the GetText result replaces
        /// it before use.
        /// </summary>
        private void InitLeaguesInfoFromKey(string leaguesInfoKey)
        {
            string text = string.Empty;
            text = GlobalLoad.GetText(GlobalPaths.GetPath(leaguesInfoKey), string.Empty);
            InitLeaguesInfoFromText(text);
        }

        /// <summary>
        /// Builds one LeagueParam per entry of Pvpyaml.Leagues, attaches its divisions, and then
        /// loads the PvP points table into the global PvPHelper.
        /// </summary>
        private void InitLeaguesInfoFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping pvpMapping = yaml.GetRoot(0).GetMapping("Pvpyaml");
            Sequence leaguesSeq = pvpMapping.GetSequence("Leagues");
            foreach(Mapping leagueMapping in leaguesSeq)
            {                
                string name = leagueMapping.GetNode("Name").value.ToString();
                // The League value must be an integer, or int.Parse throws FormatException and the
                // rest of the section is not read.
                int number = int.Parse(leagueMapping.GetNode("League").value.ToString());
                LeagueParamsInfo.LeagueParam stage = new LeagueParamsInfo.LeagueParam();
                stage.NameAlias = name;
                stage.LeagueNumber = number;

                Sequence divisionsSeq = leagueMapping.GetSequence("Divisions");
                // Divisions keep file order, because each mapping is turned into a
                // LeagueDivisionParam and appended.
                foreach (Mapping divMapping in divisionsSeq)
                {
                    LeagueParamsInfo.LeagueDivisionParam divParam = new LeagueParamsInfo.LeagueDivisionParam(divMapping);
                    stage.Divisions.Add(divParam);
                }
                // AddStage is called once per league after all its divisions are attached, so the
                // stage is complete when stored.
                _leaguesInfo.AddStage(stage);
            }

            // Each PointsRewardFunction entry is a two-element sequence: a power value, then the
            // points that go with it. For example, [100, 5] calls AddPowerPointParam(100, 5). The
            // pairs go to the global PvPHelper, not to this object.
            Sequence powerPointSeq = pvpMapping.GetSequence("PointsRewardFunction");
            foreach(Sequence powerPoint in powerPointSeq)
            {
                int fromPowerValue = int.Parse(powerPoint.GetNodesByIndex(0).ToString());
                int toGPValue = int.Parse(powerPoint.GetNodesByIndex(1).ToString());
                Singleton<Globals>.Instance.State.PvPHelper.AddPowerPointParam(fromPowerValue, toGPValue);
            }

            // Sorting runs once, after every pair is added, rather than after each insertion.
            Singleton<Globals>.Instance.State.PvPHelper.SortPowerPoints();
        }

        /// <summary>
        /// Reads the server balancer list for the Android platform, the default server address, and
        /// the PvP opponent search delay. It sets Balancers, isApprovalBuild and
        /// TimeToStopSearchPvPOpponent.
        /// </summary>
        protected void InitGeneralParamsFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping balancersMapping = yaml.GetRoot(0).GetMapping("SFSBalancers");

            string platform = string.Empty;
            // The platform is fixed to "Android", so any other platform mapping under SFSBalancers
            // is never read.
            platform = "Android";

            Mapping platformMapping = balancersMapping.GetMapping(platform);
            // This lookup of a Balancers list directly under the platform is overwritten in both
            // branches below before it is used.
            Sequence balancersSeq = platformMapping.GetSequence("Balancers");
            int approvalNum = 169;

            
            // Takes the first and second children of the platform mapping by position, whatever
            // their keys. The second child's key must parse as an integer, or int.Parse throws
            // FormatException. Example: with keys "main" and "170" the first group is used; with
            // "main" and "169" the second group is used and isApprovalBuild becomes true.
            var mGlob = platformMapping.GetMapping(platformMapping.GetNodesByIndex(0).key);
            var mGlobApproval = platformMapping.GetMapping(platformMapping.GetNodesByIndex(1).key);
            if (int.Parse(mGlobApproval.key) == approvalNum)
            {
                balancersSeq = mGlobApproval.GetSequence("Balancers");
                isApprovalBuild = true;
            }
            else
            {
                balancersSeq = mGlob.GetSequence("Balancers");
                isApprovalBuild = false;
            }

            // Each balancer must have an integer ID and a Url. Entries are logged and added to
            // Balancers in file order.
            foreach (Mapping balancer in balancersSeq)
            {
                var id = int.Parse(balancer.GetText("ID").text);
                var url = balancer.GetText("Url").text;
                Debug.Log(string.Format("{0} - {1}", id, url));

                Balancers.AddBalancerInfo(id, url);
            }

            // SFSDefault is read from the platform mapping itself, not from the selected group, so
            // approval and regular builds share the same default IP and port.
            var defMapping = platformMapping.GetMapping("SFSDefault");
            Balancers.SFSDefaultIP = defMapping.GetText("ServerIP").text;
            Balancers.SFSDefaultPort = int.Parse(defMapping.GetText("ServerPort").text);

            // Each entry overwrites TimeToStopSearchPvPOpponent in turn, so only the last Time
            // value remains after the loop.
            Sequence searchPvPOppDelay = yaml.GetRoot(0).GetSequence("PvPStopSearchDelay");
            foreach (Mapping delayMap in searchPvPOppDelay)
            {
                TimeToStopSearchPvPOpponent = float.Parse(delayMap.GetText("Time").text);
                Debug.Log(String.Format("TimeToStopSearchPvPOpponent {0}", TimeToStopSearchPvPOpponent));
            }
        }

        /// <summary>
        /// Parses the XML purchase verification config. Pack currencies come first, then the
        /// purchases for the Android platform.
        /// </summary>
        protected void InitVerificationConfigFromText(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);

            // The layout expected is a root "data" element holding "purchases" with "purchase"
            // children and "currency" with "item" children. A missing element makes
            // SelectSingleNode return null, and the next SelectNodes call throws
            // NullReferenceException.
            XmlNode dataNode = doc.SelectSingleNode("data");
            XmlNode packsNode = dataNode.SelectSingleNode("purchases");
            XmlNode currencyNode = dataNode.SelectSingleNode("currency");

            XmlNodeList packsList = packsNode.SelectNodes("purchase");
            XmlNodeList currencyList = currencyNode.SelectNodes("item");

            // Currencies are read before packs so that each pack's Currency lookup below can find
            // them. A currency ID that is already registered is skipped, so the first entry with
            // that ID is kept.
            foreach (XmlNode node in currencyList)
            {
                PackCurrency currency = new PackCurrency();
                currency.ID = int.Parse(node.Attributes["ID"].Value);
                currency.Alias = node.Attributes["Alias"].Value;
                currency.Name = node.Attributes["Name"].Value;
                if (Products.GetPackCurrency(currency.ID) == null)
                {
                    Products.PackCurrency.Add(currency);
                }
            }

            ePlatform platform = ePlatform.Android;

            // PlatformID is parsed for every purchase before filtering. A value that is not an
            // ePlatform name therefore throws even for a purchase that would be skipped.
            foreach (XmlNode node in packsList)
            {
                ePlatform nodePlatform = (ePlatform)Enum.Parse(typeof(ePlatform), node.Attributes["PlatformID"].Value);

                // Only purchases for ePlatform.Android are kept; every other platform's entries
                // are skipped.
                if (platform != nodePlatform)
                    continue;

                VerificationPack pack = new VerificationPack();
                pack.ID = int.Parse(node.Attributes["PackID"].Value);
                pack.Name = node.Attributes["Name"].Value;
                pack.Price = float.Parse(node.Attributes["Price"].Value);
                pack.ProductID = node.Attributes["ProductID"].Value;
                // Active is true only for the value 1. Zero or any other integer gives false.
                pack.Active = int.Parse(node.Attributes["Active"].Value) == 1 ? true : false;
                pack.Amount = int.Parse(node.Attributes["Amount"].Value);
                pack.BonusAmount = int.Parse(node.Attributes["BonusAmount"].Value);
                int currencyID = int.Parse(node.Attributes["Currency"].Value);
                // The currency is looked up by ID among the items registered above, including any
                // that were already there before this call.
                pack.Currency = Products.GetPackCurrency(currencyID);
                // Every pack gets the currency code "USD", whatever its Currency attribute says.
                pack.CurrencyCode = "USD";
                pack.Platform = nodePlatform;
                pack.ProductType = (eProductType)Enum.Parse(typeof(eProductType), node.Attributes["ProductType"].Value);

                // Packs are appended in file order, and the list is not cleared first.
                Products.VerificationPacks.Add(pack);
            }
        }

        /// <summary>
        /// All specialist parsing is delegated to SpecialistsParms.Parse, which receives the
        /// "Specialists" mapping under the first root.
        /// </summary>
        protected void InitSpecialistFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping rootMap = yaml.GetRoot(0);
            Mapping speclMap = rootMap.GetMapping("Specialists");
            _specialistsParams.Parse(speclMap);
        }

        /// <summary>
        /// The Alliance mapping of the first root is passed to AllianceParameters.InitFromYaml,
        /// which does the actual parsing.
        /// </summary>
        private void InitGuildParamFromText(string data)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(data);
            _allianceParam.InitFromYaml(yaml.GetRoot(0).GetMapping(("Alliance")));
        }

        /// <summary>
        /// Each mapping under the key "VIP Ranks" (with a space) becomes a VipRankParm appended in
        /// file order, so list positions follow the file.
        /// </summary>
        private void InitVipRanksFromText(string data)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(data);
            Sequence vipRanksSeq = yaml.GetRoot(0).GetSequence("VIP Ranks");
            foreach (Mapping item in vipRanksSeq)
            {
                VipRankParams.Add(new VipRankParm(item));
            }
        }

        /// <summary>
        /// Three price tables, each a ManagerLevels sequence under Prices, are passed to
        /// ResourcePrice in a fixed order: gold, experience, then union points. Swapping the
        /// constructor arguments would swap which exchange uses which table.
        /// </summary>
        private void InitResourcePricesFromText(string data)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(data);
            
            Sequence Boosters50ExpToOneGold = yaml.GetRoot(0).GetMapping("Prices").GetMapping("BoostersForOneGold").GetSequence("ManagerLevels");
            Sequence Boosters30ExpToOneExp = yaml.GetRoot(0).GetMapping("Prices").GetMapping("BoostersForOneExp").GetSequence("ManagerLevels");
            Sequence Boosters30ExpToOneUnionPoint = yaml.GetRoot(0).GetMapping("Prices").GetMapping("BoostersForOneUnionPoint").GetSequence("ManagerLevels");

            ExchangePrice = new ResourcePrice(Boosters50ExpToOneGold.GetNodesInside(), Boosters30ExpToOneExp.GetNodesInside(), Boosters30ExpToOneUnionPoint.GetNodesInside());
        }

        /// <summary>
        /// Reads the starting team level, training and stamina settings, per-position skill
        /// weights, and several sub-objects from the Initial and Progress mappings. It also reads
        /// the two bonus lists at root level.
        /// </summary>
        protected void InitPlayerProgressFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping initMapping = yaml.GetRoot(0).GetMapping("Initial");

            Node node = initMapping.GetNode("TeamLevel");
            int level = int.Parse(node.value.ToString());
            // Stored boxed in InitialValues under the same "TeamLevel" key, so readers must unbox
            // it as int.
            _playerInitial["TeamLevel"] = level;

            Mapping progressMapping = yaml.GetRoot(0).GetMapping("Progress");

            // Both values use float.Parse with the current culture, so the decimal separator in
            // the file must match it.
            TrainDiscountForTalent = float.Parse(progressMapping.GetText("TrainDiscountForTalent").text);
            StaminaRegenerationTime = float.Parse(progressMapping.GetText("SecondsForOneStaminaRecovery").text);

            // Prices and Borders are appended without clearing, unlike the thresholds and weights
            // below. Each entry must be an integer, for example "10".
            foreach (var price in progressMapping.GetSequence("InstantRecoveryBoosterPrice"))
            {   
                StaminaRegeneration.Prices.Add(int.Parse(price.ToString()));
            }

            foreach (var border in progressMapping.GetSequence("StaminaThresholds"))
            {                
                StaminaRegeneration.Borders.Add(int.Parse(border.ToString()));
            }

            // Cleared first, so reloading replaces the thresholds rather than adding to them.
            _playerThresholds.Clear();
            Sequence thresholdSeq = progressMapping.GetSequence("Thresholds");
            // Each threshold entry is cast to Mapping. An entry of another kind throws
            // InvalidCastException.
            foreach (Node thrSeq in thresholdSeq)
            {
                TrainingThreshold thr = new TrainingThreshold((Mapping)thrSeq);
                _playerThresholds.Add(thr);
            }

            _skillsWeights.Clear();
            Mapping weightsMapping = progressMapping.GetMapping("ParametersWeights");
            // Each child of ParametersWeights must be keyed by a Positions name such as "GK", or
            // Enum.Parse throws ArgumentException.
            foreach (Mapping mapping in weightsMapping)
            {
                Dictionary<Skill, int> posParams = new Dictionary<Skill, int>();
                Positions pos = (Positions)Enum.Parse(typeof(Positions), mapping.key);
                if (pos == Positions.GK)
                {
                    // byte.Parse limits every weight to 0 through 255. "300" throws
                    // OverflowException and "-1" also fails, although the value is stored as int.
                    posParams[Skill.ONE_ON_ONE] = byte.Parse(mapping.GetText("OneOnOne").text);
                    posParams[Skill.REACTION] = byte.Parse(mapping.GetText("Reaction").text);
                    posParams[Skill.GK_TECHNICAL] = byte.Parse(mapping.GetText("GkTechnical").text);
                    posParams[Skill.POSITIONING] = byte.Parse(mapping.GetText("Positioning").text);
                }
                else
                {
                    posParams[Skill.TACKLING] = byte.Parse(mapping.GetText("Tackling").text);
                    posParams[Skill.PASSING] = byte.Parse(mapping.GetText("Passing").text);
                    posParams[Skill.SHOOTING] = byte.Parse(mapping.GetText("Shooting").text);
                    posParams[Skill.DRIBBLING] = byte.Parse(mapping.GetText("Dribbling").text);
                }
                // Athleticism is required for every position, goalkeepers included.
                posParams[Skill.ATHLETICISM] = byte.Parse(mapping.GetText("Athleticism").text);

                // The entry is assigned by index, so a repeated position key overwrites the
                // earlier weights instead of throwing.
                _skillsWeights[(Positions)Enum.Parse(typeof(Positions), mapping.key)] = posParams;
            }

            // Each of these objects is built from its own sub-section of Progress. Each replaces
            // any earlier object, so a reload does not mix old and new data.
            _positionCombination = new PositionCombination(progressMapping.GetMapping("PositionCombination"));
            _perksParams = new PerksParams(progressMapping.GetMapping("Perks"));
            _rarityParams = new RarityParams(progressMapping.GetSequence("RarePlayers"));
            // The key contains spaces and must match "Min talent to custom distribute" exactly.
            _minTalentToDistributeSkills = int.Parse(progressMapping.GetMapping("Skills").GetText("Min talent to custom distribute").text);
            _restoreTeamStaminaPrice = new UpdatePrice(progressMapping.GetSequence("RefreshStaminaPrices"));

            // Both bonus lists sit at root level, not under Progress. Example: "Bonus for rarity:
            // [0, 5, 10]" gives BonusForRarity [0, 5, 10], and positions are kept.
            Sequence bonusForRarity = yaml.GetRoot(0).GetSequence("Bonus for rarity");
            BonusForRarity = new List<int>();
            foreach (Scalar value in bonusForRarity)
            {
                BonusForRarity.Add(int.Parse(value.text));
            }

            // The same local variable is reused to hold the "Bonus for perk level" sequence, which
            // fills BonusForPerk.
            bonusForRarity = yaml.GetRoot(0).GetSequence("Bonus for perk level");
            BonusForPerk = new List<int>();
            foreach (Scalar value in bonusForRarity)
            {
                BonusForPerk.Add(int.Parse(value.text));
            }
        }

        /// <summary>
        /// ManagerProgress receives the raw text and does its own parsing.
        /// </summary>
        protected void InitManagerProgressFromText(string text)
        {
            _managerProgress.InitFromString(text);
        }

        protected void InitBuildingsFromText(string text)
        {
            _buildingsInfo.InitFromText(text);
        }
        /// <summary>
        /// Reads world tour player templates, then teams with rosters, then zones with their
        /// countries, stages and opponents, and finally sorts the zones and links their sub-zones.
        /// </summary>
        protected void InitWorldTourFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping root = yaml.GetRoot(0);            
            Sequence wtSeq = root.GetSequence("WorldTour");
            // WorldTour is read by position: entry 0 must hold Zones, entry 1 Teams and entry 2
            // Players. Reordering them in the file breaks the casts or finds the wrong sequences.
            Sequence zonesSeq = ((Mapping)(wtSeq.nodesInside[0])).GetSequence("Zones");
            Sequence teamsSeq = ((Mapping)(wtSeq.nodesInside[1])).GetSequence("Teams");
            Sequence playersSeq = ((Mapping)(wtSeq.nodesInside[2])).GetSequence("Players");
            // Templates are parsed before teams because ParsePlayer resolves each roster player's
            // template through WorldTourParms.GetPlayer.
            foreach (Mapping playerMap in playersSeq)
            {
                string tempName = playerMap.GetText("Template").text;
                Mapping weightsMapping = playerMap.GetMapping("ParametersWeights");
                Dictionary<Skill, int> posParams = new Dictionary<Skill, int>();
                // Only the exact name "GK" gets goalkeeper weights. Any other template name,
                // including "gk", is read with the outfield keys.
                if (tempName == "GK")
                {
                    posParams[Skill.ONE_ON_ONE] = byte.Parse(weightsMapping.GetText("OneOnOne").text);
                    posParams[Skill.REACTION] = byte.Parse(weightsMapping.GetText("Reaction").text);
                    posParams[Skill.GK_TECHNICAL] = byte.Parse(weightsMapping.GetText("GkTechnical").text);
                    posParams[Skill.POSITIONING] = byte.Parse(weightsMapping.GetText("Positioning").text);
                }
                else
                {
                    posParams[Skill.TACKLING] = byte.Parse(weightsMapping.GetText("Tackling").text);
                    posParams[Skill.PASSING] = byte.Parse(weightsMapping.GetText("Passing").text);
                    posParams[Skill.SHOOTING] = byte.Parse(weightsMapping.GetText("Shooting").text);
                    posParams[Skill.DRIBBLING] = byte.Parse(weightsMapping.GetText("Dribbling").text);
                }
                posParams[Skill.ATHLETICISM] = byte.Parse(weightsMapping.GetText("Athleticism").text);

                WorldTourParms.AddPlayers(tempName, posParams);
            }

            foreach (Mapping teamMap in teamsSeq)
            {
                // имя
                string name = teamMap.GetText("Team").text;
                // множитель навыка
                float modSkill = float.Parse(teamMap.GetText("ModSkill").text);
                // номер формы
                int kitNumber = int.Parse(((Scalar)teamMap.GetSequence("Kit").nodesInside[0]).text);
                // цвета формы
                Color mainColor = SelravexUtils.HexToColor(((Scalar)teamMap.GetSequence("Kit").nodesInside[1]).text);
                Color secondColor = SelravexUtils.HexToColor(((Scalar)teamMap.GetSequence("Kit").nodesInside[2]).text);
                // CountryID becomes the default country of every roster player who has no
                // CountryID of their own.
                int countryId = int.Parse(teamMap.GetText("CountryID").text);

                // Tactics is optional, and a team without it gets a null tactic. When present, its
                // three scalars must be, in order, GeneralTactic, AttackStyle and TacklingStyle
                // names.
                Tactic tactic = null;
                Sequence tacticSeq = teamMap.GetSequence("Tactics");

                if(tacticSeq != null)
                {
                    Library11x11.GeneralTactic generalTactic = (Library11x11.GeneralTactic)Enum.Parse(typeof(Library11x11.GeneralTactic), ((tacticSeq.nodesInside[0] as Scalar).text));
                    Library11x11.AttackStyle attackStyle = (Library11x11.AttackStyle)Enum.Parse(typeof(Library11x11.AttackStyle), ((tacticSeq.nodesInside[1] as Scalar).text));
                    Library11x11.TacklingStyle tacklingStyle = (Library11x11.TacklingStyle)Enum.Parse(typeof(Library11x11.TacklingStyle), (tacticSeq.nodesInside[2] as Scalar).text);

                    tactic = new Library11x11.Tactic(generalTactic, attackStyle, tacklingStyle);
                }

                // When AddTeam returns null the team's roster is not read at all.
                ParmTeam team = WorldTourParms.AddTeam(name, modSkill, countryId, kitNumber, mainColor, secondColor, tactic);
                Sequence rosterSeq = teamMap.GetSequence("Roster");
                if (team != null)
                {
                    // A new list per team means generated shirt numbers are kept distinct only
                    // within one roster.
                    List<int> existingNumbers = new List<int>();
                    foreach (Mapping playerMap in rosterSeq)
                    {
                        ParmTeamPlayer parmPlayer = new ParmTeamPlayer();
                        // The player is added to the roster before it is filled, so roster order
                        // follows the file.
                        team.Roster.Add(parmPlayer);
                        ParsePlayer(playerMap, parmPlayer, countryId, ref existingNumbers, WorldTourParms.GetPlayer);
                    }
                }
                
            }
                      

            // Zones are parsed after teams because their country entries look teams up by name.
            foreach (Mapping wtZoneMap in zonesSeq)
            {
                WTParmZone zoneParm = new WTParmZone();
                zoneParm.ZoneType = (eWTZones)Enum.Parse(typeof(eWTZones), (wtZoneMap.GetNode("Zone") as Scalar).text);
                // BtnPosition is optional, and ToVector returns the zero vector when it is absent.
                zoneParm.BtnPosition = ToVector(wtZoneMap.GetSequence("BtnPosition"));
                zoneParm.MapTextureName = wtZoneMap.GetText("MapTextureName").text;
                zoneParm.InfoPosition = (eWTInfoPosition)Enum.Parse(typeof(eWTInfoPosition), wtZoneMap.GetText("InfoPosition").text);
                zoneParm.Alias = wtZoneMap.GetText("Name").text;
                // Condition is stored as Required and ManagerLevel as LockLevel, both as integers.
                zoneParm.Required = int.Parse(wtZoneMap.GetText("Condition").text);
                zoneParm.LockLevel = int.Parse(wtZoneMap.GetText("ManagerLevel").text);

                // SubZone is optional. Each entry contributes only its zone type, and the
                // sub-zones are linked later by FillSubZones once every zone is known.
                Sequence subZoneSeq = wtZoneMap.GetSequence("SubZone");
                if (subZoneSeq != null)
                {
                    foreach (Mapping subZoneMap in subZoneSeq)
                    {
                        eWTZones subZoneType = (eWTZones)Enum.Parse(typeof(eWTZones), (subZoneMap.GetNode("Zone") as Scalar).text);
                        Debug.Log("Parsing subZone:" + subZoneType.ToString());
                        zoneParm.SubZones.Add(subZoneType);
                    }
                }

                
                Sequence countriesSeq = wtZoneMap.GetSequence("Countries");
                if (countriesSeq != null)
                {
                    foreach (Mapping countryMap in countriesSeq)
                    {
                        WTParmCountry parm = new WTParmCountry();
                        parm.CountryId = int.Parse(countryMap.GetText("Country").text);
                        parm.BtnPosition = ToVector(countryMap.GetSequence("BtnPosition"));
                        parm.Skill = int.Parse(countryMap.GetText("Skill").text);
                        parm.Boosters = int.Parse(countryMap.GetText("Boosters").text);
                        parm.Zone = zoneParm;
                        
                        // GroupStage is optional. When present, Scoring and Prizes are required
                        // and kept in file order.
                        Mapping groupMap = countryMap.GetMapping("GroupStage");
                        if(groupMap != null)
                        {
                            parm.Group = new WTParmGroup();
                            parm.Group.GroupCount = int.Parse(groupMap.GetText("GroupCount").text);
                            parm.Group.PlayersInGroup = int.Parse(groupMap.GetText("PlayersInGroup").text);
                            parm.Group.Cycles = int.Parse(groupMap.GetText("Cycles").text);
                            parm.Group.WinnersInGroup = int.Parse(groupMap.GetText("WinnersInGroup").text);

                            Sequence scoringSeq = groupMap.GetSequence("Scoring");
                            foreach (Scalar scoring in scoringSeq)
                            {
                                parm.Group.Scoring.Add(int.Parse(scoring.text));
                            }

                            Sequence prizesSeq = groupMap.GetSequence("Prizes");
                            foreach (Scalar prize in prizesSeq)
                            {
                                parm.Group.Prizes.Add(int.Parse(prize.text));
                            }
                        }

                        // Init is called after Group is set but before stages, stage prizes, skill
                        // summands and teams are added, so any setup it does only sees the fields
                        // assigned above.
                        parm.Init();

                        Sequence stagePrizesSeqCount = countryMap.GetSequence("StagePrizes");
                        Sequence teamsSeqCount = countryMap.GetSequence("Teams");
                        Sequence stageSkillSummandsMap = countryMap.GetSequence("StageSkillSummands");
                        int StagesCount = int.Parse(countryMap.GetText("Stages").text);
                        // maxEnumCount is the number of eTourStage names minus one. If the enum
                        // has 6 names, maxEnumCount is 5, and with Stages 3 the loop adds the
                        // integers 2, 3 and 4 cast to eTourStage. Those are the three values
                        // before the last name, and the last name is never added.
                        int maxEnumCount = Enum.GetNames(typeof(eTourStage)).Length - 1;
                        for (int i = maxEnumCount - StagesCount; i < maxEnumCount; i++)
                        {
                            parm.Stages.Add((eTourStage)i);
                        }
                        // StagePrizes is required and kept in order. StageSkillSummands below is
                        // optional.
                        foreach (Scalar stagePrize in stagePrizesSeqCount)
                        {
                            int prizeMod = int.Parse(stagePrize.text);
                            parm.StagesPrizeMod.Add(prizeMod);
                        }

                        if(stageSkillSummandsMap != null)
                        {
                            foreach (Scalar skillSummand in stageSkillSummandsMap)
                            {
                                int sm = int.Parse(skillSummand.text);
                                parm.StageSkillSummands.Add(sm);
                            }
                        }

                        foreach (Mapping teamMap in teamsSeqCount)
                        {
                            ParmCountryTeam team = new ParmCountryTeam();
                            team.Name = teamMap.GetText("Team").text;
                            team.Stage = int.Parse(teamMap.GetText("Stage").text);
                            team.SkillSummand = int.Parse(teamMap.GetText("SkillSummand").text);
                            // Each country team must name a team that the Teams loop earlier in
                            // this method already added, since the lookup happens here during
                            // parsing.
                            team.WorldTeam = Singleton<Globals>.Instance.Parms.WorldTourParms.GetTeam(team.Name);
                            parm.Teams.Add(team);
                        }

                        // TutorialWinRequirement is optional, and its integers are kept in file
                        // order.
                        Sequence tutorialSeq = countryMap.GetSequence("TutorialWinRequirement");
                        if (tutorialSeq != null)
                        {
                            foreach (Scalar winRequirement in tutorialSeq)
                            {
                                parm.TutorialWinRequirement.Add(int.Parse(winRequirement.text));
                            }
                        }
                        zoneParm.Countries.Add(parm);
                    }
                }
                WorldTourParms.AddZone(zoneParm);
            }
            // Zones are sorted first, and FillSubZones runs after that, once every zone has been
            // added.
            WorldTourParms.SortZones();
            WorldTourParms.FillSubZones();
        }
        /// <summary>
        /// Reads the championship experience multiplier, player templates, teams with rosters,
        /// reward divisions, progression entries and the refresh price list.
        /// </summary>
        protected void InitChampionshipFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping root = yaml.GetRoot(0);
            Mapping championship = root.GetMapping("Championship");
            ChampionshipParms.XpMultiplier = float.Parse(championship.GetText("ExpMultiplier").text);

            // Only ExpMultiplier and RefreshPrices are found by name. Children 1 to 4 of
            // Championship are taken by position as rewards, teams, player templates and
            // progression. A child of the wrong kind makes the "as" cast give null, and the
            // foreach over it throws.
            Sequence rewardsSeq = (championship.nodesInside[1]) as Sequence;
            Sequence victoireMapSeq = (championship.nodesInside[2]) as Sequence;

            Sequence playersSeq = (championship.nodesInside[3]) as Sequence;
            Sequence progSeq = (championship.nodesInside[4]) as Sequence;

            // Templates are registered before teams so that ParsePlayer can resolve them through
            // ChampionshipParms.GetPlayer.
            foreach (Mapping playerMap in playersSeq)
            {
                string tempName = playerMap.GetText("Template").text;
                Mapping weightsMapping = playerMap.GetMapping("ParametersWeights");
                Dictionary<Skill, int> posParams = new Dictionary<Skill, int>();
                if (tempName == "GK")
                {
                    posParams[Skill.ONE_ON_ONE] = byte.Parse(weightsMapping.GetText("OneOnOne").text);
                    posParams[Skill.REACTION] = byte.Parse(weightsMapping.GetText("Reaction").text);
                    posParams[Skill.GK_TECHNICAL] = byte.Parse(weightsMapping.GetText("GkTechnical").text);
                    posParams[Skill.POSITIONING] = byte.Parse(weightsMapping.GetText("Positioning").text);
                }
                else
                {
                    posParams[Skill.TACKLING] = byte.Parse(weightsMapping.GetText("Tackling").text);
                    posParams[Skill.PASSING] = byte.Parse(weightsMapping.GetText("Passing").text);
                    posParams[Skill.SHOOTING] = byte.Parse(weightsMapping.GetText("Shooting").text);
                    posParams[Skill.DRIBBLING] = byte.Parse(weightsMapping.GetText("Dribbling").text);
                }
                posParams[Skill.ATHLETICISM] = byte.Parse(weightsMapping.GetText("Athleticism").text);

                ChampionshipParms.AddPlayers(tempName, posParams);
            }

            foreach (Mapping teamMap in victoireMapSeq)
            {
                // имя
                string name = teamMap.GetText("Team").text;
                // множитель навыка
                float modSkill = float.Parse(teamMap.GetText("ModSkill").text);
                // номер формы
                int kitNumber = int.Parse(((Scalar)teamMap.GetSequence("Kit").nodesInside[0]).text);
                // цвета формы
                Color mainColor = SelravexUtils.HexToColor(((Scalar)teamMap.GetSequence("Kit").nodesInside[1]).text);
                Color secondColor = SelravexUtils.HexToColor(((Scalar)teamMap.GetSequence("Kit").nodesInside[2]).text);
                int countryId = int.Parse(teamMap.GetText("CountryID").text);
                Sequence rosterSeq = teamMap.GetSequence("Roster");

                // Championship teams are added without a tactic. As with the world tour, a null
                // result skips the roster.
                ParmTeam team = ChampionshipParms.AddTeam(name, modSkill, countryId, kitNumber, mainColor, secondColor);
                if (team != null)
                {
                    List<int> existingNumbers = new List<int>();
                    foreach (Mapping playerMap in rosterSeq)
                    {
                        ParmTeamPlayer parmPlayer = new ParmTeamPlayer();
                        team.Roster.Add(parmPlayer);
                        ParsePlayer(playerMap, parmPlayer, countryId, ref existingNumbers, ChampionshipParms.GetPlayer);
                    }
                }
            }

            // Each division mapping is parsed by Division itself and added in file order.
            foreach (Mapping divisionMap in rewardsSeq)
            {
                Division div = new Division();
                div.Parse(divisionMap);
                ChampionshipParms.AddDivision(div);
            }

            foreach (Mapping progMapp in progSeq)
            {
                // Progression mappings are passed unparsed to AddProgression, which interprets
                // them.
                ChampionshipParms.AddProgression(progMapp);
            }

            ChampionshipParms.RefreshPrice = new UpdatePrice(championship.GetSequence("RefreshPrices"));
        }
        protected void InitInjuriesFromText(string text)
        {
            // InjuryParameters parses the whole text itself.
            _injuryParms.InitFromText(text);
        }
        
        /// <summary>
        /// Fills one roster player. Each optional field has a fallback: the team's country,
        /// placeholder names "DB" and "GENERATE", a generated shirt number, a skill multiplier of
        /// 1.0, and an empty template. A named template is looked up with getTemplate, among the
        /// templates of the section the roster is in.
        /// </summary>
        protected void ParsePlayer(Mapping playerMap, ParmTeamPlayer info, int countryID, ref List<int> existingNumbers, Func<string, ParmPlayer> getTemplate)
        {
            // Player is required and must be a Positions name. Position is then derived from it
            // with Position.GetPrimaryPosition.
            info.CurrentPositionOnField = (Positions)Enum.Parse(typeof(Positions), playerMap.GetText("Player").text);
            info.Position = Position.GetPrimaryPosition(info.CurrentPositionOnField);
            Scalar scl = playerMap.GetText("CountryID");
            // A null result from GetText means the key is absent, and then the team's countryID
            // applies.
            if (scl == null)
            {
                info.CountryID = countryID;
            }
            else
            {
                info.CountryID = int.Parse(scl.text);
            }
            
            // Missing names get the placeholder text "DB" for first names and "GENERATE" for last
            // names, in both the Russian and English fields.
            scl = playerMap.GetText("First Name Rus");
            if (scl == null)
            {
                info.FirstNameRus = "DB";
            }
            else
            {
                info.FirstNameRus = scl.text;
            }
            scl = playerMap.GetText("Last Name Rus");
            if (scl == null)
            {
                info.LastNameRus = "GENERATE";
            }
            else
            {
                info.LastNameRus = scl.text;
            }

            scl = playerMap.GetText("First Name Eng");
            if (scl == null)
            {
                info.FirstNameEng = "DB";
            }
            else
            {
                info.FirstNameEng = scl.text;
            }
            scl = playerMap.GetText("Last Name Eng");
            if (scl == null)
            {
                info.LastNameEng = "GENERATE";
            }
            else
            {
                info.LastNameEng = scl.text;
            }
            
            // Example: the random draw is 98 and existingNumbers holds 98 and 99. The loop then
            // steps 98 to 99 to 100, wraps 100 to 50, and uses 50 if it is free.
            scl = playerMap.GetText("Number");
            if (scl == null)
            {
                int rn = (int)Singleton<Globals>.Instance.NkRandom.randomInt(1, 100);
                while (existingNumbers.Contains(rn))
                {
                    rn++;
                    // Any value past 99 restarts the search at 50, so a wrapped number is never
                    // below 50.
                    if (rn > 99)
                        rn = 50;
                }
                info.Number = rn;
                // Only generated numbers are added to existingNumbers. A number given explicitly
                // in the file does not block a later generated one from taking the same value.
                existingNumbers.Add(rn);
            }
            else
            {
                info.Number = int.Parse(scl.text);
            }
            scl = playerMap.GetText("Skill mod");
            if (scl == null)
            {
                // Without a Skill mod entry the multiplier is 1.0. When present, it is parsed with
                // the current culture.
                info.SkillMod = 1.0f;
            }
            else
            {
                info.SkillMod = float.Parse(scl.text);
            }
            scl = playerMap.GetText("Template");
            if (scl == null)
            {
                // A player with no Template gets a new default ParmPlayer of its own. A named
                // template is whatever getTemplate returns for that name in the caller's section.
                info.PlayerParam = new ParmPlayer();
            }
            else
            {
                info.PlayerParam = getTemplate(scl.text);
            }
            // The Head mapping is passed to ParseHead as GetMapping returns it, with no null check
            // in this method.
            Mapping headMap = playerMap.GetMapping("Head");
            info.ParseHead(headMap);

        }

        /// <summary>
        /// Reads the transfer refresh prices and dependency list. Both fields are replaced with new
        /// objects, so a reload does not extend them.
        /// </summary>
        protected void InitTransferFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping root = yaml.GetRoot(0);
            Mapping trMapping = root.GetMapping("Transfersyaml");
            _transferUpdatePrice = new UpdatePrice(trMapping.GetSequence("RefreshPrices"));
            _transferDependencies = new List<Dependency>();
            Sequence depSeq = trMapping.GetSequence("Dependencies");        
            foreach (Mapping depMapping in depSeq)
            {
                Dependency dependency = new Dependency(depMapping);
                _transferDependencies.Add(dependency);
            }
        }

        protected void InitCountriesFromText(string text)
        {
            // Countries parses the whole text itself.
            _countries.Init(text);            
        }

        protected void InitVKItemsFromText(string text)
        {
        }

        protected void InitBundleDependeciesFromText(string text)
        {
            // The raw text goes to BundleManager, and nothing from it is kept in this object.
            Singleton<BundleManager>.Instance.InitFromParameters(text);
        }

        /// <summary>
        /// Registers each quest from the Quests sequence, then reads the paid quest dependencies
        /// and the numbered paid quest stages.
        /// </summary>
        protected void InitQuestsConfigFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Sequence questsSeq = yaml.GetRoot(0).GetSequence("Quests");
            foreach (Mapping questMapping in questsSeq)
            {
                int id = int.Parse(questMapping.GetText("Id").text);
                string name = questMapping.GetText("Name").text;
                string target = questMapping.GetText("Target").text;
                string iconName = questMapping.GetText("Icon").text;                
                // HasCounter is required and is true only for 1. HasTimer is optional with the
                // same rule, and false when absent.
                bool hasCounter = int.Parse(questMapping.GetText("HasCounter").text) == 1;
                int priority = int.Parse(questMapping.GetText("Priority").text);
                bool  hasTimer = false;
                if(questMapping.GetText("HasTimer") != null)
                {
                    hasTimer = int.Parse(questMapping.GetText("HasTimer").text) == 1;
                }
                bool isPaid = false;
                if(questMapping.GetText("IsPaid") != null)
                {
                    // IsPaid is parsed with bool.Parse, so it must be "true" or "false" in any
                    // letter case. A value of 1 throws FormatException, unlike the integer flags
                    // above.
                    isPaid = bool.Parse(questMapping.GetText("IsPaid").text);
                }
                // GoogleId is optional and defaults to the empty string.
                string googleId = string.Empty;
                if(questMapping.GetText("GoogleId") != null)
                {
                    googleId = questMapping.GetText("GoogleId").text;
                }

                // The price to skip a timer is 0 for every quest, since it is not read from the
                // config.
                int priceToSkipTimer = 0;
                _questsParms.AddQuestInfo(id, name, target, iconName, hasCounter, isPaid, priority, hasTimer, googleId, priceToSkipTimer);
            }

            Mapping paidQuestsMapping = yaml.GetRoot(0).GetMapping("PaidQuests");
            Sequence questDepSeq = paidQuestsMapping.GetSequence("Dependencies");
            foreach (Mapping depMapping in questDepSeq)
            {
                Dependency dependency = new Dependency(depMapping);
                _questsParms.PaidQuestDependencies.Add(dependency);
            }
            // Stages get levels from their position, counting from 1. Example: Stages [100, 250]
            // gives stage 1 with 100 and stage 2 with 250.
            Sequence stagesSeq = paidQuestsMapping.GetSequence("Stages");
            int stageLvl = 0;
            foreach (Scalar stage in stagesSeq)
            {
                ++stageLvl;                
                PaidQuestStage questStage = new PaidQuestStage(stageLvl, int.Parse(stage.value.ToString()));
                _questsParms.AddPaidQuestStage(questStage);                
            }
        }

        /// <summary>
        /// Builds one PackInfo per entry of Packs, with optional subscription and label data, and
        /// appends it to Products.PackInfos.
        /// </summary>
        protected void InitPackInfoFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping root = yaml.GetRoot(0);
            Node packInfos = root.GetNode("Packs");
            Node packCurrency = root.GetNode("Currency");
            Node labels = root.GetNode("Labels");
            Node packTypes = root.GetNode("PackTypes");

            foreach (Mapping item in packInfos)
            {
                PackInfo packInfo = new PackInfo();
                packInfo.ID = int.Parse(item.GetText("ID").text);
                packInfo.Alias = item.GetText("Alias").text;
                packInfo.PackType = (ePackType)Enum.Parse(typeof(ePackType), item.GetText("PackType").text);
                // SubscriptionType is optional. When present, DurationDays and DaysForExtend are
                // required and become seconds; for example, 30 days gives 30 *
                // Utils.SECONDS_IN_A_DAY.
                Scalar stype = item.GetText("SubscriptionType");
                if (stype != null)
                {
                    packInfo.SubscriptionType = (eSubscriptionType)Enum.Parse(typeof(eSubscriptionType), item.GetText("SubscriptionType").text);
                    packInfo.SubscriptionDurationSeconds = int.Parse(item.GetText("DurationDays").text) * Utils.SECONDS_IN_A_DAY;
                    packInfo.SubscriptionSecondsForExtend = int.Parse(item.GetText("DaysForExtend").text) * Utils.SECONDS_IN_A_DAY;
                }
                else
                {
                    // Packs without a subscription are marked eSubscriptionType.NONE rather than
                    // left at the enum default.
                    packInfo.SubscriptionType = eSubscriptionType.NONE;
                }
                stype = item.GetText("Label");
                // Label is optional and defaults to ePackLabelType.NONE. Image is required.
                packInfo.Label = (stype != null) ? (ePackLabelType)Enum.Parse(typeof(ePackLabelType), item.GetText("Label").text) : ePackLabelType.NONE;
                packInfo.Image = item.GetText("Image").text;
                
                Products.PackInfos.Add(packInfo);
            }
        }

        /// <summary>
        /// Every child of the Promo mapping is parsed by PromoManager.ParsePromoParam and stored
        /// under its Type. A repeated type throws ArgumentException from Dictionary.Add.
        /// </summary>
        protected void InitPromoOffersFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping root = yaml.GetRoot(0);
            Mapping promoMapping = root.GetMapping("Promo");

            foreach (Node node in promoMapping.nodesInside)
            {
                PromoParam param = PromoManager.ParsePromoParam(node);
                _promoParams.Add(param.Type, param);
            }
        }

        /// <summary>
        /// Each child of Schemes must be a sequence. Its key becomes the scheme name and its
        /// scalars become Positions values in file order.
        /// </summary>
        protected void InitAutoSchemesFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping root = yaml.GetRoot(0);
            Node schemes = root.GetNode("Schemes");
            foreach (Sequence scheme in schemes)
            {
                AutoScheme autoScheme = new AutoScheme();
                autoScheme.Name = scheme.key.ToString();
                foreach (Scalar position in scheme.nodesInside)
                {
                    autoScheme.Positions.Add((Positions)Enum.Parse(typeof(Positions), position.text));
                }
                _autoSchemes.Add(autoScheme);
            }
        }

        protected void InitMasterClassFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            // MasterClassParms.Parse receives the MasterClass mapping and does the parsing.
            _masterClassParms.Parse(yaml.GetRoot(0).GetMapping("MasterClass"));
        }

        protected void InitStadiumUpgradesFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            // StadiumUpgradesParms.Parse receives the StadiumUpgrades sequence, not a mapping.
            _staduimUpgradesParms.Parse(yaml.GetRoot(0).GetSequence("StadiumUpgrades"));
        }

        /// <summary>
        /// Reads the leave penalty, each tournament's entry data, requirements, prize and tour
        /// settings, and then the timing of each tournament section.
        /// </summary>
        protected void InitPvPTourFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping root = yaml.GetRoot(0);
            // The LeavePvPTourMinutes value is stored as given, in minutes, with no conversion.
            _pvpTournParams.LeavePenaltyTime = int.Parse(root.GetText("LeavePvPTourMinutes").text);
            
            Sequence tourSeq = root.GetSequence("PvpTournaments");
            foreach (Mapping item in tourSeq)
            {
                PvPTournamentParamItem it = new PvPTournamentParamItem();
                it.id = int.Parse(item.GetText("Id").text);
                it.Section = (ePvPTournSection)Enum.Parse(typeof(ePvPTournSection), item.GetText("Section").text);
                it.EntryPrice = int.Parse(item.GetText("EntryPrice").text);
                it.MaxCountParticipants = int.Parse(item.GetText("Participants").text);
                it.NameAlias = item.GetText("Name").text;
                it.Icon = item.GetText("Icon").text;
                it.CooldownMinutes = int.Parse(item.GetText("CooldownMinutes").text);

                // UnlockTournament is required. Each entry is converted with ToString and parsed
                // as an integer tournament ID.
                Sequence unlockSeq = item.GetSequence("UnlockTournament");
                List<int> unlockTournaments = new List<int>();
                foreach (object tournId in unlockSeq)
                {
                    unlockTournaments.Add(int.Parse(tournId.ToString()));
                }

                // Requirements is optional, and a missing entry uses the default
                // PvPTournRequirements. When present, ManagerLevelMin is required, while
                // ManagerLevelMax defaults to int.MaxValue (no upper limit) and VipLevel to 0.
                Mapping reqMap = item.GetMapping("Requirements");
                PvPTournRequirements req;
                if (reqMap != null)
                {
                    int managerLevelMax = int.MaxValue;
                    int vipLevel = 0;
                    if (reqMap.GetText("ManagerLevelMax") != null)
                    {
                        managerLevelMax = int.Parse(reqMap.GetText("ManagerLevelMax").text);
                    }
                    if (reqMap.GetText("VipLevel") != null)
                    {
                        vipLevel = int.Parse(reqMap.GetText("VipLevel").text);
                    }
                    req = new PvPTournRequirements(int.Parse(reqMap.GetText("ManagerLevelMin").text), managerLevelMax, vipLevel);
                }
                else
                {
                    req = new PvPTournRequirements();
                }
                it.Requirements = req;
                // The unlock IDs are attached in both cases, after the requirements object is
                // chosen.
                it.Requirements.UnlockId = unlockTournaments;

                // Prize is optional, and BoosterPrize keeps its prior value when Prize is absent.
                Mapping prizeMap = item.GetMapping("Prize");
                if (prizeMap != null)
                {
                    it.BoosterPrize = int.Parse(prizeMap.GetText("Boosters").text);
                }

                Sequence toursSeq = item.GetSequence("Tours");
                if (toursSeq != null)
                {
                    // Every tour writes the same ToursParams object. With several tours, the last
                    // tour's Name, TourNum, StageType and parameters remain, while StagePrizes
                    // gathers points from all tours in order; two tours with two prizes each give
                    // four entries.
                    foreach (Mapping tour in toursSeq)
                    {
                        it.ToursParams.Name = tour.GetText("Name").text;
                        it.ToursParams.TourNum = int.Parse(tour.GetText("Tour").text);
                        it.ToursParams.StageType = (ePvPTournamentStageType)Enum.Parse(typeof(ePvPTournamentStageType), tour.GetText("StageType").text);

                        Mapping parametersMap = tour.GetMapping("Parameters");

                        // Parameters supplies StageCount, Delay and ForceIntoBuilderTime. Delay is
                        // stored in DelaySec and ForceIntoBuilderTime in ForceIntoBuilderTimeSec.
                        if (parametersMap != null)
                        {
                            it.ToursParams.StageCount = int.Parse(parametersMap.GetText("StageCount").text);
                            it.ToursParams.DelaySec = int.Parse(parametersMap.GetText("Delay").text);
                            it.ToursParams.ForceIntoBuilderTimeSec = int.Parse(parametersMap.GetText("ForceIntoBuilderTime").text);
                        }

                        Mapping stagePrize = null;
                        foreach (Mapping prize in parametersMap.GetSequence("StagePrizes"))
                        {
                            stagePrize = prize.GetMapping("Prize");
                            it.ToursParams.StagePrizes.Add(int.Parse(stagePrize.GetText("Points").text));
                        }
                    }
                }

                _pvpTournParams.PvpTourItems.Add(it);
            }

            // Each section is stored under its ePvPTournSection value. A repeated section throws
            // ArgumentException from Dictionary.Add.
            Sequence sectionsSeq = root.GetSequence("Sections");
            foreach (Mapping item in sectionsSeq)
            {
                PvPTournamentSectionParam param = new PvPTournamentSectionParam();
                param.SectionType = (ePvPTournSection)Enum.Parse(typeof(ePvPTournSection), item.GetText("Section").text);
                param.StartDelayFromZero = int.Parse(item.GetText("StartDelayFromZero").text);
                param.FillingTime = int.Parse(item.GetText("FillingTime").text);
                param.PeriodBetweenTournaments = int.Parse(item.GetText("PeriodBetweenTournaments").text);

                _pvpTournParams.PvPSectionParam.Add(param.SectionType, param);

            }

        }

        /// <summary>
        /// Loads skin colors and then hair colors. Each entry's Name must be an integer ID and its
        /// Color a hex string converted by SelravexUtils.HexToColor.
        /// </summary>
        protected void InitFacesFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            Mapping root = yaml.GetRoot(0);

            Sequence colorsSeq = null;
            colorsSeq = root.GetSequence("SkinColors");
            foreach (Mapping colorMapp in colorsSeq)
            {
                _faceParams.AddColorToSkinColorHolde(int.Parse(colorMapp.GetText("Name").text), SelravexUtils.HexToColor(colorMapp.GetText("Color").text));
            }
            colorsSeq = root.GetSequence("HairColors");
            foreach (Mapping colorMapp in colorsSeq)
            {
                _faceParams.AddColorToHairColorHolder(int.Parse(colorMapp.GetText("Name").text), SelravexUtils.HexToColor(colorMapp.GetText("Color").text));
            }
        }

        protected void InitEncyclopediaFromText(string text)
        {
            YamlDocumentSelravex yaml = YamlDocumentSelravex.FromYamlContent(text);
            // EncyclopediaParams.Parse receives the Help mapping of the first root.
            _encyclopediaParams.Parse(yaml.GetRoot(0).GetMapping("Help"));
        }

        /// <summary>
        /// Every FromKey method below follows the same steps: resolve the key with
        /// GlobalPaths.GetPath, load the text with GlobalLoad.GetText using string.Empty as the
        /// second argument, and pass the result to the matching FromText parser.
        /// </summary>
        protected void InitGeneralParamsFromKey(string key)
        {
            string text = string.Empty;
            GlobalPaths.Path pth = GlobalPaths.GetPath(key);
            
            text = GlobalLoad.GetText(pth, string.Empty);
            InitGeneralParamsFromText(text);
        }

        protected void InitVerificationConfigFromKey(string key)
        {
            string text = string.Empty;
            GlobalPaths.Path pth = GlobalPaths.GetPath(key);

            text = GlobalLoad.GetText(pth, string.Empty);
            InitVerificationConfigFromText(text);
        }

        protected void InitSpecialistFromKey(string key)
        {
            string text = string.Empty;
            GlobalPaths.Path pth = GlobalPaths.GetPath(key);

            text = GlobalLoad.GetText(pth, string.Empty);
            InitSpecialistFromText(text);
        }


        protected void InitPlayerProgressFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitPlayerProgressFromText(text);

        }
        protected void InitManagerProgressFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitManagerProgressFromText(text);
        }

        protected void InitGuildParamFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitGuildParamFromText(text);
        }

        protected void InitVipRanksFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitVipRanksFromText(text);
        }

        protected void InitResourcePricesFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitResourcePricesFromText(text);
        }

        protected void InitBuildingsFromKey(string key)
        {
            string text = string.Empty;
            // Buildings are cleared before loading, so this section is replaced rather than
            // extended on a reload.
            _buildingsInfo.Clear();
            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitBuildingsFromText(text);
        }

        protected void InitWorldTourFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitWorldTourFromText(text);
        }

        protected void InitChampionshipFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitChampionshipFromText(text);
        }
        protected void InitTransferFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitTransferFromText(text);
        }

        protected void InitCountriesFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitCountriesFromText(text);
        }

        protected void InitVKItemsFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitVKItemsFromText(text);
        }

        protected void InitMasterClassFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitMasterClassFromText(text);
        }

        protected void InitStadiumUpgradesFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitStadiumUpgradesFromText(text);
        }

        protected void InitPackInfoFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitPackInfoFromText(text);
        }

        protected void InitPromoOffersFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitPromoOffersFromText(text);
        }

        protected void InitAutoSchemesFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitAutoSchemesFromText(text);
        }

        protected void InitBundleDependeciesKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitBundleDependeciesFromText(text);
        }

        protected void InitQuestsConfigFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitQuestsConfigFromText(text);
        }

        protected void InitInjuriesFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitInjuriesFromText(text);
        }

        protected void InitPvPTourFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitPvPTourFromText(text);
        }

        protected void InitFacesFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitFacesFromText(text);

        }

        protected void InitEncyclopediaFromKey(string key)
        {
            string text = string.Empty;

            text = GlobalLoad.GetText(GlobalPaths.GetPath(key), string.Empty);
            InitEncyclopediaFromText(text);
        }

        /// <summary>
        /// A missing sequence gives the zero vector. Otherwise the first two scalars are parsed as
        /// x and y with the current culture; an entry that is not a Scalar makes the "as" cast null
        /// and throws.
        /// </summary>
        private Vector2 ToVector(Sequence seq)
        {
            Vector2 pos = new Vector2();
            pos = Vector2.zero;
            if (seq != null)
            {
                pos.x = float.Parse((seq.nodesInside[0] as Scalar).text);
                pos.y = float.Parse((seq.nodesInside[1] as Scalar).text);
            }
            return pos;
        }

        /// <summary>
        /// Builds the fixed list of 13 perks in this order. Code reading PerksList by index relies
        /// on this order.
        /// </summary>
        private void FillPerks()
        {
            PerksList = new List<Perk>();
            PerksList.Add(Perk.FREEKICK_MASTER);
            PerksList.Add(Perk.PENALTIST);
            PerksList.Add(Perk.STRUGGLE_MASTER);
            PerksList.Add(Perk.SPRINTER);
            PerksList.Add(Perk.TACKLING_MASTER);
            PerksList.Add(Perk.DRIBBLE_MASTER);
            PerksList.Add(Perk.INTERCEPTOR_MASTER);
            PerksList.Add(Perk.HEADER);
            PerksList.Add(Perk.TARGET_MAN);
            PerksList.Add(Perk.CORNER_MASTER);
            PerksList.Add(Perk.PLAYMAKER);
            PerksList.Add(Perk.TERRIBLE_SHOT);
            PerksList.Add(Perk.GK_ONE_ON_ONE_MASTER);

        }

        /// <summary>
        /// These are the backing fields for the properties above. Being protected, a subclass's
        /// parsers can fill or replace them too.
        /// </summary>
        protected ProductParameters _productParameters;
        protected BuildingsInfo _buildingsInfo;
        protected TransfersInfo _transfersInfo;
        protected WorldTourParms _wtParams;
        protected ChampionshipParms _csParams;
        protected SpecialistsParms _specialistsParams;
        protected ManagerProgress _managerProgress;
        protected LeagueParamsInfo _leaguesInfo;
        protected Countries _countries;
        protected Dictionary<string, object> _playerInitial;
        protected Dictionary<Positions, Dictionary<Skill, int>> _skillsWeights;
        protected PositionCombination _positionCombination;
        protected PerksParams _perksParams;
        protected RarityParams _rarityParams;
        protected List<TrainingThreshold> _playerThresholds;
        protected MasterClassParms _masterClassParms;
        protected QuestsParms _questsParms;
        protected StadiumUpgradesParms _staduimUpgradesParms;
        protected SFSBalancerParms _balancers;
        /// <summary>
        /// Stays 0 until the player progress section is read.
        /// </summary>
        protected int _minTalentToDistributeSkills;
        protected AllianceParameters _allianceParam;
        protected InjuryParameters _injuryParms;

        /// <summary>
        /// These three fields are null until InitPlayerProgressFromText and InitTransferFromText
        /// create them.
        /// </summary>
        protected UpdatePrice _restoreTeamStaminaPrice;
        protected UpdatePrice _transferUpdatePrice;
        protected List<Dependency> _transferDependencies;
        protected List<AutoScheme> _autoSchemes;
        protected PvPTournamentParameters _pvpTournParams;
        protected FaceParams _faceParams;
        protected EncyclopediaParams _encyclopediaParams;
    }
}
