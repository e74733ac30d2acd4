/*
 * Looks up localized strings and objects for this designer assembly, and makes attribute text
 * localizable. A single lazily created instance wraps a ResourceManager over a fixed base name in
 * its own assembly. String lookups first ask the assembly-wide customizer for an override, unless
 * the uncustomized path is used, then fall back to the resource manager, and run string.Format
 * only when arguments are supplied. The three attribute classes send their category, description
 * and tab caption through the uncustomized lookup, so the text given to each constructor acts as a
 * resource key.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Infragistics.Shared
{
	internal sealed class SR
	{
		/// <summary>
		/// Created on the first call to GetLoader and then shared by every lookup.
		/// </summary>
		private static SR loader = null;

		private ResourceManager resources = null;

		private SR()
		{
			string baseName = "Infragistics.Win.UltraWinGrid.Design.strings";
			this.resources = new ResourceManager(baseName, this.GetType().Assembly);
		}

		private static SR GetLoader()
		{
			// Double-checked locking: the outer test skips the lock once the instance exists, and
			// the inner test stops two threads that both saw null from each building one.
			if (loader == null)
			{
				lock (typeof(SR))
				{
					if (loader == null)
						loader = new SR();
				}
			}

			return loader;
		}

		public static string GetString(string name)
		{
			// A null culture makes ResourceManager use the current UI culture.
			return GetString((CultureInfo)null, name);
		}

		public static string GetString(string name, params object[] args)
		{
			return GetString((CultureInfo)null, name, args);
		}

		public static string GetString(CultureInfo culture, string name)
		{
			return GetString(culture, name, (object[])null);
		}

		public static string GetString(CultureInfo culture, string name, params object[] args)
		{
			return GetStringHelper(true, culture, name, args);
		}

		/// <summary>
		/// allowCustomizedStrings chooses whether the customizer may override the resource text; a
		/// null from the customizer means no override and falls through to the resources.
		/// </summary>
		private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
		{
			string value = null;

			if (allowCustomizedStrings)
				value = global::ResourceCustomizerLocator.Customizer.GetCustomizedString(name);

			if (value == null)
			{
				SR sr = GetLoader();
				if (sr == null)
					return null;

				value = sr.resources.GetString(name, culture);
			}

			// Formatting runs only when arguments are given, so a resource such as "Row {0}" comes
			// back unchanged from GetString(name) but becomes "Row 5" from GetString(name, 5).
			if (args != null && args.Length > 0)
				value = string.Format(value, args);

			return value;
		}

		public static string GetUncustomizedString(string name)
		{
			return GetUncustomizedString((CultureInfo)null, name);
		}

		public static string GetUncustomizedString(string name, params object[] args)
		{
			return GetUncustomizedString((CultureInfo)null, name, args);
		}

		public static string GetUncustomizedString(CultureInfo culture, string name)
		{
			return GetUncustomizedString(culture, name, (object[])null);
		}

		public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
		{
			return GetStringHelper(false, culture, name, args);
		}

		/// <summary>
		/// Objects never go through the customizer; they always come from the resource manager.
		/// </summary>
		public static object GetObject(string name)
		{
			return GetObject((CultureInfo)null, name);
		}

		public static object GetObject(CultureInfo culture, string name)
		{
			SR sr = GetLoader();
			if (sr == null)
				return null;

			return sr.resources.GetObject(name, culture);
		}
	}

	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct |
		AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property |
		AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter |
		AttributeTargets.Delegate | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = true)]
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}

		/// <summary>
		/// The base class calls this to translate the category it was given, so the constructor
		/// argument is used as a resource key.
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			return SR.GetUncustomizedString(value);
		}
	}

	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct |
		AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property |
		AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter |
		AttributeTargets.Delegate | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = true)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		/// <summary>
		/// Marks that DescriptionValue already holds translated text, so the key is looked up only
		/// once and the translated text is not looked up again as if it were a key.
		/// </summary>
		private bool loaded = false;

		public LocalizedDescriptionAttribute(string description) : base(description)
		{
		}

		public override string Description
		{
			get
			{
				if (!this.loaded)
				{
					this.loaded = true;
					this.DescriptionValue = SR.GetUncustomizedString(base.Description);
				}

				return base.Description;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
	{
		public LocalizedUltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType) : base(tabCaption, ultraPropControlType)
		{
		}

		public LocalizedUltraPropertyPageAttribute(string tabCaption, string ultraPropControlType) : base(tabCaption, ultraPropControlType)
		{
		}

		public override string TabCaption
		{
			get
			{
				// Unlike the description, the caption is not cached; every read does a fresh
				// lookup.
				return SR.GetUncustomizedString(base.TabCaption);
			}
		}
	}
}
