// Stand-in for Infragistics.Shared: the resource customizer that the grid designers' SR asks first, and the
// property-page attribute that their LocalizedUltraPropertyPageAttribute derives from.
using System;
using System.Collections.Generic;

namespace Infragistics.Shared {
/// <summary>
/// Strings put in place of an assembly's resource strings, by resource name.
/// </summary>
public class ResourceCustomizer {
    readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

    /// <summary>
    /// The string set for name, or null when it is not customized.
    /// </summary>
    public string GetCustomizedString(string name)
    {
        string s;
        return _strings.TryGetValue(name, out s) ? s : null;
    }

    /// <summary>
    /// Puts value in place of the resource string name; null puts the resource string back.
    /// </summary>
    public void SetCustomizedString(string name, string value)
    {
        if (value == null)
            _strings.Remove(name);
        else
            _strings[name] = value;
    }
}

/// <summary>
/// Names a page (a control type) of a component's property pages, with its tab caption.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class UltraPropertyPageAttribute : Attribute {
    readonly string _tabCaption;

    public UltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType)
        : this(tabCaption, ultraPropControlType.AssemblyQualifiedName)
    {
    }

    public UltraPropertyPageAttribute(string tabCaption, string ultraPropControlType)
    {
        _tabCaption = tabCaption;
        UltraPropControlType = ultraPropControlType;
    }

    public virtual string TabCaption
    {
        get { return _tabCaption; }
    }

    public string UltraPropControlType { get; }
}
}
