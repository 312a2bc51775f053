// Stand-in for the report engine's section collection (CrystalDecisions.CrystalReports.Engine.Sections).
// Without a report layout the collection grows to the position the code asks for, so each
// position keeps one section and the objects set on it.
using System.Collections.Generic;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class Sections
	{
		private List<Section> m_Sections = new List<Section>();

		public Section this[int index]
		{
			get
			{
				if (index < 0)
				{
					throw new System.ArgumentOutOfRangeException("index");
				}
				while (m_Sections.Count <= index)
				{
					m_Sections.Add(new Section("Section" + (m_Sections.Count + 1)));
				}
				return m_Sections[index];
			}
		}
	}
}
