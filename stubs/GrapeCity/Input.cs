// Stand-in for GrapeCity's InputMan controls (GrapeCity.Win.Input): Edit, Number and Date, built on
// TextBox, with the format, range and shortcut members that eMetaEdit2 sets.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace GrapeCity.Win.Input {
public enum KeyActions { IMEOff, Today }

// Keys (by name, e.g. "F2") and the action each one runs in the control.
public class ShortcutCollection {
    readonly Keys[] _keys;
    readonly KeyActions[] _actions;

    public ShortcutCollection(string[] keys, KeyActions[] actions)
    {
        KeysConverter kc = new KeysConverter();
        _keys = new Keys[keys.Length];
        for (int i = 0; i < keys.Length; i++) _keys[i] = (Keys)kc.ConvertFromInvariantString(keys[i]);
        _actions = actions;
    }

    // Runs the action bound to the key in c; false when the key has none.
    internal static bool Run(ShortcutCollection s, Keys key, TextBox c, Action today)
    {
        if (s == null) return false;
        int i = Array.IndexOf(s._keys, key);
        if (i < 0) return false;
        if (s._actions[i] == KeyActions.IMEOff) c.ImeMode = ImeMode.Off;
        else if (today != null) today();
        return true;
    }
}

public enum ButtonPosition { Separated }

public enum Visibility { Visible }

// The look of a drop-down button; the stand-in draws none.
public class DropDown {
    public DropDown(ButtonPosition position, bool flat, Visibility visibility, FlatStyle style) { }
}

// Number pattern (arg 0, .NET custom numeric format); the other six texts are not drawn by the stand-in.
public class NumberFormat {
    internal readonly string Pattern;

    public NumberFormat(string pattern, string positivePrefix, string positiveSuffix, string negativePrefix,
                        string negativeSuffix, string zeroText, string nullText)
    {
        Pattern = pattern;
    }
}

// Date pattern used while editing (arg 0, .NET custom date format).
public class DateFormat {
    internal readonly string Pattern;

    public DateFormat(string pattern, string literal, string era) { Pattern = pattern; }
}

// Date pattern shown while the control does not have the focus.
public class DateDisplayFormat {
    internal readonly string Pattern;

    public DateDisplayFormat(string pattern, string literal, string era) { Pattern = pattern; }
}

// A date value; Date.Value is null when empty.
public class DateTimeEx {
    readonly DateTime _value;

    public DateTimeEx(DateTime value) { _value = value; }

    // Reads the date forms the program writes, e.g. "2003-07-16"; throws FormatException otherwise.
    public static DateTimeEx Parse(string s) { return new DateTimeEx(DateTime.Parse(s, CultureInfo.InvariantCulture)); }

    public string ToString(string format) { return _value.ToString(format, CultureInfo.InvariantCulture); }

    internal DateTime Value { get { return _value; } }
}

// Text input. Format "9" takes half-width digits only ("" takes anything); AllowSpace lets spaces in.
public class Edit : TextBox, ISupportInitialize {
    string _format = "";

    public ShortcutCollection Shortcuts { get; set; }
    public bool AllowSpace { get; set; }
    public string Format { get { return _format; } set { _format = value ?? ""; } }

    public Edit() { AllowSpace = true; }

    public void BeginInit() { }
    public void EndInit() { }

    bool Allowed(char ch)
    {
        if (ch == ' ') return AllowSpace;
        return _format.IndexOf('9') < 0 || (ch >= '0' && ch <= '9');
    }

    // Typed and pasted text alike lose the characters the format does not take.
    protected override void OnTextChanged(EventArgs e)
    {
        string s = base.Text, t = "";
        foreach (char ch in s) if (Allowed(ch)) t += ch;
        if (t != s) {
            int caret = Math.Max(0, SelectionStart - (s.Length - t.Length));
            base.Text = t;
            SelectionStart = Math.Min(caret, t.Length);
            return;
        }
        base.OnTextChanged(e);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (ShortcutCollection.Run(Shortcuts, e.KeyData, this, null)) e.Handled = true;
        base.OnKeyDown(e);
    }
}

// Decimal input. Value is a decimal or null; Text is that value as a plain decimal, and setting a text
// that is not a number in MinValue..MaxValue throws. The box shows the value in the Format pattern.
public class Number : TextBox, ISupportInitialize {
    object _value;
    bool _showing;
    readonly Control _calculator = new Control();

    public ShortcutCollection Shortcuts { get; set; }
    public NumberFormat Format { get; set; }
    public decimal MinValue { get; set; }
    public decimal MaxValue { get; set; }
    public DropDown DropDown { get; set; }
    // Size of the calculator pop-up; the stand-in opens none.
    public Control DropDownCalculator { get { return _calculator; } }

    public Number() { MinValue = decimal.MinValue; MaxValue = decimal.MaxValue; }

    public void BeginInit() { }
    public void EndInit() { }

