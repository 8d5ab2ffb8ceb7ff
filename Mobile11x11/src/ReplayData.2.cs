/*
 * Describes one saved replay as listed in data.xml; ReplayController fills it with the local team
 * in the Home fields. ToXml and the XmlElement constructor form a round trip. Scalar fields become
 * attributes, and the two teams become Team child elements flagged Home True or False.
 */
using System;
using System.Xml;
using Mobile11x11;
using Library11x11;
using UnityEngine;

public class ReplayData
{
	public int Id { get; set; }
	public string Date { get; set; }
	public string HomeKit { get; set; }
	public string HomeTeamName { get; set; }
	public int HomeCountryID { get; set; }
	public string GuestKit { get; set; }
	public string GuestTeamName { get; set; }
	public int GuestCountryID { get; set; }
	public eMatchType MatchType { get; set; }
	public Scores Score { get; set; }
	public Scores PenaltyScore { get; set; }

	public ReplayData(int _id)
	{
		Id = _id;
	}

	/// <summary>
	/// Throws when ID or matchType is missing or not a number; InitFromFile catches that and drops
	/// the entry.
	/// </summary>
	public ReplayData(XmlElement xmlElement)
	{
		Id = int.Parse(xmlElement.GetAttribute("ID"));
		MatchType = (eMatchType) int.Parse(xmlElement.GetAttribute("matchType"));
		Score = Scores.FromStrValue (xmlElement.GetAttribute ("score"));
		PenaltyScore = Scores.FromStrValue (xmlElement.GetAttribute ("penaltyScore"));

		// The date is stored under the attribute name Data, matching ToXml.
		Date = xmlElement.GetAttribute ("Data");
		// Kits are set only when the attribute exists, so a missing kit stays null rather than
		// becoming an empty string.
		foreach (XmlAttribute c in xmlElement.Attributes)
		{
			if(c.Name == "homeKit")
				HomeKit = c.Value;
			if(c.Name == "guestKit")
				GuestKit =  c.Value;
		}
		// Team elements with Home neither True nor False are skipped; a Team lacking Home, Name or
		// CountryID throws.
		foreach (XmlNode c in xmlElement.GetElementsByTagName("Team")) {
			if (c.Attributes.GetNamedItem ("Home").Value == "True") {
				HomeTeamName = c.Attributes.GetNamedItem ("Name").Value;
				HomeCountryID = System.Convert.ToInt32 ( c.Attributes.GetNamedItem ("CountryID").Value );
			}
			if (c.Attributes.GetNamedItem ("Home").Value == "False") {
				GuestTeamName = c.Attributes.GetNamedItem ("Name").Value;
				GuestCountryID = System.Convert.ToInt32 ( c.Attributes.GetNamedItem ("CountryID").Value );
			}
		}
	}

	/// <summary>
	/// Fills the given element, which must belong to a document because the Team children come from
	/// its OwnerDocument, and returns it for AppendChild.
	/// </summary>
	public XmlElement ToXml(XmlElement xmlElement)
	{
		xmlElement.SetAttribute("ID", Id.ToString());
		xmlElement.SetAttribute("matchType", ((int)MatchType).ToString());
		xmlElement.SetAttribute ("score", Score.ToStrValue ());
		xmlElement.SetAttribute ("penaltyScore", PenaltyScore.ToStrValue ());

		xmlElement.SetAttribute("Data", Date);
		xmlElement.SetAttribute ("homeKit", HomeKit);
		xmlElement.SetAttribute ("guestKit", GuestKit);

		XmlElement _homeTeamElement = xmlElement.OwnerDocument.CreateElement ("Team");
		_homeTeamElement.SetAttribute ("Home", "True");
		_homeTeamElement.SetAttribute ("Name", HomeTeamName);
		_homeTeamElement.SetAttribute ("CountryID", "" + HomeCountryID);
		xmlElement.AppendChild (_homeTeamElement);

		XmlElement _guestTeamElement = xmlElement.OwnerDocument.CreateElement ("Team");
		_guestTeamElement.SetAttribute ("Home", "False");
		_guestTeamElement.SetAttribute ("Name", GuestTeamName);
		_guestTeamElement.SetAttribute ("CountryID", "" + GuestCountryID);
		xmlElement.AppendChild (_guestTeamElement);

		return xmlElement;
	}
}
