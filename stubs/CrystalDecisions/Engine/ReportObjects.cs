// Stand-in for the report engine's collection of objects on a section
// (CrystalDecisions.CrystalReports.Engine.ReportObjects). An object comes into being the first
// time the code names it and keeps the position the code gives it.
using System;
using System.Collections.Generic;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportObjects
	{
		private List<ReportObject> m_Objects = new List<ReportObject>();

		public ReportObject this[string objectName]
		{
			get
			{
				foreach (ReportObject reportObject in m_Objects)
				{
					if (string.Equals(reportObject.Name, objectName, StringComparison.OrdinalIgnoreCase))
					{
						return reportObject;
					}
				}
				ReportObject newObject = new ReportObject(objectName);
				m_Objects.Add(newObject);
				return newObject;
			}
		}
	}
}
