/*
 * A typed data set with one table, 日付入力, whose rows carry an int 順番号, a DateTime 日付 and a string
 * 日付タイプ. Rows are created by the table and read through the typed properties of 日付入力Row.
 */
using System;
using System.Data;

namespace eMetaEdit2
{
	/// <summary>
	/// FrmDateCollectionの入力グリッドの型付きデータセット。日付タイプは"001"～"003"のコード。
	/// </summary>
	public class DsFrmDateCollection : DataSet
	{
		private 日付入力DataTable _table = new 日付入力DataTable();

		public DsFrmDateCollection()
		{
			DataSetName = "DsFrmDateCollection";
			// The single table instance is registered here, so the data set and the 日付入力 property
			// share the same table.
			Tables.Add( _table );
		}

		public 日付入力DataTable 日付入力
		{
			get { return _table; }
		}

		public class 日付入力DataTable : TypedDataTable<日付入力Row>
		{
			public 日付入力DataTable() : base( "日付入力" )
			{
				Columns.Add( "順番号", typeof(int) );
				Columns.Add( "日付", typeof(DateTime) );
				Columns.Add( "日付タイプ", typeof(string) );
			}
			public 日付入力Row New日付入力Row()
			{
				return (日付入力Row)NewRow();
			}
			public void Add日付入力Row( 日付入力Row row )
			{
				Rows.Add( row );
			}
			/// <summary>
			/// NewRow calls this override, so every row the table makes is a 日付入力Row and the cast
			/// in New日付入力Row holds.
			/// </summary>
			protected override DataRow NewRowFromBuilder( DataRowBuilder builder )
			{
				return new 日付入力Row( builder );
			}
		}

		public class 日付入力Row : DataRow
		{
			internal 日付入力Row( DataRowBuilder rb ) : base( rb ) {}

			public int 順番号 { get { return (int)this["順番号"]; } set { this["順番号"] = value; } }
			/// <summary>
			/// Reading a DBNull cell through these casts throws InvalidCastException, so test with
			/// Is日付Null or Is日付タイプNull first.
			/// </summary>
			public DateTime 日付 { get { return (DateTime)this["日付"]; } set { this["日付"] = value; } }
			public string 日付タイプ { get { return (string)this["日付タイプ"]; } set { this["日付タイプ"] = value; } }
			public bool Is日付Null() { return IsNull( "日付" ); }
			public void Set日付Null() { this["日付"] = DBNull.Value; }
			public bool Is日付タイプNull() { return IsNull( "日付タイプ" ); }
		}
	}
}
