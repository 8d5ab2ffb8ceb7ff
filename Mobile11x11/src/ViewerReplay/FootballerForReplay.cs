/*
 * Holds one footballer's data for a replay and moves it between three forms: captured from a
 * Player, written to and read back from a binary stream, and rebuilt into a Player by Convert.
 * Serialize and the BinaryReader constructor must keep the same field order and types, because the
 * stream has no field markers and a single mismatch misreads every later value. The id packs side
 * and shirt number together: home numbers are kept as they are, guest numbers get 100 added.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Library11x11;
using Mobile11x11;

namespace ViewerReplay
{
	public class FootballerForReplay
	{
		private string _lastNameRus;
		private string _firstNameRus;
		private string _lastNameEng;
		private string _firstNameEng;
		/// <summary>
		/// Packed side and number from GetId; for example, guest number 7 is stored as 107 and home
		/// number 7 as 7.
		/// </summary>
		private byte _id;
		private Positions _pos;
		private Positions _posOnField;
		private int _countryID;
		private PlayerHead _head;
		private Positions _comb;
		private int _level;
		private byte _stamina;
		private byte _talent;
		private List<Pair<Perk, int>> _perks;
		private List<Pair<Skill, int>> _skills;
		private List<Pair<Skill, int>> _extraSkills;
		private int _skillPoints;
		private int _rarityId;

		public FootballerForReplay(Player player)
		{
			_lastNameRus = player.LastNameRus;
			_firstNameRus = player.FirstNameRus;
			_lastNameEng = player.LastNameEng;
			_firstNameEng = player.FirstNameEng;
			// The team side is not kept separately; it survives only through this packed id.
			_id = GetId(player);
			_pos = player.Position;
			_posOnField = player.CurrentPositionOnField;
			_countryID = player.CountryID;
			_head = player.PlayerHead;
			_comb = player.Combination;
			_level = player.Level;
			_stamina = (byte) player.Stamina;
			_talent = (byte) player.Talent;
			_perks = player.Perks;
			_skills = player.Skills;
			_extraSkills = player.ExtraSkills;
			_skillPoints = player.SkillPoints;
			_rarityId = player.RarityId;
		}

		public FootballerForReplay(BinaryReader br)
		{
			_lastNameRus = br.ReadString();
			_firstNameRus = br.ReadString();
			_lastNameEng = br.ReadString();
			_firstNameEng = br.ReadString();
			_id = br.ReadByte();
			// Enums travel as Int32 values, so renumbering Positions changes what existing streams
			// decode to.
			_pos = (Positions)br.ReadInt32();
			_posOnField = (Positions)br.ReadInt32();
			_countryID = br.ReadInt32();
			// The head is read as ten Int32 parts, in the same order Serialize writes them.
			_head = new PlayerHead();
			_head.Beard = br.ReadInt32();
			_head.Eyebrows = br.ReadInt32();
			_head.Eyes = br.ReadInt32();
			_head.Face = br.ReadInt32();
			_head.Hair = br.ReadInt32();
			_head.Mouth = br.ReadInt32();
			_head.Nose = br.ReadInt32();
			_head.SkinColor = br.ReadInt32();
			_head.BeardColor = br.ReadInt32();
			_head.HairColor = br.ReadInt32();
			_comb = (Positions)br.ReadInt32();
			_level = br.ReadInt32();
			_stamina = br.ReadByte();
			_talent = br.ReadByte();
			_perks = new List<Pair<Perk, int>>();
			// Each list is preceded by its Int32 count, and a count of 0 gives an empty list.
			int count = br.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				// Arguments are evaluated left to right, so the perk name is read before its
				// value; Utils.GetGeneratorPerkType maps the name back to a Perk.
				_perks.Add(new Pair<Perk, int>(Utils.GetGeneratorPerkType(br.ReadString()), br.ReadInt32()));
			}
			count = br.ReadInt32();
			_skills = new List<Pair<Skill,int>>(count);
			for (int i = 0; i < count; i++)
			{
				_skills.Add(new Pair<Skill,int>((Skill)br.ReadInt32(), br.ReadInt32()));
			}
			count = br.ReadInt32();
			_extraSkills = new List<Pair<Skill,int>>(count);
			for (int i = 0; i < count; i++)
			{
				_extraSkills.Add(new Pair<Skill,int>((Skill)br.ReadInt32(), br.ReadInt32()));
			}
			_skillPoints = br.ReadInt32();
			_rarityId = br.ReadInt32();
		}

		public string LastNameRus
		{
			get { return _lastNameRus; }
		}

		public string FirstNameRus
		{
			get { return _firstNameRus; }
		}

		public string LastNameEng
		{
			get { return _lastNameEng; }
		}

		public string FirstNameEng
		{
			get { return _firstNameEng; }
		}

		public string FirstName
		{
			get { return GetName(FirstNameRus, FirstNameEng); }
		}

		/// <summary>
		/// Every language other than English gets the Russian name.
		/// </summary>
		static string GetName(string rus, string eng)
		{
			if (Localization.Language != UnityEngine.SystemLanguage.English)
				return rus;
			else
				return eng;
		}

		public string LastName
		{
			get { return GetName(LastNameRus, LastNameEng); }
		}

		public byte Id
		{
			get { return _id; }
		}

		public byte Number
		{
			// Undoes GetId's offset: 107 gives 7, while 7 stays 7.
			get { return _id < 100 ? _id : (byte) (_id - (byte) 100); }
		}

		public TeamType TeamType
		{
			get { return (_id < 100 ? TeamType.HOME : TeamType.GUEST); }
		}

		public Positions Position
		{
			get { return _pos; }
		}

		public Positions PositionOnField
		{
			get { return _posOnField; }
		}

		public void Serialize(BinaryWriter bw)
		{
			bw.Write(_lastNameRus);
			bw.Write(_firstNameRus);
			bw.Write(_lastNameEng);
			bw.Write(_firstNameEng);
			bw.Write(_id);
			bw.Write((int)_pos);
			bw.Write((int)_posOnField);
			bw.Write(_countryID);
			bw.Write(_head.Beard);
			bw.Write(_head.Eyebrows);
			bw.Write(_head.Eyes);
			bw.Write(_head.Face);
			bw.Write(_head.Hair);
			bw.Write(_head.Mouth);
			bw.Write(_head.Nose);
			bw.Write(_head.SkinColor);
			bw.Write(_head.BeardColor);
			bw.Write(_head.HairColor);
			bw.Write((int)_comb);
			bw.Write(_level);
			bw.Write(_stamina);
			bw.Write(_talent);
			bw.Write(_perks.Count);
			foreach (Pair<Perk, int> p in _perks)
			{
				// Perks are written by name rather than by number, to match the string read in the
				// stream constructor.
				bw.Write(p.First.ToString());
				bw.Write(p.Second);
			}
			bw.Write(_skills.Count);
			foreach (Pair<Skill, int> p in _skills)
			{
				bw.Write((int)p.First);
				bw.Write(p.Second);
			}
			bw.Write(_extraSkills.Count);
			foreach (Pair<Skill, int> p in _extraSkills)
			{
				bw.Write((int)p.First);
				bw.Write(p.Second);
			}
			bw.Write(_skillPoints);
			bw.Write(_rarityId);
		}

		/// <summary>
		/// Number is derived from the id, and the perk and skill lists are handed over as the same
		/// list objects, not copies.
		/// </summary>
		public Player Convert()
		{
			return new Player()
			{
				LastNameRus = _lastNameRus,
				FirstNameRus = _firstNameRus,
				FirstNameEng = _firstNameEng,
				LastNameEng = _lastNameEng,
				Number = Number,
				Position = _pos,
				CurrentPositionOnField = _posOnField,
				CountryID = _countryID,
				PlayerHead = _head,
				Combination = _comb,
				Level = _level,
				Stamina = _stamina,
				Talent = _talent,
				Perks = _perks,
				Skills = _skills,
				ExtraSkills = _extraSkills,
				SkillPoints = _skillPoints,
				RarityId = _rarityId
			};
		}

		public static byte GetId(Footballer f)
		{
			// Home number 7 gives 7 and guest number 7 gives 107; the byte leaves room for guest
			// numbers only up to 155.
			return (byte)(f.Number + (f.TeamType == TeamType.HOME ? 0 : 100));
		}
	}
}
