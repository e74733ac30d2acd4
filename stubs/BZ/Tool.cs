// Stand-in for the BZ helper library (namespace BZ.Tool): registry settings, form position, wait
// cursor, log dialog. Only the members that eMetaEdit, eMetaEdit2 and the wizard call, written from
// those callers. The registry is Microsoft.Win32.Registry (under Mono: files in the user's home).
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BZ.Tool {
// Settings of one program under HKEY_CURRENT_USER\Software\<company>\<project>, one subkey per
// owner: the short type name of the object that reads or writes them (as AppX.GetRegistry does).
public class XRegistry {
    public enum Type {
        CurrentUser,
    }

    readonly string _sKey;

    // The program's own company and product names.
    public XRegistry() : this(Application.CompanyName, Application.ProductName, Type.CurrentUser) { }

    public XRegistry(string company, string project, Type root)
    {
        _sKey = @"Software\" + company + @"\" + project;
    }

    RegistryKey OwnerKey(object owner)
    {
        return Registry.CurrentUser.CreateSubKey(_sKey + @"\" + owner.GetType().Name);
    }

    object GetValue(object owner, string name)
    {
        using (RegistryKey key = OwnerKey(owner))
            return key.GetValue(name);
    }

    // "" when the value was never written.
    public string GetValueString(object owner, string name)
    {
        object o = GetValue(owner, name);
        return o == null ? "" : o.ToString();
    }

    // An empty array when the value was never written.
    public string[] GetValueMultiString(object owner, string name)
    {
        object o = GetValue(owner, name);
        if (o == null)
            return new string[0];
        return o as string[] ?? new string[] { o.ToString() };
    }

    public void SetValue(object owner, string name, string value)
    {
        using (RegistryKey key = OwnerKey(owner))
            key.SetValue(name, value, RegistryValueKind.String);
    }

    public void SetValue(object owner, string name, string[] value)
    {
        using (RegistryKey key = OwnerKey(owner))
            key.SetValue(name, value, RegistryValueKind.MultiString);
    }
}

public class PairString {
    public string first;
    public string second;

    public PairString(string first, string second)
    {
        this.first = first;
        this.second = second;
    }
}

// The wait cursor while the object lives; the cursor before it comes back on Dispose.
public sealed class XWaitCursor : IDisposable {
    readonly Cursor _old = Cursor.Current;

    public XWaitCursor() { Cursor.Current = Cursors.WaitCursor; }

    public void Dispose() { Cursor.Current = _old; }
}

// A dialog listing the given lines.
public class XFormLog : Form {
    public XFormLog(string[] lines)
    {
        TextBox text = new TextBox();
        text.Multiline = true;
        text.ReadOnly = true;
        text.ScrollBars = ScrollBars.Both;
        text.WordWrap = false;
        text.Dock = DockStyle.Fill;
        text.Lines = lines;
        Button ok = new Button();
        ok.Text = "OK";
        ok.DialogResult = DialogResult.OK;
        ok.Dock = DockStyle.Bottom;
        Controls.Add(text);
        Controls.Add(ok);
        AcceptButton = ok;
        CancelButton = ok;
        Text = Application.ProductName;
        Size = new Size(600, 400);
        StartPosition = FormStartPosition.CenterParent;
        ShowInTaskbar = false;
    }
}

public static class XTool {
    // The entries that name existing files, in order.
    public static string[] ExistFile(string[] files)
    {
        ArrayList al = new ArrayList();
        if (files != null) {
            foreach (string s in files) {
                if (File.Exists(s))
                    al.Add(s);
            }
        }
        return (string[])al.ToArray(typeof(string));
    }

    // Puts the form back where SaveFormStatus left it; nothing changes when nothing was saved.
    public static void LoadFormStatus(RegistryKey key, Form form)
    {
        object x = key.GetValue("Left"), y = key.GetValue("Top"), w = key.GetValue("Width"), h = key.GetValue("Height");
        if (x == null || y == null || w == null || h == null)
            return;
        form.StartPosition = FormStartPosition.Manual;
        form.Bounds = new Rectangle(Convert.ToInt32(x), Convert.ToInt32(y), Convert.ToInt32(w), Convert.ToInt32(h));
        if (Convert.ToString(key.GetValue("WindowState")) == FormWindowState.Maximized.ToString())
            form.WindowState = FormWindowState.Maximized;
    }

    // The form's normal bounds, and whether it is maximized (a minimized form comes back normal).
    public static void SaveFormStatus(RegistryKey key, Form form)
    {
        Rectangle r = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
        key.SetValue("Left", r.Left);
        key.SetValue("Top", r.Top);
        key.SetValue("Width", r.Width);
        key.SetValue("Height", r.Height);
        key.SetValue("WindowState", form.WindowState.ToString());
    }
}
}
