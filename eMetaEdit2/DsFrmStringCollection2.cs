/*
 * A typed data set with one table, 文字列入力, whose rows pair an int 順番号 with a string 値. Rows come
 * from the table and are read through 文字列入力Row.
 */
using System;
using System.Data;

namespace eMetaEdit2
{
	/// <summary>
	/// FrmStringCollection2の入力グリッドの型付きデータセット。
	/// </summary>
	public class DsFrmStringCollection2 : DataSet
	{
		private 文字列入力DataTable _table = new 文字列入力DataTable();

		public DsFrmStringCollection2()
		{
			DataSetName = "DsFrmStringCollection2";
			Tables.Add( _table );
		}

		public 文字列入力DataTable 文字列入力
		{
			get { return _table; }
		}

		public class 文字列入力DataTable : TypedDataTable<文字列入力Row>
		{
			public 文字列入力DataTable() : base( "文字列入力" )
			{
				Columns.Add( "順番号", typeof(int) );
				Columns.Add( "値", typeof(string) );
			}
			public 文字列入力Row New文字列入力Row()
			{
				return (文字列入力Row)NewRow();
			}
			public void Add文字列入力Row( 文字列入力Row row )
			{
				Rows.Add( row );
			}
			/// <summary>
			/// NewRow goes through this override, so New文字列入力Row can cast its result to 文字列入力Row.
			/// </summary>
			protected override DataRow NewRowFromBuilder( DataRowBuilder builder )
			{
				return new 文字列入力Row( builder );
			}
		}

		public class 文字列入力Row : DataRow
		{
			internal 文字列入力Row( DataRowBuilder rb ) : base( rb ) {}

			public int 順番号 { get { return (int)this["順番号"]; } set { this["順番号"] = value; } }
			/// <summary>
			/// A DBNull 値 makes this cast throw, so check Is値Null first.
			/// </summary>
			public string 値 { get { return (string)this["値"]; } set { this["値"] = value; } }
			public bool Is値Null() { return IsNull( "値" ); }
		}
	}
}
