/*
 * Reads a manager level's Level, Experience and Bonus as integers, parsing the mapping's text
 * again on every property access.
 */
using Selravex.Yaml;

public class ManagerLevelParm
{
	protected Mapping _parm;

	public ManagerLevelParm( Mapping parm )
	{
		_parm = parm;
	}
	
	public int Level { get { return int.Parse(_parm.GetText( "Level" ).text);} }
	public int Experience { get { return int.Parse(_parm.GetText( "Experience" ).text);} }
	public int Bonus { get { return int.Parse(_parm.GetText( "Bonus" ).text);} }
}
