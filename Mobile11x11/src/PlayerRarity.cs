/*
 * Builds one player rarity tier from a YAML mapping: name, enum value, id, alias, extra points and
 * the skill number options. Its colors are not stored; each color property reads RarityParams by
 * Id on every access.
 */
using Selravex.Yaml;
using UnityEngine;
using System.Collections.Generic;

public class PlayerRarity
{
	public string Name { get; private set; }
	public int Id { get; private set; }
	public string Alias { get; private set; }
	public int ExtraPoints { get; private set; }

	public List <SkillNumber> SkillsNumber { get; private set; }

	public eRarity Rarity { get; private set; }

	public Color BgColor { get { return Mobile11x11.Globals.Instance.Parms.RarityParams.GetBgColorByRarityId( Id ); } }
	public Color BorderColor { get { return Mobile11x11.Globals.Instance.Parms.RarityParams.GetBorderColorByRarityId( Id ); } }
	public Color AvatarBackColor { get { return Mobile11x11.Globals.Instance.Parms.RarityParams.GetAvatarBackColorByRarityId( Id ); } }
	public Color ProfileAvatarColor { get { return Mobile11x11.Globals.Instance.Parms.RarityParams.GetProfileAvatarColorByRarityId( Id ); } }

	/// <summary>
	/// Name must be one of these keys, or the constructor throws KeyNotFoundException.
	/// </summary>
	private static Dictionary<string, eRarity> _rarityMap = new Dictionary<string, eRarity>()
	{
		{ "Regular", eRarity.REGULAR },
		{ "Silver", eRarity.SILVER },
		{ "Gold", eRarity.GOLD },
		{ "Purple", eRarity.PURPLE },
		{ "Black", eRarity.BLACK },
	};

	public class SkillNumber
	{
		/// <summary>
		/// Each field goes through int.Parse, so text that is not an integer throws
		/// FormatException.
		/// </summary>
		public SkillNumber(Mapping data)
		{
			Amount = int.Parse( data.GetText( "Amount" ).value.ToString() );
			Min = int.Parse( data.GetText( "Min" ).value.ToString() );
			Weight = int.Parse( data.GetText( "Weight" ).value.ToString() );
		}

		public int Amount { get; private set; }
		public int Min { get; private set; }
		public int Weight { get; private set; }
	}

	public PlayerRarity(Mapping data)
	{
		Name = data.GetText("Name").value.ToString();
		Rarity = _rarityMap[Name];
		Id = int.Parse(data.GetText( "Id" ).value.ToString());
		Alias = data.GetText( "Alias" ).value.ToString();
		ExtraPoints = int.Parse( data.GetText( "ExtraPoints" ).value.ToString() );

		// The foreach casts each entry to Mapping, so any other node type throws
		// InvalidCastException.
		Sequence sequence = data.GetSequence( "SkillsNumber" );
		SkillsNumber = new List<SkillNumber>();
		foreach( Mapping m in sequence )
		{
			SkillNumber skillNumber = new SkillNumber( m );
			SkillsNumber.Add( skillNumber );
		}
	}
}
