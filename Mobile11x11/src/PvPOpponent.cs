/*
 * Builds the opponent's team view from a matched PvP order. It picks the side that is not the
 * local user, then copies the profile, country, name, kit colors, levels and main players from
 * that side.
 */
using System;
using UnityEngine;
using selrizo.pvp;

public class PvPOpponent : Mobile11x11.TeamInfo
{
	public PvPOpponent( PvPTimeOrder matchInfo )
	{
		// If the local user is the first side, the second side is used; otherwise the first side
		// is.
		Team TeamInfo = ( SFSllxll.Instance.UserData.UserID == matchInfo.first.profile_id ) ? matchInfo.second : matchInfo.first;

		ProfileID = TeamInfo.profile_id;
		_countryId = TeamInfo.country_id;
		_name = TeamInfo.name;

		Mobile11x11.PlayerList tempList = new Mobile11x11.PlayerList();
		_kit = new Mobile11x11.KitInfo();
		_kit.PrimaryColor = Selravex.SelravexUtils.IntToColor( TeamInfo.tshirt.primary_color );
		_kit.SecondaryColor = Selravex.SelravexUtils.IntToColor( TeamInfo.tshirt.secondary_color );
		_kit.ThirdColor = Selravex.SelravexUtils.IntToColor( TeamInfo.tshirt.ternary_color );
		_kit.Type = TeamInfo.tshirt.type;

		_vipLevel = TeamInfo.vip_level;
		_managerLevel = TeamInfo.manager_level;

		foreach( selrizo.Kicker kick in TeamInfo.main_kickers )
		{
			Mobile11x11.Player player = new Mobile11x11.Player();
			player.UpdateFromKicker( kick, true );
			// Every head part is set to 1, so all opponent players share one fixed look.
			FakePlayerHead( player );
			tempList.Add( player );
			// All players share the same KitInfo instance.
			player.KitInfo = _kit;
		}
		
		_list = tempList;

		UpdateGuestKit();
	}

	public long ProfileID{ get; private set; }

	void FakePlayerHead( Mobile11x11.Player player )
	{
		player.PlayerHead.Beard = 1;
		player.PlayerHead.Eyebrows = 1;
		player.PlayerHead.Eyes = 1;
		player.PlayerHead.Face = 1;
		player.PlayerHead.Hair = 1;
		player.PlayerHead.Mouth = 1;
		player.PlayerHead.Nose = 1;
	}

	public override int CountryID
	{
		get { return _countryId; }
	}
}
