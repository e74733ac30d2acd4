/*
 * Keeps string settings for the current user in the registry under
 * SOFTWARE\<CompanyName>\<ProjectName>, either directly in that key or in a subkey named by a
 * section. Each read or write opens the key (creating it if missing), does one GetValue or
 * SetValue and closes it again, so no handle is kept between calls. The object overloads take the
 * runtime type's short name as the section, so an EmeDoc instance writes under
 * ...\eMetaEdit\EmeDoc.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;

namespace eMetaEdit
{
	public class EmeApp
	{
		/// <summary>
		/// Every access creates the key if needed and returns a new open handle, which the caller
		/// must Close.
		/// </summary>
		public static RegistryKey LocalRegistryKey
			{get{return Registry.CurrentUser.CreateSubKey(LocalRegistryKeyName);}}
		public static string CompanyName
			{get{return "pelsatro.co.jp";}}
		public static string ProjectName
			{get{return "eMetaEdit";}}
		public static string LocalRegistryKeyName
			{get{return @"SOFTWARE\" + CompanyName + @"\" + ProjectName;}}

		/// <summary>
		/// The section is appended as one more level, e.g. "EmeDoc" gives
		/// SOFTWARE\&lt;CompanyName&gt;\eMetaEdit\EmeDoc.
		/// </summary>
		public static RegistryKey GetSubRegistryKey(string sSubKey)
		{
		string sRegSubKey = LocalRegistryKeyName + @"\" + sSubKey;
			return Registry.CurrentUser.CreateSubKey(sRegSubKey);
		}

		/// <summary>
		/// Returns the stored value converted with ToString, or null when the value name does not
		/// exist.
		/// </summary>
		public static object GetRegistry(string sKey)
		{
			object o;
			RegistryKey reg = LocalRegistryKey;
			o = reg.GetValue(sKey);
			reg.Close();
			if (o != null)return o.ToString();
			return null;
		}
		public static void WriteRegistry(string sKey, string sVal)
		{
			RegistryKey reg = LocalRegistryKey;
			reg.SetValue(sKey, sVal);
			reg.Close();
		}

		/// <summary>
		/// Reading a section that does not exist still creates its subkey, then returns null.
		/// </summary>
		public static string GetRegistry(string sSection, string sKey)
		{
		RegistryKey regSub = GetSubRegistryKey(sSection);
		object o;

			o = regSub.GetValue(sKey);
			regSub.Close();
			if (o != null)return o.ToString();
			return null;
		}

		public static void WriteRegistry(string sSection, string sKey, string sVal)
		{
		RegistryKey regSub = GetSubRegistryKey(sSection);

			regSub.SetValue(sKey, sVal);
			regSub.Close();
		}

		/// <summary>
		/// Type.Name has no namespace, so two classes with the same short name share one section.
		/// </summary>
		public static string GetRegistry(Object o, string sKey)
		{
		string sSection = o.GetType().Name;
			return GetRegistry(sSection, sKey);
		}

		public static void WriteRegistry(Object o, string sKey, string sVal)
		{
		string sSection = o.GetType().Name;
			WriteRegistry(sSection, sKey, sVal);
		}
	}
}
