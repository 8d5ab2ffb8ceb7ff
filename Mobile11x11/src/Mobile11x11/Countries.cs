/*
 * Loads the country list from YAML text and answers lookups by id, by name or at random. Init
 * reads the Countries sequence of the document's first root and requires id, name, alias and
 * UserCanSelect on each entry. It replaces any earlier list, and it must run before any lookup.
 */
using System;
using System.Collections.Generic;
using Selravex.Yaml;
using UnityEngine;

namespace Mobile11x11
{
	public class Country
	{
	    private int _id;
		private string _name;
		private string _alias;
	    private bool _userCanSelect;

		public Country(int id, string name, string alias, bool canSelect)
		{
			_id = id;
			_name = name;
			_alias = alias;
		    _userCanSelect = canSelect;
		}

		public int Id
		{
			get { return _id; }
		}
		
	    public string Name
		{
			get { return _name; }
		}

		public string Alias
		{
			get { return _alias; }
		}

		public bool UserCanSelect
		{
			get { return _userCanSelect; }
		}

		/// <summary>
		/// Uses the alias, not Name, as the localization key.
		/// </summary>
		public string GetLocalizedName()
		{
			return (string)Localization.Get(_alias);
		}
	}

	public class Countries
	{
		private List<Country> _countries;

	    public List<Country> CountriesList
		{
			get { return _countries; }
		}

		public void Init(String data)
		{
			_countries = new List<Country>();
			YamlDocumentSelravex doc = YamlDocumentSelravex.FromYamlContent(data);
            Mapping root = doc.GetRoot(0);
			Sequence countries = root.GetSequence("Countries");

		    foreach (Mapping country in countries)
		    {
		        int id = int.Parse(country.GetText("id").text);
		        string name = country.GetText("name").text;
                string alias = country.GetText("alias").text;
                // bool.Parse accepts only true or false text, ignoring case, and throws otherwise.
                bool canSelect = bool.Parse(country.GetText("UserCanSelect").text);
		        _countries.Add(new Country(id, name, alias, canSelect));
		    }
		}

		/// <summary>
		/// Both lookups return the first match or null.
		/// </summary>
		public Country GetCountryById(int id)
		{
			return _countries.Find(c => c.Id == id);
		}

		public Country GetCountryByName(string name)
		{
			return _countries.Find(c => c.Name == name);
		}

		public Country GetRandomCountry()
		{
			// Unity's integer Random.Range excludes the upper bound, so the result is any index
			// from 0 to Count-1; an empty list throws.
			return _countries[UnityEngine.Random.Range(0, _countries.Count)];
		}
	}
}
