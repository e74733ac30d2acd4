/*
 * Exposes a contact summary element to a property grid as flat properties. Each property puts an
 * element name, or a slash-joined path, in MyElementName and passes the same string to base-class
 * helpers. Plain text fields use GetInnerText and SetInnerText. Country and role use GetEnumText
 * and SetEnumText, with MyEnumConverter supplying a list of choices. Nested fields sit under
 * rpCntInfo, grouped into phone, address and online resource branches, so the grid shows a deep
 * element tree as one level of fields.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Win.UltraWinTree;

namespace eMetaEdit2
{
	//----------------------------------------------------------------------------
	//	連絡先サマリ
	//----------------------------------------------------------------------------
	public class PgContact : PgBase
	{
		#region	プロパティ

		/// <summary>
		/// Name, organisation and position are direct children of the contact element, so their
		/// paths are single element names.
		/// </summary>
		private const string _rpIndName = "rpIndName";
		[MyElementName(_rpIndName)]
		public string rpIndName
		{
			get { return GetInnerText(_rpIndName); }
			set { SetInnerText(_rpIndName, value); }
		}

		private const string _rpOrgName = "rpOrgName";
		[MyElementName(_rpOrgName)]
		public string rpOrgName
		{
			get { return GetInnerText(_rpOrgName); }
			set { SetInnerText(_rpOrgName, value); }
		}

		private const string _rpPosName = "rpPosName";
		[MyElementName(_rpPosName)]
		public string rpPosName
		{
			get { return GetInnerText(_rpPosName); }
			set { SetInnerText(_rpPosName, value); }
		}

		private const string _rpCntInfo = "rpCntInfo";
		private const string _cntPhone = "cntPhone";
		private const string _voiceNum = "voiceNum";
		/// <summary>
		/// Paths are constant string joins, so this one is "rpCntInfo/cntPhone/voiceNum". The fax
		/// path shares the same two parent levels and differs only in its last element.
		/// </summary>
		private const string _PATH_voiceNum = _rpCntInfo + "/" + _cntPhone + "/" + _voiceNum;
		[MyElementName(_PATH_voiceNum)]
		public string voiceNum
		{
			get { return GetInnerText(_PATH_voiceNum); }
			set { SetInnerText(_PATH_voiceNum, value); }
		}

		private const string _faxNum = "faxNum";
		private const string _PATH_faxNum = _rpCntInfo + "/" + _cntPhone + "/" + _faxNum;
		[MyElementName(_PATH_faxNum)]
		public string faxNum
		{
			get { return GetInnerText(_PATH_faxNum); }
			set { SetInnerText(_PATH_faxNum, value); }
		}

		/// <summary>
		/// The address fields, including the e-mail address, all live under rpCntInfo/cntAddress
		/// and share the same two-level prefix.
		/// </summary>
		private const string _cntAddress = "cntAddress";
		private const string _delPoint = "delPoint";
		private const string _PATH_delPoint = _rpCntInfo + "/" + _cntAddress + "/" + _delPoint;
		[MyElementName(_PATH_delPoint)]
		public string delPoint
		{
			get { return GetInnerText(_PATH_delPoint); }
			set { SetInnerText(_PATH_delPoint, value); }
		}

		private const string _city = "city";
		private const string _PATH_city = _rpCntInfo + "/" + _cntAddress + "/" + _city;
		[MyElementName(_PATH_city)]
		public string city
		{
			get { return GetInnerText(_PATH_city); }
			set { SetInnerText(_PATH_city, value); }
		}

		private const string _adminArea = "adminArea";
		private const string _PATH_adminArea = _rpCntInfo + "/" + _cntAddress + "/" + _adminArea;
		[MyElementName(_PATH_adminArea)]
		public string adminArea
		{
			get { return GetInnerText(_PATH_adminArea); }
			set { SetInnerText(_PATH_adminArea, value); }
		}

		private const string _postCode = "postCode";
		private const string _PATH_postCode = _rpCntInfo + "/" + _cntAddress + "/" + _postCode;
		[MyElementName(_PATH_postCode)]
		public string postCode
		{
			get { return GetInnerText(_PATH_postCode); }
			set { SetInnerText(_PATH_postCode, value); }
		}

		/// <summary>
		/// Unlike the private constants, country's name and path are internal, so other code in the
		/// assembly can refer to them. The value is an enumeration choice, not free text.
		/// </summary>
		internal const string _country = "country";
		internal const string _PATH_country = _rpCntInfo + "/" + _cntAddress + "/" + _country;
		[MyElementName(_PATH_country), TypeConverter(typeof(MyEnumConverter))]
		public string country
		{
			get { return GetEnumText(_PATH_country); }
			set { SetEnumText(_PATH_country, value); }
		}

		private const string _eMailAdd = "eMailAdd";
		private const string _PATH_eMailAdd = _rpCntInfo + "/" + _cntAddress + "/" + _eMailAdd;
		[MyElementName(_PATH_eMailAdd)]
		public string eMailAdd
		{
			get { return GetInnerText(_PATH_eMailAdd); }
			set { SetInnerText(_PATH_eMailAdd, value); }
		}

		/// <summary>
		/// Online resource fields sit under rpCntInfo/cntOnlineRes.
		/// </summary>
		private const string _cntOnlineRes = "cntOnlineRes";
		private const string _linkage = "linkage";
		private const string _PATH_linkage = _rpCntInfo + "/" + _cntOnlineRes + "/" + _linkage;
		[MyElementName(_PATH_linkage)]
		public string linkage
		{
			get { return GetInnerText(_PATH_linkage); }
			set { SetInnerText(_PATH_linkage, value); }
		}

		private const string _orDesc = "orDesc";
		private const string _PATH_orDesc = _rpCntInfo + "/" + _cntOnlineRes + "/" + _orDesc;
		[MyElementName(_PATH_orDesc)]
		public string orDesc
		{
			get { return GetInnerText(_PATH_orDesc); }
			set { SetInnerText(_PATH_orDesc, value); }
		}

		/// <summary>
		/// Hours and instructions hang directly off rpCntInfo, one level shallower than the phone,
		/// address and online resource fields.
		/// </summary>
		private const string _cntHours = "cntHours";
		private const string _PATH_cntHours = _rpCntInfo + "/" + _cntHours;
		[MyElementName(_PATH_cntHours)]
		public string cntHours
		{
			get { return GetInnerText(_PATH_cntHours); }
			set { SetInnerText(_PATH_cntHours, value); }
		}

		private const string _cntInstr = "cntInstr";
		private const string _PATH_cntInstr = _rpCntInfo + "/" + _cntInstr;
		[MyElementName(_PATH_cntInstr)]
		public string cntInstr
		{
			get { return GetInnerText(_PATH_cntInstr); }
			set { SetInnerText(_PATH_cntInstr, value); }
		}

		/// <summary>
		/// Role is a direct child of the contact element and, like country, an enumeration choice.
		/// </summary>
		internal const string _role = "role";
		[MyElementName(_role), TypeConverter(typeof(MyEnumConverter))]
		public string role
		{
			get { return GetEnumText(_role); }
			set { SetEnumText(_role, value); }
		}

		#endregion
		#region	初期化処理

		/// <summary>
		/// Element access lives in the base class; the constructor passes the document and both
		/// node infos straight through.
		/// </summary>
		public PgContact(MainDoc doc, TreeXmlNodeInfo info, TreeXmlNodeInfo itemInfo)
			: base(doc, info, itemInfo)
		{
		}

		#endregion
	}
}
