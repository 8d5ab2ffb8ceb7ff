/*
 * Holds a team's name, home and guest kits and a few flags. The kit actually shown is chosen by
 * UseGuestKit. Assigning a home kit through Kit or OriginalKit always rebuilds the guest kit with
 * Utils.SetGuestKit. Assigning GuestKit afterwards overrides that generated kit.
 */
using Library11x11;

namespace Mobile11x11
{
	public class BaseTeamInfo
	{
		protected eMatchType _type;
		protected KitInfo _kit;
		protected KitInfo _guestKit;
		protected string _name;
		protected bool _useGuestKit;
		protected bool _isPlayer;
		/// <summary>
		/// Stays -1 until something writes it, for example TeamInfo.UpdateLastTimeTop11.
		/// </summary>
		protected int _lastTimeTop11 = -1;

		public BaseTeamInfo()
		{
			
		}

		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
			}
		}

		public string UIName
		{
			get
			{
				return Utils.GetNameWithPlayerCheck(_name);
			}
		}

		public KitInfo Kit
		{
			// Reading returns the guest kit while UseGuestKit is true, but writing always replaces
			// the home kit.
			get { return UseGuestKit ? _guestKit : _kit; }
			set
			{
				_kit = value;
				UpdateGuestKit();
			}
		}

		public KitInfo OriginalKit
		{
			get { return _kit; }
			set
			{
				_kit = value;
				UpdateGuestKit();
			}
		}

		public KitInfo GuestKit
		{
			get { return _guestKit; }
			set { _guestKit = value; }
		}

		public bool UseGuestKit
		{ 
			get { return _useGuestKit; }
			set { _useGuestKit = value; }
		}

		public virtual bool IsPlayer
		{
			get { return _isPlayer; }
			set { _isPlayer = value; }
		}

		public void UpdateGuestKit()
		{
			_guestKit = Utils.SetGuestKit(_kit);
		}

		public int LastTimeTop11
		{
			get { return _lastTimeTop11; }
			set { _lastTimeTop11 = value; }
		}
	}
}
