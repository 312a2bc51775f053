/*
 * Reads and writes single entries of an INI file by scanning it line by line on every call, with
 * no cache, and rewriting the whole file after each change. Section and entry names match
 * case-insensitively after trimming.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Profile kept in an INI file: "[Section]" lines followed by "Entry=Value" lines.
	/// </summary>
	public class Ini : Profile
	{
		public Ini(string p_strFileName) : base(p_strFileName)
		{
		}

		public override object GetValue(string p_strSection, string p_strEntry)
		{
			// A missing file reads as empty, so GetValue returns null.
			string[] lines = File.Exists(m_strName) ? File.ReadAllLines(m_strName, Encoding.Default) : new string[0];
			bool inSection = false;
			foreach (string line in lines)
			{
				string t = line.Trim();
				if (t.StartsWith("[") && t.EndsWith("]"))
				{
					inSection = String.Compare(t.Substring(1, t.Length - 2).Trim(), p_strSection, true) == 0;
				}
				else if (inSection && t.IndexOf('=') > 0 && String.Compare(t.Substring(0, t.IndexOf('=')).Trim(), p_strEntry, true) == 0)
				{
					// The first matching entry in a matching section wins; the value is everything
					// after the first '=', trimmed, so "Port = a=b" gives "a=b".
					return t.Substring(t.IndexOf('=') + 1).Trim();
				}
			}
			return null;
		}

		public override void SetValue(string p_strSection, string p_strEntry, object p_objValue)
		{
			List<string> lines = new List<string>(File.Exists(m_strName) ? File.ReadAllLines(m_strName, Encoding.Default) : new string[0]);
			string entry = p_strEntry + "=" + Convert.ToString(p_objValue);
			int sectionAt = -1;
			for (int i = 0; i < lines.Count; i++)
			{
				string t = lines[i].Trim();
				if (t.StartsWith("[") && t.EndsWith("]"))
				{
					// The entry goes at the end of its section when the section has no such entry.
					if (sectionAt >= 0)
					{
						// Reached at the next header after the wanted section, so the new entry is
						// placed just before that header.
						lines.Insert(i, entry);
						File.WriteAllLines(m_strName, lines.ToArray(), Encoding.Default);
						return;
					}
					if (String.Compare(t.Substring(1, t.Length - 2).Trim(), p_strSection, true) == 0)
						sectionAt = i;
				}
				else if (sectionAt >= 0 && t.IndexOf('=') > 0 && String.Compare(t.Substring(0, t.IndexOf('=')).Trim(), p_strEntry, true) == 0)
				{
					lines[i] = entry;
					File.WriteAllLines(m_strName, lines.ToArray(), Encoding.Default);
					return;
				}
			}
			// If the section was not found, it is appended with the entry at the file's end; if it
			// was the last section, only the entry is appended.
			if (sectionAt < 0)
				lines.Add("[" + p_strSection + "]");
			lines.Add(entry);
			File.WriteAllLines(m_strName, lines.ToArray(), Encoding.Default);
		}
	}
}
