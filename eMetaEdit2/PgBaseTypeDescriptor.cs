using System;
using System.Collections;
using System.ComponentModel;



namespace eMetaEdit2
{
	/// <summary>
	/// 必要なテキストを持つための属性。
	/// ※ <b>将来拡張したくなった時の為に、この属性で置き換えています。</b>
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class MyElementNameAttribute : Attribute {
		string _sElementPath;
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="sElementPath">この要素のパスを渡します</param>
		public MyElementNameAttribute(string sElementPath) {
			_sElementPath = sElementPath;
		}
		/// <summary>
		/// Pathを返却します。
		/// </summary>
		public string ElementPath {
			get {
				return _sElementPath;
			}
		}
	}

	/// <summary>
	/// エレメントのプロパティページの基本クラス。
	/// 足りない機能は拡張してください。
	/// </summary>
	public class PgBaseTypeDescriptor : ICustomTypeDescriptor {
		/// <summary>
		/// 所属するドキュメント。
		/// </summary>
		protected MainDoc _doc = null;
		/// <summary>
		/// 所属する要素の情報。
		/// </summary>
		protected TreeXmlNodeInfo _info = null;
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="doc">ドキュメント。</param>
		/// <param name="info">要素の情報。</param>
		public PgBaseTypeDescriptor(MainDoc doc, TreeXmlNodeInfo info) {
			_doc = doc;
			_info = info;
		}
		/// <summary>
		/// クラス名称を返却します。
		/// </summary>
		/// <returns>クラス名称</returns>
		public String GetClassName() {
			return TypeDescriptor.GetClassName( this, true );
		}
		/// <summary>
		/// 属性を返却します。
		/// </summary>
		/// <returns>属性</returns>
		public AttributeCollection GetAttributes() {
			return TypeDescriptor.GetAttributes( this, true );
		}
		/// <summary>
		/// コンポーネント名を返却します。
		/// </summary>
		/// <returns>コンポーネント名</returns>
		public String GetComponentName() {
			return TypeDescriptor.GetComponentName( this, true );
		}
		/// <summary>
		/// コンバーターを返却します。
		/// </summary>
		/// <returns>コンバーター</returns>
		public TypeConverter GetConverter() {
			// A new converter is returned on every call rather than the one TypeDescriptor would
			// find for this type.
			return new PgBaseTypeConverter();
		}
		/// <summary>
		/// 既定のイベントを返却します。
		/// </summary>
		/// <returns>イベント</returns>
		public EventDescriptor GetDefaultEvent() {
			return TypeDescriptor.GetDefaultEvent( this, true );
		}
		/// <summary>
		/// 既定のプロパティを返却します。
		/// </summary>
		/// <returns>プロパティ</returns>
		public PropertyDescriptor GetDefaultProperty() {
			return TypeDescriptor.GetDefaultProperty( this, true );
		}
		/// <summary>
		/// 設定用のEditor情報を返却します。
		/// </summary>
		/// <param name="editorBaseType"></param>
		/// <returns>設定</returns>
		public Object GetEditor( Type editorBaseType ) {
			return TypeDescriptor.GetEditor( this, editorBaseType, true );
		}
		/// <summary>
		/// イベントの情報を返却します。
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns>イベント</returns>
		public EventDescriptorCollection GetEvents( Attribute[] attributes ) {
			return TypeDescriptor.GetEvents( this, attributes, true );
		}
		/// <summary>
		/// イベントの情報を返却します。
		/// </summary>
		/// <returns>イベント</returns>
		public EventDescriptorCollection GetEvents() {
			return TypeDescriptor.GetEvents( this, true );
		}
		/// <summary>
		/// プロパティの情報を返却します。
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns>プロパティ</returns>
		public PropertyDescriptorCollection GetProperties( Attribute[] attributes ) {
			// 基本
			PropertyDescriptorCollection pbase = TypeDescriptor.GetProperties( this, attributes, true );
			// 追加
			PropertyDescriptorCollection p = new PropertyDescriptorCollection( null );
			// Only properties are counted; plain fields are not reported by TypeDescriptor and
			// never reach the grid.
			int count = pbase.Count;	// フィールドのみなら、この数には含まれない。
			// ソート順番を作成
			ArrayList preSort = new ArrayList( count );
			string[] sFields = new string[count];
			for( int i = 0 ; i < count ; i++ ) {
				// Every property is wrapped so the grid reads and writes through the document and
				// element info instead of directly.
				PgBasePropertyDescripter b = new PgBasePropertyDescripter( _doc, _info, pbase[i] );
				p.Add( b );
				// 並び順とフィールド順を作る
				sFields[i] = b.GetPath();
				// _　のついているものは一番に表示
				if( pbase[i].Name.Length > 1 && pbase[i].Name[0] == '_' ) {
					preSort.Add( pbase[i].Name );
				}
			}
			// The order for the rest comes from the element info, matched against the path of each
			// wrapped property.
			string[] sortWk = _info.GetSortOrderFromPath( sFields );
			// Sized for both lists; a name found in both appears twice, and Sort uses its first
			// position.
			string[] sorted = new string[sortWk.Length + preSort.Count];
			// ソートの先頭に入れる。
			preSort.Sort();
			preSort.CopyTo( sorted, 0 );
			sortWk.CopyTo( sorted, preSort.Count );
			// PropertyDescriptorCollection.Sort keeps names absent from the array after the listed
			// ones, sorted by name.
			p = p.Sort( sorted );
			return p;
		}
		/// <summary>
		/// プロパティの情報を返却します。
		/// </summary>
		/// <returns>プロパティ</returns>
		public PropertyDescriptorCollection GetProperties() {
			// This overload skips the custom ordering, so the same object can show properties in a
			// different order depending on which overload is used.
			PropertyDescriptorCollection pbase = TypeDescriptor.GetProperties( this, true );
			// 追加
			PropertyDescriptorCollection p = new PropertyDescriptorCollection( null );
			foreach( PropertyDescriptor d in pbase ) {
				p.Add( new PgBasePropertyDescripter( _doc, _info, d ) );
			}
			return p;
		}
		/// <summary>
		/// プロパティの所有者を返却します。
		/// </summary>
		/// <param name="pd"></param>
		/// <returns>プロパティの所有者</returns>
		public Object GetPropertyOwner( PropertyDescriptor pd ) {
			// The descriptor itself owns all properties, including the wrapped ones, so the grid
			// passes this object back into them.
			return this;
		}
	}
}
