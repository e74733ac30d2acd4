/*
 * Records which XML element the user has visited so they can go back, and supplies an encoding
 * setting whose grid editor is a fixed dropdown. MoveHistory pushes the current tree element onto
 * a stack through MoveHistoryObject. DoBack pops back to the nearest earlier element that the tree
 * still knows. Option starts with the document's encoding, and EncodingConverter limits the
 * choices to its own list.
 */
using System;
using System.Collections;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BZ;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.ComponentModel;
namespace eMetaEdit2 {
	/// <summary>
	/// 画面移動の履歴。±（プラスマイナス）の移動や関係タグでの移動を記録します。戻るボタン押下時の処理もここです。
	/// </summary>
	public class MoveHistory {
		MainDoc _doc = null;
		System.Collections.Stack _stk = new System.Collections.Stack(100);
		/// <summary>
		/// Set only while DoBack runs, so any Add call made during that navigation records nothing
		/// and the entry just popped is not pushed again.
		/// </summary>
		bool _bDoBack = false;
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="doc"></param>
		public MoveHistory(MainDoc doc) {
			_doc = doc;
		}
		/// <summary>
		/// 要素を追加します。
		/// 履歴から自動で処理を追加したい場合に使用しないでください。
		/// 
		/// 直前にデータが有り、それが同じ要素の場合は失敗します。
		/// </summary>
		public void Add() {
			if (_bDoBack) {
				return;
			}
			if (_stk.Count > 0) {
				MoveHistoryObject mvOld = (MoveHistoryObject)_stk.Peek();
				// Elements are compared by reference, so a repeat visit is not stored twice in a
				// row: visiting A, A, B leaves the stack as [A, B].
				if (mvOld.Element != _doc.f.TreeXml.CurInfo.Element) {
					MoveHistoryObject mv = new MoveHistoryObject(_doc.f.TreeXml.CurInfo.Element);
					_stk.Push(mv);
				}
			}
			else {
				MoveHistoryObject mv = new MoveHistoryObject(_doc.f.TreeXml.CurInfo.Element);
				_stk.Push(mv);
			}
		}
		/// <summary>
		/// 操作を、履歴をひとつ遡って行います。
		/// </summary>
		public void DoBack() {
			// The top entry is the current place, so going back needs at least one earlier entry
			// under it.
			if (_stk.Count < 2) {
				return;
			}
			try {
				_bDoBack = true;
				// 戻れないノードが出てしまったら、履歴で削除してためす。
				MoveHistoryObject mv;
				XmlElement el;
				TreeXmlNodeInfo info;
				do {
					if (_stk.Count < 2) {
						return;
					}
					// Each pass pops the current entry and peeks the one below. If GetInfo returns
					// null for it, the next pass pops it as well. With [A, X, B] where X has no
					// info, B and then X are popped and A is shown, leaving [A].
					_stk.Pop();	// 現在の場所をとりのぞく
					mv = (MoveHistoryObject)_stk.Peek();
					el = mv.Element;
					info = _doc.f.TreeXml.GetInfo(el);
				} while (info == null);
				_doc.f.ChangeNodeFromOther(info.Node);
			}
			finally {
				// Runs on both the early return inside the loop and on exceptions, so the flag
				// never stays set.
				_bDoBack = false;
			}
		}
	}
	/// <summary>
	///移動履歴のオブジェクトです。
	/// 将来拡張したくなった時の為に、XmlElementをラップしています。
	/// </summary>
	public class MoveHistoryObject {
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="el"></param>
		public MoveHistoryObject(XmlElement el) {
			_el = el;
		}
		XmlElement _el = null;
		/// <summary>
		/// エレメントを返却します。
		/// </summary>
		public XmlElement Element {
			get {
				return _el;
			}
		}
	}
	/// <summary>
	/// Optionのエレメントアイテムを表現します。
	/// </summary>
	public class Option {
		MainDoc _doc = null;
		string _Encoding = "UTF-8";
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="doc"></param>
		public Option(MainDoc doc) {
			_doc = doc;
			// Replaces the "UTF-8" default with the document's own encoding.
			_Encoding= doc.XmlEncoding;
		}
		/// <summary>
		/// データの情報を更新します。
		/// </summary>
		public void UpdateData() {
		}
		/// <summary>
		/// エンコーディングを指定（取得）します。
		/// </summary>
		[CategoryAttribute("Declaration"),
		DescriptionAttribute("エンコーディングを指定します。"),
		TypeConverter(typeof(EncodingConverter))]
		public string Encoding {
			get {
				return _Encoding;
			}
			set {
				_Encoding = value;
			}
		}
	}
	/// <summary>
	/// プロパティグリッドでエンコーディングを列挙型として扱うためのコンバータです。
	/// </summary>
	public class EncodingConverter : StringConverter  {
		/// <summary>
		/// ドロップダウンのリストから選択する形式にします。
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesSupported( ITypeDescriptorContext context ) 
		{ 
			return true; 
		} 
		/// <summary>
		/// ドロップダウンのリスト以外の文字列が入力できないようにします。
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesExclusive( ITypeDescriptorContext context ) 
		{ 
			// Together with GetStandardValuesSupported, this makes the grid accept only names from
			// GetStandardValues, not free text.
			return true; 
		} 
		/// <summary>
		/// 取り得る値を設定します。
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context ) 
		{ 
			string[] values = new string[] { 
											   "UTF-8",
											   "shift_jis",
											   "x-euc-jp",
											   "UTF-7",
											   "iso-2022-jp",
											   "big5",
											   "dos-720",
											   "dos-862",
											   "gb2312",
											   "Hebrew",
											   "HZ-GB-2312",
											   "ISO-2022-KR",
											   "iso-8859-1",
											   "iso-8859-2",
											   "iso-8859-7",
											   "iso-8859-9",
											   "iso-8859-4",
											   "iso_8859-5",
											   "koi8-r",
											   "ks_c_5601",
											   "us-ascii",
											   "Windows-1250",
											   "Windows-1251",
											   "Windows-1253",
											   "Windows-1254",
											   "Windows-1256",
											   "Windows-1257",
											   "Windows-1258",
											   "Windows-874"
										   };    
			return new TypeConverter.StandardValuesCollection( values );
		}
	}
}
