/*
 * A typed data set with one table, Decimals, whose rows pair an int 順番号 with a decimal 値. Rows are
 * made by the table and read through DecimalsRow properties.
 */
using System;
using System.Data;

namespace eMetaEdit2
{
	/// <summary>
	/// FrmDecimalCollectionの入力グリッドの型付きデータセット。
	/// </summary>
	public class DsFrmDecimalCollection : DataSet
	{
		private DecimalsDataTable _table = new DecimalsDataTable();

		public DsFrmDecimalCollection()
		{
			DataSetName = "DsFrmDecimalCollection";
			Tables.Add( _table );
		}

		public DecimalsDataTable Decimals
		{
			get { return _table; }
		}

		public class DecimalsDataTable : TypedDataTable<DecimalsRow>
		{
			public DecimalsDataTable() : base( "Decimals" )
			{
				Columns.Add( "順番号", typeof(int) );
				Columns.Add( "値", typeof(decimal) );
			}
			public DecimalsRow NewDecimalsRow()
			{
				return (DecimalsRow)NewRow();
			}
			public void AddDecimalsRow( DecimalsRow row )
			{
				Rows.Add( row );
			}
			/// <summary>
			/// Overriding the row factory makes NewRow return a DecimalsRow, which is the type
			/// NewDecimalsRow casts to.
			/// </summary>
			protected override DataRow NewRowFromBuilder( DataRowBuilder builder )
			{
				return new DecimalsRow( builder );
			}
		}

		public class DecimalsRow : DataRow
		{
			internal DecimalsRow( DataRowBuilder rb ) : base( rb ) {}

			public int 順番号 { get { return (int)this["順番号"]; } set { this["順番号"] = value; } }
			/// <summary>
			/// The cast throws InvalidCastException on a DBNull cell, so call Is値Null before
			/// reading 値.
			/// </summary>
			public decimal 値 { get { return (decimal)this["値"]; } set { this["値"] = value; } }
			public bool Is値Null() { return IsNull( "値" ); }
		}
	}
}
