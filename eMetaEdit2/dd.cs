/*
 * Builds a typed DataSet that holds one table named "dd.csv" whose rows come back as _dd_csvRow.
 * NewRowFromBuilder makes every new row that type, and TypedDataTable reports it as the row type
 * and casts to it in its indexer, so rows are read through named properties.
 */
using System;
using System.Data;

namespace eMetaEdit2
{
	/// <summary>
	/// 辞書(dd.csv)の型付きデータセット。MainFormのdataSetがその実体で、MainDocからはf.ddとして読む。
	/// </summary>
	public class dd : DataSet
	{
		/// <summary>
		/// Created with the set and added to Tables in the constructor, so _dd_csv always returns
		/// this one table.
		/// </summary>
		private _dd_csvDataTable _table = new _dd_csvDataTable();

		public dd()
		{
			DataSetName = "dd";
			Tables.Add( _table );
		}

		public _dd_csvDataTable _dd_csv
		{
			get { return _table; }
		}

		/// <summary>
		/// テーブル"dd.csv"。文字列の列は既定値""、BITMAPIDは-1、READONLYは0。
		/// </summary>
		public class _dd_csvDataTable : TypedDataTable<_dd_csvRow>
		{
			public _dd_csvDataTable() : base( "dd.csv" )
			{
				// ID gets no default, so a new row's ID must be set before the ID property is
				// read, because its cast does not accept DBNull.
				Columns.Add( "ID", typeof(int) );
				// Columns are added ID first, then these strings, then BITMAPID and READONLY; this
				// order differs from the property order below.
				foreach( string s in new string[] { "JNAME", "NAME", "JPATH", "PATH", "FIELD6", "FIELD7", "DEFAULTVALUE", "FIELD11", "DESCRIPTION", "TYPENAME", "PATH2" } )
				{
					Columns.Add( s, typeof(string) ).DefaultValue = "";
				}
				Columns.Add( "BITMAPID", typeof(int) ).DefaultValue = -1;
				Columns.Add( "READONLY", typeof(int) ).DefaultValue = 0;
			}
			public _dd_csvRow New_dd_csvRow()
			{
				// The cast holds because NewRowFromBuilder builds every row of this table.
				return (_dd_csvRow)NewRow();
			}
			protected override DataRow NewRowFromBuilder( DataRowBuilder builder )
			{
				return new _dd_csvRow( builder );
			}
		}

		public class _dd_csvRow : DataRow
		{
			internal _dd_csvRow( DataRowBuilder rb ) : base( rb ) {}

			/// <summary>
			/// Each getter casts the stored value and so relies on the column defaults; a value set
			/// to DBNull cannot be read through these properties.
			/// </summary>
			public int ID { get { return (int)this["ID"]; } set { this["ID"] = value; } }
			public string JNAME { get { return (string)this["JNAME"]; } set { this["JNAME"] = value; } }
			public string NAME { get { return (string)this["NAME"]; } set { this["NAME"] = value; } }
			public string JPATH { get { return (string)this["JPATH"]; } set { this["JPATH"] = value; } }
			public string PATH { get { return (string)this["PATH"]; } set { this["PATH"] = value; } }
			public string FIELD6 { get { return (string)this["FIELD6"]; } set { this["FIELD6"] = value; } }
			public string FIELD7 { get { return (string)this["FIELD7"]; } set { this["FIELD7"] = value; } }
			public string DEFAULTVALUE { get { return (string)this["DEFAULTVALUE"]; } set { this["DEFAULTVALUE"] = value; } }
			public string FIELD11 { get { return (string)this["FIELD11"]; } set { this["FIELD11"] = value; } }
			public string DESCRIPTION { get { return (string)this["DESCRIPTION"]; } set { this["DESCRIPTION"] = value; } }
			public int BITMAPID { get { return (int)this["BITMAPID"]; } set { this["BITMAPID"] = value; } }
			public int READONLY { get { return (int)this["READONLY"]; } set { this["READONLY"] = value; } }
			public string TYPENAME { get { return (string)this["TYPENAME"]; } set { this["TYPENAME"] = value; } }
			public string PATH2 { get { return (string)this["PATH2"]; } set { this["PATH2"] = value; } }
		}
	}

	/// <summary>
	/// 型付きデータセットのテーブルの共通部分。行の型を返すので、Selectの結果は行の型の配列になる。
	/// </summary>
	public abstract class TypedDataTable<TRow> : DataTable where TRow : DataRow
	{
		protected TypedDataTable( string sName ) : base( sName ) {}

		public TRow this[ int index ]
		{
			// The index follows Rows, and the cast holds for rows that this table built.
			get { return (TRow)Rows[ index ]; }
		}
		protected override Type GetRowType()
		{
			return typeof(TRow);
		}
	}
}
