/*
 * Collects messages tagged as error or warning, in the order they are added. It exposes them
 * through ICollection by delegating to an ArrayList, formats them as prefixed strings, and can
 * show itself in a modal frmLogView dialog.
 */
using System;

namespace eMetaEdit
{
	/// <summary>
	/// XMLのログ
	/// </summary>
	public class EmeXmlLog : System.Collections.ICollection
	{
		/// <summary>
		/// Holds boxed Log structs in the order AddLog was called.
		/// </summary>
		private System.Collections.ArrayList _arr = new System.Collections.ArrayList();

		public enum Level
		{
			Error,
			Warning,
		}
		/// <summary>
		/// Private, so the items returned by the enumerator or by CopyTo are of a type that outside
		/// code cannot name.
		/// </summary>
		private struct Log
		{
			public string _sMsg;
			public Level _level;
			public Log( string s, Level eLevel )
			{
				_sMsg = s;
				_level = eLevel;
			}
		}

		public EmeXmlLog()
		{
		}

		public void Clear()
		{
			_arr.Clear();
		}

		public bool IsLog()
		{
			// Becomes true with the first AddLog and stays so until Clear.
			if( _arr.Count <= 0 )
				return false;
			return true;
		}

		/// <summary>
		/// ログ追加
		/// </summary>
		/// <param name="s">ログ文字列</param>
		public void AddLog( string s, Level eLevel )
		{
			_arr.Add( new Log( s, eLevel ) );
		}

		/// <summary>
		/// ログ文字列配列を得る
		/// </summary>
		/// <returns></returns>
		public string[] GetLogStrings()
		{
			System.Collections.Specialized.StringCollection sList = new System.Collections.Specialized.StringCollection();
			foreach( Log l in _arr )
			{
				string sAdd = "";
				// ログ
				Level eLevel = l._level;
				// Only Warning gets its own prefix, and every other level reads as an error; e.g.
				// AddLog("x", Level.Warning) gives "Warning: x".
				switch( eLevel )
				{
					case Level.Warning:
						sAdd = "Warning: ";
						break;
					default:
						sAdd = "Error: ";
						break;
				}
				sAdd += l._sMsg;
				sList.Add(sAdd);
			}
			
			// コレクションを配列に
			string[] sRet = new String[sList.Count];
			sList.CopyTo(sRet, 0);

			return sRet;
		}

		#region ICollection メンバ

		public int Count
		{
			get
			{
				return _arr.Count;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return _arr.IsSynchronized;
			}
		}

		public object SyncRoot
		{
			get
			{
				return _arr.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable メンバ

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arr.GetEnumerator();
		}

		#endregion

		#region ICollection メンバ

		public void CopyTo(Array array, int index)
		{
			_arr.CopyTo( array, index );
		}

		#endregion

		/// <summary>
		/// ログ表示ダイアログ
		/// </summary>
		public System.Windows.Forms.DialogResult ShowDialog( System.Windows.Forms.IWin32Window owner, string sTitle )
		{
			// The dialog receives this log, is disposed once its modal run ends, and the result of
			// ShowDialog is passed back to the caller.
			frmLogView frm = new frmLogView( this );
			frm.Text = sTitle;
			System.Windows.Forms.DialogResult ret = frm.ShowDialog( owner );
			frm.Dispose();

			return ret;
		}
	}
}
