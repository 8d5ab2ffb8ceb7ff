using System;
using System.IO;
using UnityEngine;

public class HackDetect
{
	public static void Save(string data, string name)
	{
		// A name is taken as a file path, so only its parent folder is created, whether or not
		// the name has a dot.
		if (name.IndexOf('.') != -1)
		{
			if (name.LastIndexOf('/') > 0)
			{
				string directory = name.Substring(0, name.LastIndexOf('/'));
				Directory.CreateDirectory(directory);
			}
		}
		else
		{
			if (name.LastIndexOf('/') > 0)
			{
				Directory.CreateDirectory(name.Substring(0, name.LastIndexOf('/')));
			}
		}
		
		// CreateText replaces any existing file with this data plus a line break.
		StreamWriter writer = File.CreateText(name);
		writer.WriteLine(data);
		writer.Close();
    }
}
