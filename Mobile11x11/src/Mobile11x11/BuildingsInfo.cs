/*
 * Turns the YAML building configuration into typed objects. BuildingsInfo.InitFromText reads the
 * Buildings sequence and creates one BuildingParm per entry. Each BuildingParm reads its grid
 * placement into a BuildingPositionParm and its Upgrades into Upgrade objects, which in turn wrap
 * their Dependencies and Properties lists. Most numeric getters parse the YAML mapping again on
 * every access and return 0 when the key is absent. Training-field entries also have their
 * positions collected in a separate list, which UpdateTrainingFieldPositions indexes into.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Mobile11x11
{
    public class Property
    {
        protected Selravex.Yaml.Mapping _parm;

        private ObscuredFloat _value;
        private string _name;
        
        /// <summary>
        /// The first key of the mapping is the property name, and its scalar is parsed as a float.
        /// A mapping such as Speed: 1.5 gives Name Speed and Value 1.5, and a missing scalar gives
        /// 0. The mapping must have at least one node, or indexing nodesInside[0] throws.
        /// </summary>
        public Property (Selravex.Yaml.Mapping parm)
        {
            _parm = parm;
            _name = _parm.nodesInside[0].key;
            Selravex.Yaml.Scalar val = _parm.GetText(_name);
            _value = val != null ? float.Parse(val.text) : 0;
        }
        
        public string Name
        {
            get{ return _name; }
        }
        
        public float Value
        {
            get{ return _value; }
        }
    }

    public class Dependency
    {
        protected Selravex.Yaml.Mapping _parm;

        public Dependency (Selravex.Yaml.Mapping parm)
        {
            _parm = parm;
        }

        /// <summary>
        /// Defaults to STADIUM when the Building key is absent. A name that is not an eBuildingType
        /// member makes Enum.Parse throw.
        /// </summary>
        public eBuildingType Type
        {
            get
            {
                var result = eBuildingType.STADIUM;
                var text = _parm.GetText("Building");
                if (text != null)
                {
                    result = (eBuildingType)Enum.Parse(typeof (eBuildingType), text.text);
                }
                return result;
            }
        }

        /// <summary>
        /// Like the other Dependency getters, this parses the YAML text on every read and yields 0
        /// when the key is missing; int.Parse throws on non-numeric text.
        /// </summary>
        public ObscuredInt RequiredLevel
        {
            get
            {
                var result = 0;
                var text = _parm.GetText ("Level");
                if (text != null)
                {
                    result = int.Parse(text.text);
                }
                return result;
            }
        }

        public ObscuredInt Managerlevel
        {
            get
            {
                var result = 0;
                var text = _parm.GetText("ManagerLevel");
                if (text != null)
                {
                    result = int.Parse(text.text);
                }
                return result;
            }
        }
		
		public ObscuredInt Fans
		{
			get
			{
				var result = 0;
				var text = _parm.GetText("Fans");
				if (text != null)
				{
					result = int.Parse(text.text);
				}
				return result;
			}
		}
    }

    public class Upgrade
    {
        /// <summary>
        /// Stays Vector2.zero unless the upgrade has a BubblePos mapping.
        /// </summary>
        public Vector2 BubblePosition = Vector2.zero;

        protected List<Dependency> _dependencies;
        protected List<Property> _properties;
        protected Selravex.Yaml.Mapping _parm;

        public Upgrade(Selravex.Yaml.Mapping parm)
        {
            _parm = parm;
            _dependencies = new List<Dependency>();
            _properties = new List<Property>();

            {
                Selravex.Yaml.Sequence depArray = _parm.GetSequence("Dependencies");
                if (depArray != null)
                {
                    foreach (Selravex.Yaml.Mapping depMap in depArray)
                    {
                        Dependency depItem = new Dependency(depMap);
                        _dependencies.Add(depItem);
                    }
                }
            }

            {
                Selravex.Yaml.Sequence propArray = _parm.GetSequence("Properties");
                if (propArray != null)
                {
                    foreach (Selravex.Yaml.Mapping propMap in propArray)
                    {
						// Empty property mappings are skipped because the Property constructor
						// reads the first node unconditionally.
						if(propMap.nodesInside.Count > 0)
						{
	                        Property propItem = new Property(propMap);
	                        _properties.Add(propItem);
						}
                    }
                }
            }

            Selravex.Yaml.Mapping bubblePosMap = _parm.GetMapping("BubblePos");
            if (bubblePosMap != null)
            {
                // BubblePos must hold at least two nodes, read as x and then y.
                BubblePosition = new Vector2(float.Parse(bubblePosMap.nodesInside[0].ToString()),float.Parse(bubblePosMap.nodesInside[1].ToString()));

            }
        }

        public ObscuredInt Level
        {
            get
            {
                int result = 0;
                var text = _parm.GetText("Level");
                if (text != null)
                {
                     result = int.Parse(text.text);
                }
                return result;
            }
        }

        public ObscuredInt Money
        {
            get
            {
                ObscuredInt result = 0;

				// Money is recomputed on each read, and a missing key counts as 0. The configured
				// price is multiplied by the builders' current discount multiplier, floored, and
				// rounded down by Utils.RoundDownToFirstDigits with 3. The result is then clamped
				// between zero and int.MaxValue. For example, 1000 with a multiplier of 0.85 gives
				// 850 before that rounding. The multiplier comes from the live game state, so the
				// value changes when the builder staff changes.
				var text = _parm.GetText("Money");
				if (text != null)
				{
					result = int.Parse(text.text);
				}

				// builder money modifier
				float discount = result * Globals.Instance.State.Staff.Builders.GetCurrentDiscountMultiplier();

				return (ObscuredInt)Mathf.Clamp(Utils.RoundDownToFirstDigits(Mathf.Floor(discount), 3), 0, int.MaxValue);
            }
        }

        /// <summary>
        /// This and the remaining ObscuredInt getters follow the same pattern: a missing key gives
        /// 0, otherwise the text is parsed with int.Parse on every access.
        /// </summary>
        public ObscuredInt Experience
        {
            get
            {
                ObscuredInt result = 0;
                var text = _parm.GetText("Experience");
                if (text != null)
                {
                    result = int.Parse(text.text);
                }
                return result;
            }
        }

        public ObscuredInt ManagerExperience
        {
            get
            {
                ObscuredInt result = 0;
                var text = _parm.GetText("ManagerExperience");
                if (text != null)
                {
                    result = int.Parse(text.text);
                }
                return result;
            }
        }

        public ObscuredInt Bonus
        {
            get
            {
                ObscuredInt result = 0;
                var text = _parm.GetText("Bonus");
                if (text != null)
                {
                    result = int.Parse(text.text);
                }
                return result;
            }
        }

        public ObscuredInt HitPoints
        {
            get
            {
                ObscuredInt result = 0;
                var text = _parm.GetText("HitPoints");
                if (text != null)
                {
                    result = int.Parse(text.text);
                }
                return result;
            }
        }

        public ObscuredInt ConstructionTime
        {
            get
            {
                ObscuredInt result = 0;
                var text = _parm.GetText("ConstructionTime");
                if (text != null)
                {
                    result = int.Parse(text.text);
                }
                return result;
            }
        }
        
        public ObscuredInt CapacityMoney
        {
            get
            {
                ObscuredInt result = 0;
                var text = _parm.GetText("CapacityMoney");
                if (text != null)
                {
                    result = int.Parse(text.text);
                }
                return result;
            }
        }

		public ObscuredInt CapacityExperience
        {
            get
            {
                ObscuredInt result = 0;
                var text = _parm.GetText("CapacityExperience");
                if (text != null)
                {
                    result = int.Parse(text.text);
                }
                return result;
            }
        }

		public ObscuredInt CapacityUnionPoints
        {
            get
            {
                ObscuredInt result = 0;
                var text = _parm.GetText("CapacityUnionPoints");
                if (text != null)
                {
                    result = int.Parse(text.text);
                }
                return result;
            }
        }

        /// <summary>
        /// Unlike the numeric getters, Image and Prefab have no null check, so these keys must
        /// exist in every upgrade that is asked for them.
        /// </summary>
        public string Image
        {
            get
            {
                return _parm.GetText("Image").text;
            }
        }

        public string Prefab
        {
            get
            {
                return _parm.GetText("Prefab").text;
            }
        }

        public List<Dependency> Dependencies
        {
            get
            {
                return _dependencies;
            }
        }

        public List<Property> Properties
        {
            get
            {
                return _properties;
            }
        }
        
        /// <summary>
        /// Returns the first property with exactly this name, or null when none matches.
        /// </summary>
        public Property GetProperty(string name)
        {
            return _properties.Find((Property p) => { return p.Name == name; });
        }
    }

    /// <summary>
    /// Holds every building preset, the position list for training fields and the list of placed
    /// training fields. None of the lists is ever replaced, so references handed out by the
    /// properties stay valid across Clear.
    /// </summary>
    public class BuildingsInfo
    {
        protected List<BuildingParm> _buildings; //! Building preset parameters
        protected List<BuildingPositionParm> _trainingFieldPositions;
        protected List<TrainingField> _trainingFields;

        public BuildingsInfo()
        {
            _buildings = new List<BuildingParm>();
            _trainingFieldPositions = new List<BuildingPositionParm>();
            _trainingFields = new List<TrainingField>();
        }

        public List<BuildingParm> Buildings
        {
            get
            {
                return _buildings;
            }
        }

        public List<TrainingField> TrainingFields
        {
            get
            {
                return _trainingFields;
            }
        }

        public List<BuildingPositionParm> TrainingFieldPositions
        {
            get
            {
                return _trainingFieldPositions;
            }
        }

        /// <summary>
        /// Appends to the existing lists without clearing them, so Clear must run before loading
        /// again or every building is added twice. Only the first YAML root is read, and its
        /// Buildings key is required.
        /// </summary>
        public void InitFromText(string text)
        {
            Selravex.Yaml.YamlDocumentSelravex data = Selravex.Yaml.YamlDocumentSelravex.FromYamlContent(text);
            Selravex.Yaml.Sequence sequence = data.GetRoot(0).GetSequence("Buildings");

            foreach (Selravex.Yaml.Mapping map in sequence)
            {
                BuildingParm parm = new BuildingParm(map);
                _buildings.Add(parm);

                // Training-field positions are kept in file order. That order is what
                // TrainingField.PositionIndex refers to in UpdateTrainingFieldPositions.
                if(parm.Type == eBuildingType.TRAINING_FIELD)
                {
                    _trainingFieldPositions.Add(parm.PositionParm);
                }
            }
        }

        /// <summary>
        /// Only TRAINING_FIELD has a shared position list; every other type returns null, which
        /// callers must handle.
        /// </summary>
        public List<BuildingPositionParm> GetCommonParmsByType(eBuildingType type)
        {
            switch (type)
            {
                case eBuildingType.TRAINING_FIELD:
                    return _trainingFieldPositions;
            }

            return null;
        }

        public void Clear ()
        {
            _buildings.Clear();
            _trainingFieldPositions.Clear();
            _trainingFields.Clear();
        }

        /// <summary>
        /// Each field's PositionIndex must be below the number of training-field entries loaded.
        /// The field's BuildingParm then receives that shared BuildingPositionParm object itself,
        /// not a copy.
        /// </summary>
        public void UpdateTrainingFieldPositions()
        {
            foreach (TrainingField field in _trainingFields)
            {
                field.Parm.PositionParm = _trainingFieldPositions[field.PositionIndex];
            }
        }
    }

    /// <summary>
    /// One building preset: identity and type fields read once in the constructor, its placement,
    /// and all its upgrades.
    /// </summary>
    public class BuildingParm
    {
        protected BuildingPositionParm _positionParm;
        protected string _name;
        protected int _id;
        protected eBuildingType _type;
        protected eBuildingSubType _subtype;
        protected List<Upgrade> _upgrades;
        protected Upgrade _lastUpgrade;
        protected string _alias;
        protected string _description;
        protected bool _locked;

        /// <summary>
        /// Name, Id, Alias, Description, Type, SubType, Upgrades and the position keys are read
        /// without null checks, so every entry must define them. Only Locked is optional, and it
        /// defaults to false.
        /// </summary>
        public BuildingParm(Selravex.Yaml.Mapping parm)
        {
            _positionParm = new BuildingPositionParm(parm);

            _name = parm.GetText("Name").text;
            _id =  int.Parse(parm.GetText("Id").text);
            _alias = parm.GetText("Alias").text;
            _description = parm.GetText("Description").text;

            var text = parm.GetText("Locked");
            if(text != null){
            	_locked = bool.Parse(text.text);
			}
			else{
				_locked = false;
			}

            _upgrades = new List<Upgrade>();
            // Type and SubType must spell an enum member exactly; this Enum.Parse overload is
            // case-sensitive and throws otherwise.
            _type = (eBuildingType) Enum.Parse(typeof(eBuildingType), parm.GetText("Type").text);
            _subtype = (eBuildingSubType) Enum.Parse(typeof(eBuildingSubType), parm.GetText("SubType").text);

            Selravex.Yaml.Sequence upgradesArray = parm.GetSequence("Upgrades");
            // LastUpgrade is the upgrade with the highest Level. For levels 1, 2 and 3 in any
            // order, lastLevel ends at 3 and this[3] is stored. Because the search starts from 0,
            // a building whose upgrades all have level 0 or below gets this[0], which is null if
            // no upgrade has level 0.
            var lastLevel = 0;

            foreach (Selravex.Yaml.Mapping upgradeMap in upgradesArray)
            {
                Upgrade upgrade = new Upgrade(upgradeMap);
                _upgrades.Add(upgrade);

                if(upgrade.Level > lastLevel)
                {
                    lastLevel = upgrade.Level;
                }
            }

            _lastUpgrade = this[lastLevel];
        }

        public BuildingPositionParm PositionParm
        {
            get
            {
                return _positionParm;
            }

            set
            {
                _positionParm = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public int Id
        {
            get
            {
                return _id;
            }
        }

        public string Alias
        {
            get
            {
                return _alias;
            }
        }

        public string Desciption
        {
            get
            {
                return _description;
            }
        }

        public bool Locked
        {
            get
            {
                return _locked;
            }
        }

        public eBuildingType Type
        {
            get
            {
                return _type;
            }
        }

        public eBuildingSubType SubType
        {
            get
            {
                return _subtype;
            }
        }

        public List<Upgrade> Upgrades
        {
            get
            {
                return _upgrades;
            }
        }

        public Upgrade LastUpgrade
        {
            get
            {
                return _lastUpgrade;
            }
        }

        public int X
        {
            get
            {
                return _positionParm.X;
            }
        }

        public int Y
        {
            get
            {
                return _positionParm.Y;
            }
        }

        public int ConstructionX
        {
            get
            {
                return _positionParm.ConstructionX;
            }
        }

        public int ConstructionY
        {
            get
            {
                return _positionParm.ConstructionY;
            }
        }

        public int ConstructionH
        {
            get
            {
                return _positionParm.ConstructionH;
            }
        }

        public int ConstructionV
        {
            get
            {
                return _positionParm.ConstructionV;
            }
        }

        public int Depth
        {
            get
            {
                return _positionParm.Depth;
            }
        }

        /// <summary>
        /// Linear search over the upgrades that returns the first with the requested level, or null
        /// when that level is not configured.
        /// </summary>
        public Upgrade this[int level]
        {
            get
            {
                return _upgrades.Find((Upgrade up) => { return up.Level == level; });
            }
        }
    }

    /// <summary>
    /// Position is a two-element sequence read as x and y. ConstructionPosition must have four
    /// elements, read in the order x, y, H, V. Depth is a required scalar, and all values are
    /// parsed as integers once, in the constructor.
    /// </summary>
    public class BuildingPositionParm
    {
        protected int _x;
        protected int _y;
        protected int _constructionX;
        protected int _constructionY;
        protected int _constructionH;
        protected int _constructionV;
        protected int _depth;

        public BuildingPositionParm(Selravex.Yaml.Mapping parm)
        {
            _x = int.Parse(parm.GetSequence("Position").nodesInside[0].ToString());
            _y = int.Parse(parm.GetSequence("Position").nodesInside[1].ToString());

            _constructionX = int.Parse(parm.GetSequence("ConstructionPosition").nodesInside[0].ToString());
            _constructionY = int.Parse(parm.GetSequence("ConstructionPosition").nodesInside[1].ToString());
            _constructionH = int.Parse(parm.GetSequence("ConstructionPosition").nodesInside[2].ToString());
            _constructionV = int.Parse(parm.GetSequence("ConstructionPosition").nodesInside[3].ToString());

            _depth = int.Parse(parm.GetText("Depth").text);
        }

        public int X
        {
            get
            {
                return _x;
            }
        }

        public int Y
        {
            get
            {
                return _y;
            }
        }

        public int ConstructionX
        {
            get
            {
                return _constructionX;
            }
        }

        public int ConstructionY
        {
            get
            {
                return _constructionY;
            }
        }

        public int ConstructionH
        {
            get
            {
                return _constructionH;
            }
        }

        public int ConstructionV
        {
            get
            {
                return _constructionV;
            }
        }

        public int Depth
        {
            get
            {
                return _depth;
            }
        }
    }
}
