using System;
using System.IO;
using UnityEngine;

public class HackDetect
{
	public static void Save(string data, string name)
	{
		// A name with a dot is taken as a file path, so only its parent folder is created; a name
		// without a dot is made a folder first.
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
			Directory.CreateDirectory(name);
		}
		
		// CreateText replaces any existing file with this data plus a line break.
		StreamWriter writer = File.CreateText(name);
		writer.WriteLine(data);
		writer.Close();
    }
}
