/*
 * Keeps player preferences and bookkeeping values in Unity PlayerPrefs, one key per value, and
 * saves after every write. The flag, scale, map-position and timestamp getters write their default
 * back the first time the key is missing, so later reads find it. The per-zone, quest and receipt
 * getters return a default without writing anything. Timestamps are stored as Unix timestamp
 * strings and cached in private DateTime fields, where DateTime.MinValue means the stored value
 * has not yet been read.
 */
using System;

using UnityEngine;
using Mobile11x11;
using Selravex.Utils;

//! @class Settings
public class Settings : Singleton<Settings>
{
	//! Доступ к флагу отключения звука
	//! @return bool Значение флага
	public bool MuteSound
	{
		get
		{
			if (PlayerPrefs.HasKey("MuteSound"))
			{
				// Any stored value other than 1 reads as false.
				return PlayerPrefs.GetInt("MuteSound") == 1;
			}
			else
			{
				// The default is written back through the setter, so the key exists and is saved
				// from now on.
				MuteSound = false;
				return false;
			}
		}

		set
		{
			PlayerPrefs.SetInt("MuteSound", (value) ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	//! Доступ к флагу отключения музыки
	//! @return bool Значение флага
	public bool MuteMusic
	{
		get
		{
			if (PlayerPrefs.HasKey("MuteMusic"))
			{
				// Same rule as MuteSound: only 1 means muted, and a missing key is stored as
				// false.
				return PlayerPrefs.GetInt("MuteMusic") == 1;
			}
			else
			{
				MuteMusic = false;
				return false;
			}
		}

		set
		{
			PlayerPrefs.SetInt("MuteMusic", (value) ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public float MapScale
	{
		get
		{
			if (PlayerPrefs.HasKey("Scale"))
			{
				float scale = PlayerPrefs.GetFloat("Scale");
				return scale;
			}
			else
			{
				// On the first read, 1.6 is stored as the map scale.
				MapScale = 1.6f;
				return 1.6f;
			}
		}

		set
		{
			PlayerPrefs.SetFloat("Scale", value);
			PlayerPrefs.Save();
		}
	}

	public bool EnableGPG
	{
		get
		{
			if (PlayerPrefs.HasKey("EnableGPG"))
			{
				return PlayerPrefs.GetInt("EnableGPG") == 1;
			}
			else
			{
				// Unlike the other flags, EnableGPG defaults to true.
				EnableGPG = true;
				return true;
			}
		}

		set
		{
			PlayerPrefs.SetInt("EnableGPG", (value) ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public Vector3 MapPosition
	{
		get
		{
			// Only the X key is checked; the Y and Z keys are written together with it by
			// SetMapPosition.
			if (PlayerPrefs.HasKey("MapPositionX"))
			{
				float posx = PlayerPrefs.GetFloat("MapPositionX");
				float posy = PlayerPrefs.GetFloat("MapPositionY");
				float posz = PlayerPrefs.GetFloat("MapPositionZ");
				return new Vector3(posx, posy, posz);
			}
			else
			{
				// The MapScale read here may itself store 1.6 first, so a fresh install ends up
				// with position zero and scale 1.6.
				SetMapPosition(Vector3.zero, MapScale);
				return Vector3.zero;
			}
		}
	}

	public void SetMapPosition(Vector3 pos, float scale)
	{
		PlayerPrefs.SetFloat("MapPositionX", pos.x);
		PlayerPrefs.SetFloat("MapPositionY", pos.y);
		PlayerPrefs.SetFloat("MapPositionZ", pos.z);
		// The scale goes through the MapScale setter, which saves on its own before the Save
		// below.
		MapScale = scale;
		PlayerPrefs.Save();
	}

	public int GetCountryForZone(eWTZones zone)
	{
		// Zone keys use the enum member name, for example E_EUROPE; a missing key gives 0 and
		// writes nothing.
		if (PlayerPrefs.HasKey(zone.ToString()))
		{
			return PlayerPrefs.GetInt(zone.ToString());
		}
		return 0;
	}

	public void SetCountryForZone(eWTZones zone, int countryId)
	{
		PlayerPrefs.SetInt(zone.ToString(), countryId);
		PlayerPrefs.Save();
	}

	public Vector3 GetPositionForZone(eWTZones zone)
	{
		// Only the X key is checked, since SetPositionForZone always writes all four zone keys
		// together.
		if (PlayerPrefs.HasKey(zone.ToString() + "_PositionX"))
		{
			float posx = PlayerPrefs.GetFloat(zone.ToString() + "_PositionX");
			float posy = PlayerPrefs.GetFloat(zone.ToString() + "_PositionY");
			float posz = PlayerPrefs.GetFloat(zone.ToString() + "_PositionZ");
			return new Vector3(posx, posy, posz);
		}
		else
		{
			// The two-argument Vector3 leaves z at 0. Europe and Oceania default x to
			// float.MaxValue, and every other zone defaults to the origin.
			return new Vector3(
				(zone == eWTZones.E_EUROPE || zone == eWTZones.E_OCEANIA) ? float.MaxValue : 0f,
				0f);
		}
	}

	public float GetScaleForZone(eWTZones zone)
	{
		if (PlayerPrefs.HasKey(zone.ToString() + "_Scale"))
		{
			float scale = PlayerPrefs.GetFloat(zone.ToString() + "_Scale");
			return scale;
		}
		else
		{
			// Europe defaults to 1.4 and every other zone to 1.
			return zone == eWTZones.E_EUROPE ? 1.4f : 1f;
		}
	}

	public void SetPositionForZone(eWTZones zone, Vector3 pos, float scale)
	{
		PlayerPrefs.SetFloat(zone.ToString() + "_PositionX", pos.x);
		PlayerPrefs.SetFloat(zone.ToString() + "_PositionY", pos.y);
		PlayerPrefs.SetFloat(zone.ToString() + "_PositionZ", pos.z);
		// The scale is stored per zone, separately from the global Scale key.
		PlayerPrefs.SetFloat(zone.ToString() + "_Scale", scale);
		PlayerPrefs.Save();
	}

	public DateTime WTLastBuilderTime
	{
		get
		{
			if (PlayerPrefs.HasKey("WTLastBuilderTime"))
			{
				// The stored string is parsed only while the cache still holds MinValue; later
				// reads return the cached value.
				if (_lastBuilderTime == DateTime.MinValue)
				{
					Debug.Log("WTLastBuilderTime = " + PlayerPrefs.GetString("WTLastBuilderTime"));
					_lastBuilderTime = GlobalTimer.UnixTimeStampToDateTime(Double.Parse(PlayerPrefs.GetString("WTLastBuilderTime")));
				}
			}
			else
			{
				// On a missing key, the setter stores and caches UnixTimeStampToDateTime(0), and
				// that value is returned below.
				WTLastBuilderTime = GlobalTimer.UnixTimeStampToDateTime(0);
			}
			return _lastBuilderTime;
		}
		set
		{
			_lastBuilderTime = value;
			// The timestamp is stored as its ToString text and read back with Double.Parse.
			PlayerPrefs.SetString("WTLastBuilderTime", GlobalTimer.ConvertToUnixTimestamp(value).ToString());
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Cache for WTLastBuilderTime; MinValue marks it as unread.
	/// </summary>
	private DateTime _lastBuilderTime = DateTime.MinValue;

	public DateTime WTLastMatchTime
	{
		get
		{
			if (PlayerPrefs.HasKey("WTLastMatchTime"))
			{
				// Same lazy parse and caching as WTLastBuilderTime, under its own key.
				if (_lastMatchTime == DateTime.MinValue)
				{
					Debug.Log("WTLastMatchTime = " + PlayerPrefs.GetString("WTLastMatchTime"));
					_lastMatchTime = GlobalTimer.UnixTimeStampToDateTime(Double.Parse(PlayerPrefs.GetString("WTLastMatchTime")));
				}
			}
			else
			{
				WTLastMatchTime = GlobalTimer.UnixTimeStampToDateTime(0);
			}
			return _lastMatchTime;
		}
		set
		{
			_lastMatchTime = value;
			PlayerPrefs.SetString("WTLastMatchTime", GlobalTimer.ConvertToUnixTimestamp(value).ToString());
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// Cache for WTLastMatchTime; MinValue marks it as unread.
	/// </summary>
	private DateTime _lastMatchTime = DateTime.MinValue;

	public bool ShowPaymentResult
	{
		get
		{
			if (PlayerPrefs.HasKey("ShowPaymentResult"))
			{
				return PlayerPrefs.GetInt("ShowPaymentResult") == 1;
			}
			else
			{
				ShowPaymentResult = false;
				return false;
			}
		}

		set
		{
			PlayerPrefs.SetInt("ShowPaymentResult", (value) ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public string LastReceiptID
	{
		get
		{
			// A missing key returns an empty string without writing it, unlike the flag getters.
			return PlayerPrefs.GetString("LastReceiptID", string.Empty);
		}
		set
		{
			PlayerPrefs.SetString("LastReceiptID", value);
			PlayerPrefs.Save();
		}
	}

	public string LastProductID
	{
		get
		{
			return PlayerPrefs.GetString("LastProductID", string.Empty);
		}
		set
		{
			PlayerPrefs.SetString("LastProductID", value);
			PlayerPrefs.Save();
		}
	}

	public DateTime LastFeedbackTime
	{
		get
		{
			if (PlayerPrefs.HasKey("LastFeedbackTime"))
			{
				// Same lazy parse as the other timestamps, logging the raw stored string on the
				// first read.
				if (_lastFeedbackTime == DateTime.MinValue)
				{
					Debug.Log("LastFeedbackTime = " + PlayerPrefs.GetString("LastFeedbackTime"));
					_lastFeedbackTime = GlobalTimer.UnixTimeStampToDateTime(Double.Parse(PlayerPrefs.GetString("LastFeedbackTime")));
				}
			}
			else
			{
				LastFeedbackTime = GlobalTimer.UnixTimeStampToDateTime(0);
			}
			return _lastFeedbackTime;
		}
		set
		{
			_lastFeedbackTime = value;
			PlayerPrefs.SetString("LastFeedbackTime", GlobalTimer.ConvertToUnixTimestamp(value).ToString());
			PlayerPrefs.Save();
		}
	}
	private DateTime _lastFeedbackTime = DateTime.MinValue;

	public bool GameRated
	{
		get
		{
			if (PlayerPrefs.HasKey("GameRated"))
			{
				return PlayerPrefs.GetInt("GameRated") == 1;
			}
			else
			{
				GameRated = false;
				return false;
			}
		}

		set
		{
			PlayerPrefs.SetInt("GameRated", (value) ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
	
	public DateTime LastDefeatInfoTime
	{
		get
		{
			if (PlayerPrefs.HasKey("LastDefeatInfoTime"))
			{
				if (_lastDefeatInfoTime == DateTime.MinValue)
				{
					// Same lazy parse as the other timestamps, without the log line.
					_lastDefeatInfoTime = GlobalTimer.UnixTimeStampToDateTime(Double.Parse(PlayerPrefs.GetString("LastDefeatInfoTime")));
				}
			}
			else
			{
				LastDefeatInfoTime = GlobalTimer.UnixTimeStampToDateTime(0);
			}
			return _lastDefeatInfoTime;
		}
		set
		{
			_lastDefeatInfoTime = value;
			PlayerPrefs.SetString("LastDefeatInfoTime", GlobalTimer.ConvertToUnixTimestamp(value).ToString());
			PlayerPrefs.Save();
		}
	}
	private DateTime _lastDefeatInfoTime = DateTime.MinValue;

	public bool DefeatInfoCanceled
	{
		get
		{
			if (PlayerPrefs.HasKey("DefeatInfoCanceled"))
			{
				return PlayerPrefs.GetInt("DefeatInfoCanceled") == 1;
			}
			else
			{
				DefeatInfoCanceled = false;
				return false;
			}
		}

		set
		{
			PlayerPrefs.SetInt("DefeatInfoCanceled", (value) ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public void SetQuestPurcaseTime(int questID, double unixtime)
	{
		// The key is the prefix plus the quest id, so quest 7 uses QuestPurchaseTime7; the time is
		// kept as its ToString text.
		PlayerPrefs.SetString("QuestPurchaseTime" + questID, unixtime.ToString());
		PlayerPrefs.Save();
	}

	public double GetQuestPurcaseTime(int questID)
	{
		if (PlayerPrefs.HasKey("QuestPurchaseTime" + questID))
		{
			// Parsed back with double.Parse; a missing key gives 0 and writes nothing.
			double timeStamp = double.Parse(PlayerPrefs.GetString("QuestPurchaseTime" + questID));
			return timeStamp;
		}
		else
		{
			return 0;
		}
	}

	#region DEBUG ONLY!!!!!
	public void Reset()
	{
		PlayerPrefs.DeleteKey("MuteSound");
		PlayerPrefs.DeleteKey("MuteMusic");
		PlayerPrefs.DeleteKey("EnableGPG");
		PlayerPrefs.DeleteKey("Scale");
		PlayerPrefs.DeleteKey("MapPositionX");
		PlayerPrefs.DeleteKey("MapPositionY");
		PlayerPrefs.DeleteKey("MapPositionZ");
		// The loop removes the five per-zone keys for every eWTZones value; QuestPurchaseTime keys
		// are not removed.
		foreach (eWTZones zone in Enum.GetValues(typeof(eWTZones)))
		{
			PlayerPrefs.DeleteKey(zone.ToString());
			PlayerPrefs.DeleteKey(zone.ToString() + "_PositionX");
			PlayerPrefs.DeleteKey(zone.ToString() + "_PositionY");
			PlayerPrefs.DeleteKey(zone.ToString() + "_PositionZ");
			PlayerPrefs.DeleteKey(zone.ToString() + "_Scale");
		}
		PlayerPrefs.DeleteKey("WTLastBuilderTime");
		PlayerPrefs.DeleteKey("WTLastMatchTime");
		PlayerPrefs.DeleteKey("ShowPaymentResult");
		PlayerPrefs.DeleteKey("LastReceiptID");
		PlayerPrefs.DeleteKey("LastProductID");
		PlayerPrefs.DeleteKey("LastFeedbackTime");
		PlayerPrefs.DeleteKey("GameRated");
		PlayerPrefs.DeleteKey("LastDefeatInfoTime");
		PlayerPrefs.DeleteKey("DefeatInfoCanceled");
		// A single Save covers all the deletions above.
		PlayerPrefs.Save();
	}
	#endregion
}
