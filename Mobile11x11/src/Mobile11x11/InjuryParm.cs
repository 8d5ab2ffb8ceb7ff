/*
 * Reads one injury entry from a YAML mapping node. Weight and InjuryTime are required integers,
 * while StaminaLoss and SetStamina become -1 when absent. Any value that is not an integer makes
 * int.Parse throw. All four values are then exposed read-only.
 */
using UnityEngine;
using Selravex.Yaml;
using common;

using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Library11x11;

namespace Mobile11x11
{
	public class InjuryParm
	{
		protected int _weight;
		protected int _injuryTime;
		protected int _staminaLoss;
		protected int _setStamina;

        public InjuryParm(Mapping node)
        {
			// Required
			_weight = int.Parse(node.GetText("Weight").text);
            _injuryTime = int.Parse(node.GetText("InjuryTime").text);

			// Optional
			_staminaLoss = node.GetText("StaminaLoss") != null ? int.Parse(node.GetText("StaminaLoss").text) : -1;
			_setStamina = node.GetText("SetStamina") != null ? int.Parse(node.GetText("SetStamina").text) : -1;
		}

		public int Weight
		{
			get
			{
				return _weight;
			}
		}

		public int InjuryTime
		{
			get
			{
				return _injuryTime;
			}
		}

		public int StaminaLoss
		{
			get
			{
				return _staminaLoss;
			}
		}

		public int SetStamina
		{
			get
			{
				return _setStamina;
			}
		}
	}
}
