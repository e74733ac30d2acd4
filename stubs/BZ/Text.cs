// Stand-in for the BZ helper library (namespace BZ.Text): string and CSV helpers.
// Only the members that eMetaEdit, eMetaEdit2 and the wizard call, written from those callers.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;

namespace BZ.Text {
public static class XString {
    // One CSV line to its fields. Quotes around a field are removed and "" inside them is one ";
    // empty fields stay "" and nothing is trimmed. An empty line gives no fields.
    public static string[] SplitCsv(string line)
    {
        if (line == null || line.Length == 0)
            return new string[0];
        ArrayList al = new ArrayList();
        StringBuilder sb = new StringBuilder();
        int i = 0;
        while (true) {
            sb.Length = 0;
            if (i < line.Length && line[i] == '"') {
                // Quoted field: ends at a quote that is not doubled. What follows the closing
                // quote up to the next comma is kept as typed.
                for (i++; i < line.Length; i++) {
                    if (line[i] == '"') {
                        if (i + 1 < line.Length && line[i + 1] == '"') {
                            sb.Append('"');
                            i++;
                        }
                        else {
                            i++;
                            break;
                        }
                    }
                    else
                        sb.Append(line[i]);
                }
            }
            for (; i < line.Length && line[i] != ','; i++)
                sb.Append(line[i]);
            al.Add(sb.ToString());
            if (i >= line.Length)
                break;
            i++;    // the comma; a comma at the end adds a last empty field
        }
        return (string[])al.ToArray(typeof(string));
    }

    // The fields as one CSV line that SplitCsv turns back into the same fields: every field is
    // quoted, with its quotes doubled.
    public static string CombineCsv2(string[] values)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < values.Length; i++) {
            if (i > 0)
                sb.Append(',');
            sb.Append('"').Append((values[i] == null ? "" : values[i]).Replace("\"", "\"\"")).Append('"');
        }
        return sb.ToString();
    }

    public static string CombineCsv2(StringCollection values)
    {
        return CombineCsv2(ToArray(values));
    }

    public static string[] ToArray(StringCollection sc)
    {
        string[] ss = new string[sc == null ? 0 : sc.Count];
        if (ss.Length > 0)
            sc.CopyTo(ss, 0);
        return ss;
    }

    // True when every value is blank: null or empty, or, when asked, made of half-width spaces
    // (bHankaku) and full-width spaces U+3000 (bZenkaku) only.
    public static bool IsBlank(string[] values, bool bHankaku, bool bZenkaku)
    {
        foreach (string s in values) {
            if (s == null)
                continue;
            foreach (char c in s) {
                if (!(bHankaku && c == ' ') && !(bZenkaku && c == '\u3000'))
                    return false;
            }
        }
        return true;
    }

    // Drops repeated entries, keeping the first of each in its place.
    public static string[] DupDelete(string[] ss)
    {
        ArrayList al = new ArrayList();
        if (ss != null) {
            foreach (string s in ss) {
                if (!al.Contains(s))
                    al.Add(s);
            }
        }
        return (string[])al.ToArray(typeof(string));
    }

    // a followed by b; repeats are kept.
    public static string[] Merge(string[] a, string[] b)
    {
        ArrayList al = new ArrayList();
        if (a != null)
            al.AddRange(a);
        if (b != null)
            al.AddRange(b);
        return (string[])al.ToArray(typeof(string));
    }
}
}