    public object Value
    {
        get { return _value; }
        set {
            if (value != null) {
                decimal d = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                if (d < MinValue || d > MaxValue) throw new ArgumentOutOfRangeException("value", d, "outside MinValue..MaxValue");
                value = d;
            }
            _value = value;
            Show();
        }
    }

    public override string Text
    {
        get { return _value == null ? "" : ((decimal)_value).ToString(CultureInfo.InvariantCulture); }
        set {
            if (value == null || value.Trim() == "") Value = null;
            else Value = decimal.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);
        }
    }

    void Show()
    {
        _showing = true;
        try {
            base.Text = _value == null ? "" : Format == null ? Text
                      : ((decimal)_value).ToString(Format.Pattern, CultureInfo.InvariantCulture);
        }
        finally { _showing = false; }
    }

    // What the user types becomes the value as soon as it reads as a number in range.
    protected override void OnTextChanged(EventArgs e)
    {
        if (!_showing) {
            decimal d;
            string s = base.Text.Trim();
            if (s == "") _value = null;
            else if (decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out d) && d >= MinValue && d <= MaxValue) _value = d;
        }
        base.OnTextChanged(e);
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        char ch = e.KeyChar;
        if (!char.IsControl(ch) && !(ch >= '0' && ch <= '9') && ch != '-'
            && !(ch == '.' && (Format == null || Format.Pattern.IndexOf('.') >= 0)))
            e.Handled = true;
        base.OnKeyPress(e);
    }

    protected override void OnLeave(EventArgs e) { Show(); base.OnLeave(e); }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (ShortcutCollection.Run(Shortcuts, e.KeyData, this, null)) e.Handled = true;
        base.OnKeyDown(e);
    }
}

// Date input. Value is null when empty; TextChanged comes with every change of the value. The box shows
// Format while it has the focus and DisplayFormat otherwise; F4 or Alt+Down opens DropDownCalendar.
public class Date : TextBox, ISupportInitialize {
    DateTimeEx _value;
    bool _showing, _quiet, _editing;
    readonly MonthCalendar _calendar = new MonthCalendar();
    ToolStripDropDown _dropDown;

    public ShortcutCollection Shortcuts { get; set; }
    public DateFormat Format { get; set; }
    public DateDisplayFormat DisplayFormat { get; set; }
    public Control DropDownCalendar { get { return _calendar; } }

    public Date()
    {
        _calendar.MaxSelectionCount = 1;
        _calendar.DateSelected += delegate(object sender, DateRangeEventArgs e) {
            Value = new DateTimeEx(e.Start);
            _dropDown.Close();
        };
    }

    public void BeginInit() { }
    public void EndInit() { }

    public DateTimeEx Value
    {
        get { return _value; }
        set { _value = value; Show(true); }
    }

    string Pattern
    {
        get {
            if (!_editing && DisplayFormat != null) return DisplayFormat.Pattern;
            return Format != null ? Format.Pattern : "d";
        }
    }

    // Shows the value; raise is false when only the pattern changes, which is no change for TextChanged.
    void Show(bool raise)
    {
        string s = _value == null ? "" : _value.ToString(Pattern);
        if (s == base.Text) return;
        _showing = true;
        _quiet = !raise;
        try { base.Text = s; }
        finally { _showing = false; _quiet = false; }
    }

    // Typed text becomes the value as soon as it reads as a date ("" is none).
    protected override void OnTextChanged(EventArgs e)
    {
        if (_quiet) return;
        if (!_showing) {
            DateTime d;
            string s = base.Text.Trim();
            if (s == "") _value = null;
            else if (DateTime.TryParseExact(s, Pattern, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                     || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) _value = new DateTimeEx(d);
        }
        base.OnTextChanged(e);
    }

    protected override void OnEnter(EventArgs e) { _editing = true; Show(false); base.OnEnter(e); }
    protected override void OnLeave(EventArgs e) { _editing = false; Show(false); base.OnLeave(e); }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyData == Keys.F4 || e.KeyData == (Keys.Alt | Keys.Down)) {
            if (_value != null) _calendar.SetDate(_value.Value);
            if (_dropDown == null) {
                _dropDown = new ToolStripDropDown();
                _dropDown.Items.Add(new ToolStripControlHost(_calendar));
            }
            _dropDown.Show(this, 0, Height);
            e.Handled = true;
        }
        else if (ShortcutCollection.Run(Shortcuts, e.KeyData, this, delegate { Value = new DateTimeEx(DateTime.Today); }))
            e.Handled = true;
        base.OnKeyDown(e);
    }
}

// Masked input (the wizard's postal-code box, CtlWiz0030.mask1), built on MaskedTextBox.
// Value is the typed characters without the mask's literals and prompts: "" when nothing is typed.
public class Mask : MaskedTextBox {
    public string Value {
        get { return MaskedTextProvider == null ? Text : MaskedTextProvider.ToString(false, false); }
        set { Text = value; }
    }
}
}
