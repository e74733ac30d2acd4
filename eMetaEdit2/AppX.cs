/*
 * Provides the application's shared static helpers: fixed names and paths, per-user registry
 * storage, attribute lookup and coordinate text conversion. Registry reads and writes all go
 * through one key under HKEY_CURRENT_USER built from the company and project names. The section
 * overloads add one subkey level, and the object overloads use the object's type name as that
 * section. Each access opens and disposes its own key handle, so no handle is kept between calls.
 * Coordinate lists move between a space-separated "x,y" string and arrays of DecimalXY through the
 * two converters.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.ComponentModel;

namespace eMetaEdit2
{
    public class AppX
    {
        /// <summary>
        /// ルートレジストリハンドルを返す
        /// </summary>
        public static RegistryKey LocalRegistryKey
        {
            get {
                // Creates the key under HKEY_CURRENT_USER when it is absent, so reading never
                // returns null here; every call opens a new handle, which the caller closes.
                return Registry.CurrentUser.CreateSubKey(LocalRegistryKeyName);
            }
        }

        /// <summary>
        /// 会社名
        /// </summary>
        public static string CompanyName
        {
            get { return "pelsatro.co.jp"; }
        }

        /// <summary>
        /// プロジェクト名
        /// </summary>
        public static string ProjectName
        {
            get { return "eMetaEdit"; }
        }

        /// <summary>
        /// ルートレジストリパスを返す
        /// </summary>
        public static string LocalRegistryKeyName
        {
            get { 
                // Gives a path relative to HKEY_CURRENT_USER of the form SOFTWARE\company\project.
                // Every registry helper builds on it, so changing either name moves where all
                // settings are stored.
                return @"SOFTWARE\" + CompanyName + @"\" + ProjectName;
            }
        }


        public static string ProjectTitle
        {
            get { return "メタデータエディタ Version1.0"; }
        }

        /// <summary>
        /// 起動フォルダ
        /// </summary>
        public static string StartupFolder
        {
            get {
                // Resolved from the executable's folder rather than the working directory, so
                // files built from it must sit beside the program.
                return System.Windows.Forms.Application.StartupPath;
            }
        }

        /// <summary>
        /// デフォルトXSLT名
        /// </summary>
        public static string DefaultXslt
        {
            get
            {
                return StartupFolder + @"\print.xsl";
            }
        }

        /// <summary>
        /// TKY2JGD.par
        /// </summary>
        public static string ParFile
        {
            get
            {
                return StartupFolder + @"\TKY2JGD.par";
            }
        }

        /// <summary>
        /// サブレジストリハンドルを返す
        /// </summary>
        public static RegistryKey GetSubRegistryKey(string sSubKey)
        {
            // CreateSubKey creates any missing levels, the root key included; the caller owns the
            // returned handle and must dispose it.
            string sPath = LocalRegistryKeyName + @"\" + sSubKey;
            return Registry.CurrentUser.CreateSubKey(sPath);
        }

        /// <summary>
        /// レジストリの値を取得
        /// </summary>
        public static object GetRegistry(string sKey)
        {
            using (RegistryKey key = LocalRegistryKey)
            {
                // An absent value gives null; anything else is returned as its string form, so the
                // object result is a string or null.
                object obj = key.GetValue(sKey);
                if (obj == null) return null;
                return obj.ToString();
            }
        }

        /// <summary>
        /// レジストリの値を書き込み
        /// </summary>
        public static void WriteRegistry(string sKey, string sVal)
        {
            using (RegistryKey key = LocalRegistryKey)
            {
                // Passing a string stores a registry string value, which is why the readers can
                // hand back ToString unchanged.
                key.SetValue(sKey, sVal);
            }
        }

        /// <summary>
        /// レジストリの値を取得
        /// </summary>
        public static string GetRegistry(string sSection, string sKey)
        {
            // Opens or creates the section subkey, so reading from a section never written before
            // still succeeds and returns null.
            using (RegistryKey SubReg = GetSubRegistryKey(sSection))
            {
                object obj = SubReg.GetValue(sKey);
                if (obj == null) return null;
                return obj.ToString();
            }
        }

        /// <summary>
        /// レジストリの値を書き込み
        /// セクションを指定
        /// </summary>
        public static void WriteRegistry(string sSection, string sKey, string sVal)
        {
            using (RegistryKey SubReg = GetSubRegistryKey(sSection))
            {
                SubReg.SetValue(sKey, sVal);
            }
        }

        /// <summary>
        /// レジストリの値を取得
        /// </summary>
        public static string GetRegistry(Object o, string sKey)
        {
            // Uses the short type name without namespace as the section, so all instances of a
            // class share one set of settings.
            string typeName = o.GetType().Name;
            return GetRegistry(typeName, sKey);
        }

        /// <summary>
        /// レジストリの値を書き込み
        /// セクションを指定
        /// </summary>
        public static void WriteRegistry(Object o, string sKey, string sVal)
        {
            string typeName = o.GetType().Name;
            WriteRegistry(typeName, sKey, sVal);
        }

        /// <summary>
        /// 例外メッセージ
        /// </summary>
        public static void ExceptMessage(Exception ex)
        {
            // Shows only the exception message, not its type or stack, titled with the product
            // name and owned by MainDoc.Doc.f.
            MessageBox.Show(MainDoc.Doc.f, ex.Message,
                            Application.ProductName, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
        }


        public static string GetPath (PropertyDescriptor desc_)
        {
            // Returns the ElementPath of the first MyElementNameAttribute found on the property,
            // or null when it carries none.
            foreach (Attribute att in desc_.Attributes)
            {
                if( att is MyElementNameAttribute) {
                    MyElementNameAttribute attr = (MyElementNameAttribute)att;
                    return attr.ElementPath;
                }
            }

            return null;
        }

        public static string GetPath(Object o)
        {
            // TypeDescriptor returns the attributes of the object's type, so this finds a
            // class-level MyElementNameAttribute; null means the type has none.
            AttributeCollection attributes = System.ComponentModel.TypeDescriptor.GetAttributes(o);

            foreach (Attribute att in attributes)
            {
                if (att is MyElementNameAttribute)
                {
                    MyElementNameAttribute attr = (MyElementNameAttribute)att;
                    return attr.ElementPath;
                }
            }

            return null;
        }

        public static string CoordinatesToString (AppX.DecimalXY[] xy_)
        {
            StringBuilder sb = new StringBuilder();

            int count = xy_.Length;

            for( int i = 0; i < count; i++)
            {
                // A space goes before every pair but the first; for (1.5,2) and (3,4) the result
                // is "1.5,2 3,4", and an empty array gives "".
                if (sb.Length > 0) sb.Append(" ");
                sb.Append(xy_[i]._x + "," + xy_[i]._y);
            }

            return sb.ToString();

        }
        public static AppX.DecimalXY[] CoordinatesToXY(string s_)
        {


            System.Collections.ArrayList al = new System.Collections.ArrayList();


            // Splits on each single whitespace character, so runs of spaces or a leading space
            // yield empty tokens, which the comma check below drops.
            string[] xyList = System.Text.RegularExpressions.Regex.Split(s_, @"\s");

            string[] xy;
            foreach (string val in xyList)
            {
                xy = val.Split(',');

                // Tokens without a comma are skipped, and parts after the second are ignored, so
                // "1,2,3" gives the point (1,2).
                if (xy.Length > 1)
                {
                    // decimal.Parse throws FormatException on non-numeric text, which aborts the
                    // whole conversion.
                    decimal x = decimal.Parse(xy[0]);
                    decimal y = decimal.Parse(xy[1]);
                    al.Add(new DecimalXY(x, y));
                }
            }

            return (DecimalXY[])al.ToArray(typeof(DecimalXY));

        }

        /// <summary>
        /// Mutable coordinate pair; both fields start at 0 when the parameterless constructor is
        /// used.
        /// </summary>
        public class DecimalXY
        {
            public decimal _x = 0;
            public decimal _y = 0;

            public DecimalXY()
            {
            }

            public DecimalXY(decimal x, decimal y)
            {
                _x = x;
                _y = y;
            }
        }
    }
}
