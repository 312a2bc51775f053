using System;
using System.Collections;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// The tokens of a text between the given delimiter characters, in order; empty tokens
	/// (two delimiters in a row, or one at either end) are skipped.
	/// </summary>
	public class StringTokenizer : IEnumerable
	{
		private string[] m_arrTokens;

		public StringTokenizer(string strText, char[] arrDelimiters)
		{
			m_arrTokens = strText.Split(arrDelimiters, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// The number of tokens.
		/// </summary>
		public int Count
		{
			get { return m_arrTokens.Length; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_arrTokens.GetEnumerator();
		}
	}
}
