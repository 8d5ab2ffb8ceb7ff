/*
 * Identifies a PVP tournament entrant by profile id and counts it as the user's own when that id
 * matches the connected user's id.
 */
using UnityEngine;
using Mobile11x11;

public class PVPTournamentParticipant : BaseTeamInfo {

	protected long _profileId;

	public PVPTournamentParticipant(string name, int id, KitInfo kit) {
		_name = name;
		_profileId = id;
		Kit = kit;
	}

	public long ProfileId {
		get { return _profileId; }
	}

	public override bool IsPlayer {
		get {
			return _profileId == SFSConnection.Instance.UserData.UserID;
		}
	}
}
