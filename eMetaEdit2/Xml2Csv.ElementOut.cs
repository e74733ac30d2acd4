/*
 * Peeks without popping, so the element stays current; a name missing from the dictionary becomes
 * "" in the record.
 */
using System;

namespace eMetaEdit2
{
	public partial class Xml2Csv
	{
		/// <summary>
		/// 現在の要素(スタックの先頭)を、パス・辞書の日本語名・値の1レコードとして出力リストに加える。
		/// </summary>
		private void ElementOut( string sValue )
		{
			ElementInfo top = (ElementInfo)_stkElement.Peek();
			string sJ = _doc.GetJNameFromPath( top._sXsdPath );
			_alCsv.Add( new OutputDataRecord( top._sPath, sJ == null ? "" : sJ, sValue ) );
		}
	}
}
