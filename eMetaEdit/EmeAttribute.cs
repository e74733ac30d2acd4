/*
 * Holds an element's attributes as name/value pairs that cannot change after construction, in a
 * list-backed collection. The collection keeps insertion order and can copy its pairs into a
 * DataTable for display in a grid.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Data;
using System.Collections;

namespace eMetaEdit
{
	public class EmeAttribute	: ICloneable
	{
		private string _sName="";
		private string _sValue="";


		public string Name{get{return _sName;}}
		public string Value{get{return _sValue;}}

		public EmeAttribute(string sName
			, string sValue)
		{
			_sName = sName;
			_sValue = sValue;
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Both fields are strings with no setters, so the copy and the source can never affect
		/// each other.
		/// </summary>
		public EmeAttribute Clone()
		{
			return new EmeAttribute(_sName, _sValue);
		}
	}

	public class EmeAttributeCollection : System.Collections.ICollection
	{
		/// <summary>
		/// Items keep insertion order, and duplicates of a name are allowed.
		/// </summary>
		private ArrayList _items = new ArrayList();

		public EmeAttributeCollection()
		{
		}

		public void Add(EmeAttribute atr)
		{
			_items.Add(atr);
		}

		public void Add(string sName, string sValue)
		{
			_items.Add(new EmeAttribute(sName, sValue));
		}

		/// <summary>
		/// Gives null if the item is not an EmeAttribute; an index outside 0..Count-1 makes
		/// ArrayList throw.
		/// </summary>
		public EmeAttribute this[int index]
			{get{return _items[index] as EmeAttribute;}}

		/// <summary>
		/// The table must already have the columns 属性名 and 属性値. Its rows are cleared first and then
		/// filled with one row per item, in list order, so an empty collection leaves an empty
		/// table.
		/// </summary>
		public void CreateDataTable(DataTable tbl)
		{
			tbl.Rows.Clear();

			foreach(object o in _items){
				EmeAttribute atr = o as EmeAttribute;
				if(o != null){
					DataRow row = tbl.NewRow();
					row["属性名"]	= atr.Name;
					row["属性値"]	= atr.Value;
					tbl.Rows.Add(row);
				}
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			_items.CopyTo(array, index);
		}

		public int Count{get{return _items.Count;}}
		public bool IsSynchronized{get{return _items.IsSynchronized;}}
		public object SyncRoot{get{return _items.SyncRoot;}}
	}
}
