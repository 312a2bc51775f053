// Stand-in for one formula field of a report (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition).
// Text is the formula as the code sets it; the value shown is the formula worked out when it is
// string literals ('..' or "..") joined by +, which is the form the program's formulas take, and
// the formula text itself otherwise.
using System.Text;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class FormulaFieldDefinition
	{
		private string m_strName;
		private string m_strText = "";

		internal FormulaFieldDefinition(string name)
		{
			m_strName = name;
		}

		public string Name
		{
			get { return m_strName; }
		}

		public string Text
		{
			get { return m_strText; }
			set { m_strText = value == null ? "" : value; }
		}

		internal string Value
		{
			get
			{
				StringBuilder result = new StringBuilder();
				string text = m_strText;
				int i = 0;
				bool bExpectLiteral = true;
				while (i < text.Length)
				{
					char c = text[i];
					if (char.IsWhiteSpace(c))
					{
						i++;
					}
					else if (bExpectLiteral && (c == '\'' || c == '"'))
					{
						// A quote inside a literal is written twice.
						i++;
						while (true)
						{
							if (i >= text.Length)
							{
								return m_strText;
							}
							if (text[i] == c)
							{
								if (i + 1 < text.Length && text[i + 1] == c)
								{
									result.Append(c);
									i += 2;
									continue;
								}
								i++;
								break;
							}
							result.Append(text[i]);
							i++;
						}
						bExpectLiteral = false;
					}
					else if (!bExpectLiteral && c == '+')
					{
						bExpectLiteral = true;
						i++;
					}
					else
					{
						return m_strText;
					}
				}
				return bExpectLiteral && text.Trim().Length > 0 ? m_strText : result.ToString();
			}
		}
	}
}
