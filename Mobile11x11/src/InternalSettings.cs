/*
 * Exposes game tuning values read from a bundled XML text asset, each with a hard-coded fallback.
 * Init loads the asset through GlobalLoad and parses it. It then caches three nodes: the Settings
 * root and its CalculationOfStamina and CalculationOfPrize children. Each property looks up a
 * named child element under one of those cached nodes and parses that element's Value attribute.
 * Until Init has run, the cached nodes are null and every property returns its default.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Selravex.Utils;

public class InternalSettings : Singleton<InternalSettings>
{
	/// <summary>
	/// Path of the text asset that Init asks GlobalLoad for.
	/// </summary>
	private const string FileName = "Defaults/internalSettings";

	/// <summary>
	/// Parsed document; the three node fields below point into it.
	/// </summary>
	protected XmlDocument _xDoc;
	protected XmlNode _settings;
	/// <summary>
	/// Null when the Settings root has no CalculationOfStamina child, in which case Endurance,
	/// Tactic and Time use their defaults.
	/// </summary>
	protected XmlNode _stamina;
	/// <summary>
	/// Null when the Settings root has no CalculationOfPrize child, in which case the three prize
	/// properties use their defaults.
	/// </summary>
	protected XmlNode _prizes;

	/// <summary>
	/// Время сбора очков автоматически отправляется на сервер (в минутах)
	/// </summary>
	public int SaveInterval
	{
		get
		{
			if (_settings != null 
				&& _settings.SelectSingleNode("SaveInterval") != null 
				&& _settings.SelectSingleNode("SaveInterval").Attributes["Value"] != null)
			{
				// Only a missing node or attribute falls back to 1; an attribute whose text is not
				// an integer makes int.Parse throw.
				return int.Parse(_settings.SelectSingleNode("SaveInterval").Attributes["Value"].Value);
			}
			else
			{
				return 1;
			}
		}
	}

	/// <summary>
	/// Версия библиотеки (для обновлений игровой библиотеки)
	/// </summary>
	public int VersionDB
	{
		get
		{
			if (_settings != null 
				&& _settings.SelectSingleNode("VersionDB") != null 
				&& _settings.SelectSingleNode("VersionDB").Attributes["Value"] != null)
			{
				return int.Parse(_settings.SelectSingleNode("VersionDB").Attributes["Value"].Value);
			}
			else
			{
				return 1;
			}
		}
	}

	public int TeamInputLimit
	{
		get
		{
			if (_settings != null 
				&& _settings.SelectSingleNode("TeamInputLimit") != null 
				&& _settings.SelectSingleNode("TeamInputLimit").Attributes["Value"] != null)
			{
				return int.Parse(_settings.SelectSingleNode("TeamInputLimit").Attributes["Value"].Value);
			}
			else
			{
				// A missing TeamInputLimit element or attribute gives 18.
				return 18;
			}
		}
	}

	/// <summary>
	/// Время допутимого отключения оппонента от игры
	/// </summary>
	public int PvPTimeout
	{
		get
		{
			if (_settings != null 
				&& _settings.SelectSingleNode("PvPTimeout") != null 
				&& _settings.SelectSingleNode("PvPTimeout").Attributes["Value"] != null)
			{
				return int.Parse(_settings.SelectSingleNode("PvPTimeout").Attributes["Value"].Value);
			}
			else
			{
				return 30;
			}
		}
	}

	/// <summary>
	/// Выносливость
	/// </summary>
	public float Endurance
	{
		get
		{
			if (_stamina != null 
				&& _stamina.SelectSingleNode("Endurance") != null 
				&& _stamina.SelectSingleNode("Endurance").Attributes["Value"] != null)
			{
				// The stamina values come from the CalculationOfStamina node, not from the
				// Settings root.
				return float.Parse(_stamina.SelectSingleNode("Endurance").Attributes["Value"].Value);
			}
			else
			{
				return 6.0f;
			}
		}
	}

	/// <summary>
	/// Тактика
	/// </summary>
	public float Tactic
	{
		get
		{
			if (_stamina != null 
				&& _stamina.SelectSingleNode("Tactic") != null 
				&& _stamina.SelectSingleNode("Tactic").Attributes["Value"] != null)
			{
				return float.Parse(_stamina.SelectSingleNode("Tactic").Attributes["Value"].Value);
			}
			else
			{
				return 3.5f;
			}
		}
	}

	/// <summary>
	/// Продолжительность игры в минутах
	/// </summary>
	public float Time
	{
		get
		{
			if (_stamina != null 
				&& _stamina.SelectSingleNode("Time") != null 
				&& _stamina.SelectSingleNode("Time").Attributes["Value"] != null)
			{
				return float.Parse(_stamina.SelectSingleNode("Time").Attributes["Value"].Value);
			}
			else
			{
				return 90;
			}
		}
	}

	/// <summary>
	/// Константе деньги для расчета приза игроку
	/// </summary>
	public int ConstPrizeMoney
	{
		get
		{
			if (_prizes != null 
				&& _prizes.SelectSingleNode("ConstPrizeMoney") != null 
				&& _prizes.SelectSingleNode("ConstPrizeMoney").Attributes["Value"] != null)
			{
				// Prize values are read from the CalculationOfPrize node, with 200 money and 20 XP
				// as defaults.
				return int.Parse(_prizes.SelectSingleNode("ConstPrizeMoney").Attributes["Value"].Value);
			}
			else
			{
				return 200;
			}
		}
	}

	/// <summary>
	/// Константе ОП для расчета приза игроку
	/// </summary>
	public int ConstPrizeXP
	{
		get
		{
			if (_prizes != null 
				&& _prizes.SelectSingleNode("ConstPrizeXP") != null 
				&& _prizes.SelectSingleNode("ConstPrizeXP").Attributes["Value"] != null)
			{
				return int.Parse(_prizes.SelectSingleNode("ConstPrizeXP").Attributes["Value"].Value);
			}
			else
			{
				return 20;
			}
		}
	}

	/// <summary>
	/// Количество побед в час
	/// </summary>
	public int VictoryPerHour
	{
		get
		{
			if (_prizes != null 
				&& _prizes.SelectSingleNode("VictoryPerHour") != null 
				&& _prizes.SelectSingleNode("VictoryPerHour").Attributes["Value"] != null)
			{
				return int.Parse(_prizes.SelectSingleNode("VictoryPerHour").Attributes["Value"].Value);
			}
			else
			{
				return 1;
			}
		}
	}

	private void Init()
	{
		// The asset text is read whole through a StringReader before parsing.
		TextReader sr = new StringReader(GlobalLoad.Get<TextAsset>(FileName).text);
		string text = sr.ReadToEnd();
		sr.Close();

		_xDoc = new XmlDocument();
		_xDoc.LoadXml(text);

		// A bare name selected on the document matches only the root element, so the file's root
		// must be named Settings.
		_settings = _xDoc.SelectSingleNode("Settings");
		// If the root is not Settings, _settings is null here and this call throws, leaving the
		// stamina and prize nodes unset.
		_stamina = _settings.SelectSingleNode("CalculationOfStamina");
		_prizes = _settings.SelectSingleNode("CalculationOfPrize");
	}
}
