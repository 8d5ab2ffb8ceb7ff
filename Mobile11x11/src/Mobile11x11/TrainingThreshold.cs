/*
 * Wraps one YAML training-threshold mapping. Every property read parses its field again with
 * int.Parse, so nothing is cached, and non-integer text throws FormatException on each read.
 */
namespace Mobile11x11
{
	public class TrainingThreshold
	{
		protected Selravex.Yaml.Mapping _parm;

		public TrainingThreshold(Selravex.Yaml.Mapping parm)
		{
			_parm = parm;
		}

		public int Level
		{
			get 
			{ 
				return int.Parse(_parm.GetText("Level").text);
			}
		}

		public int Experience
		{
			get 
			{ 
				return int.Parse(_parm.GetText("Experience").text);
			}
		}
		public int Bonus
		{
			get 
			{ 
				return int.Parse(_parm.GetText("Bonus").text);
			}
		}
		public int TrainingTime
		{
			get 
			{ 
				return int.Parse(_parm.GetText("TrainingTime").text);
			}
		}

		public int ManagerLevel
		{
			get 
			{
				return int.Parse(_parm.GetText("ManagerLevel").text);
			}
		}
	}
}
