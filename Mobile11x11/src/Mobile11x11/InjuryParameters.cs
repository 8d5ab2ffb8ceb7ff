/*
 * Loads injury settings from YAML text. InitFromText reads the "Injury" mapping: an integer
 * threshold, a float price multiplier, and the LightInjury and HeavyInjury sequences. Each
 * sequence entry becomes one InjuryParm, which goes into its own type list and also into the
 * combined list. The combined list therefore holds light entries first, then heavy ones, in file
 * order.
 */
using System.Collections.Generic;

using UnityEngine;
using Selravex.Yaml;
using selrizo;

namespace Mobile11x11
{
	public class InjuryParameters
	{
		protected int _injuryThreshold;
		protected float _priceMultiplier;
		protected List<InjuryParm> _lightInjuryParms;
		protected List<InjuryParm> _heavyInjuryParms;
		
		protected List<InjuryParm> _allInjuryParms;
		
		public InjuryParameters()
		{
			_lightInjuryParms = new List<InjuryParm>();
			_heavyInjuryParms = new List<InjuryParm>();
			_allInjuryParms = new List<InjuryParm>();
		}
		
		public int InjuryThreshold { get { return _injuryThreshold; } }
		public float PriceMultiplier { get { return _priceMultiplier; } }
		
		public List<InjuryParm> LightInjuryParms { get { return _lightInjuryParms; } }
		public List<InjuryParm> HeavyInjuryParms { get { return _heavyInjuryParms; } }
		
		public List<InjuryParm> AllInjuryParms { get { return _allInjuryParms; } }
		
		/// <summary>
		/// Returns the live list, not a copy, so changes made by the caller show up here; any type
		/// other than LIGHT or HEAVY gives null.
		/// </summary>
		public List<InjuryParm> GetInjuryParams(InjuryType type)
		{
			switch (type)
			{
				case InjuryType.LIGHT:
					return _lightInjuryParms;
				case InjuryType.HEAVY:
					return _heavyInjuryParms;
			}
			
			return null;
		}
		
		/// <summary>
		/// The lists are never cleared, so a second call appends a second set of entries instead of
		/// replacing the first.
		/// </summary>
		public void InitFromText(string text)
		{
			YamlDocumentSelravex doc = YamlDocumentSelravex.FromYamlContent(text);
			Mapping injuryMap = doc.GetRoot().GetMapping("Injury");

			_injuryThreshold = int.Parse(injuryMap.GetNode("InjuryThreshold").value.ToString());
			_priceMultiplier = float.Parse(injuryMap.GetNode("PriceMultiplier").value.ToString());
			
			Selravex.Yaml.Sequence lightInjuryParms= injuryMap.GetSequence("LightInjury");
			foreach (Mapping m in lightInjuryParms) 
			{
				InjuryParm nparm = new InjuryParm(m);
				_lightInjuryParms.Add(nparm);
				_allInjuryParms.Add(nparm);
			}

			Sequence heavyInjuryParms= injuryMap.GetSequence("HeavyInjury");
			foreach (Mapping m in heavyInjuryParms) 
			{
				InjuryParm nparm = new InjuryParm(m);
				_heavyInjuryParms.Add(nparm);
				_allInjuryParms.Add(nparm);
			}
		}
	}
}
