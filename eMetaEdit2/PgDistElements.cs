/*
 * Models repeated distribution elements as property-grid items: format name and version, transfer
 * options, and the online sources nested inside transfer options. Each setter stores its field and
 * also passes the value to SetInnerText for the named child element. 交換任意選択要素 and オンライン要素 read
 * their children from a TreeXmlNodeInfo in their constructors and write non-empty values back
 * through ToInfo.
 */
using System;
using System.ComponentModel;

namespace eMetaEdit2
{
    /// <summary>
    /// 配布情報の配布形式(distFormat)の1件。
    /// </summary>
    public class 配布形式要素 : DefTypeDescriptor
    {
        private string _formatName = "";
        private string _formatVer = "";

        public 配布形式要素()
        {
        }
        /// <summary>
        /// The values come from the caller, not from info; info only goes to the base.
        /// </summary>
        public 配布形式要素(TreeXmlNodeInfo info, string formatName, string formatVer)
            : base(info)
        {
            _formatName = formatName;
            _formatVer = formatVer;
        }

        [MyElementName(PgDistInfo._formatName)]
        public string 交換形式名称
        {
            get { return _formatName; }
            set { _formatName = value; SetInnerText(PgDistInfo._formatName, value); }
        }
        [MyElementName(PgDistInfo._formatVer)]
        public string 版
        {
            get { return _formatVer; }
            set { _formatVer = value; SetInnerText(PgDistInfo._formatVer, value); }
        }

        public override string ToString()
        {
            // Shows both parts joined by a comma, so name X and version 1 give X,1.
            return _formatName + "," + _formatVer;
        }
    }

    /// <summary>
    /// 配布情報の交換任意選択(distTranOps)の1件。
    /// </summary>
    public class 交換任意選択要素 : DefTypeDescriptor
    {
        /// <summary>
        /// Each name is used for reading, for writing and in the MyElementName attribute, so
        /// changing one constant changes all three.
        /// </summary>
        internal const string _unitsODist = "unitsODist";
        internal const string _transSize = "transSize";
        internal const string _onLineSrc = "onLineSrc";

        private string _units = "";
        private string _size = "";
        /// <summary>
        /// Starts empty so ToString and ToInfoOnline work before anything is loaded.
        /// </summary>
        private オンライン要素[] _online = new オンライン要素[0];

        public 交換任意選択要素()
        {
        }
        /// <summary>
        /// 要素の子要素の値を読み込む。
        /// </summary>
        public 交換任意選択要素(TreeXmlNodeInfo info)
            : base(info)
        {
            _units = info.GetSubElementInnerText(_unitsODist);
            _size = info.GetSubElementInnerText(_transSize);
            // Every onLineSrc child becomes one オンライン要素, in the order GetSubInfo returns them.
            TreeXmlNodeInfo[] sub = info.GetSubInfo(_onLineSrc);
            _online = new オンライン要素[sub.Length];
            for (int i = 0; i < sub.Length; i++)
            {
                _online[i] = new オンライン要素(sub[i]);
            }
        }

        [MyElementName(_unitsODist)]
        public string unitsODist
        {
            get { return _units; }
            set { _units = value; SetInnerText(_unitsODist, value); }
        }
        [MyElementName(_transSize)]
        public string transSize
        {
            get { return _size; }
            set { _size = value; SetInnerText(_transSize, value); }
        }
        [MyElementName(_onLineSrc)]
        [TypeConverter(typeof(DefArrayConverter))]
        public オンライン要素[] onLineSrc
        {
            get { return _online; }
            set
            {
                _online = value;
                // The XML is rewritten only when this item is bound to an info and
                // _bUpdateRealTime is set; otherwise only the field changes.
                if (_info != null && _bUpdateRealTime)
                {
                    MainDoc.Doc.f.UndoAddSavePoint();
                    // All existing onLineSrc children are removed before the array is written
                    // again, so the elements match the new array instead of being added to the old
                    // ones.
                    _info.Remove(_onLineSrc);
                    ToInfoOnline(_info);
                    MainDoc.Doc.f.UndoAddSavePoint();
                }
            }
        }

        /// <summary>
        /// 値を新しい要素newInfoの子要素として書く。
        /// </summary>
        public void ToInfo(TreeXmlNodeInfo newInfo)
        {
            // Empty or null values produce no child element.
            if (_units != null && _units.Length > 0)
                newInfo.SetSubElementInnerText(_unitsODist, _units);
            if (_size != null && _size.Length > 0)
                newInfo.SetSubElementInnerText(_transSize, _size);
            ToInfoOnline(newInfo);
        }
        private void ToInfoOnline(TreeXmlNodeInfo info)
        {
            foreach (オンライン要素 o in _online)
            {
                // Each online source gets its own new onLineSrc child and writes its fields into
                // it.
                o.ToInfo(info.AddSubElement(_onLineSrc));
            }
        }

        public override string ToString()
        {
            // With two online sources this gives (オンライン2件).
            return string.Format("(オンライン{0}件)", _online.Length);
        }
    }

    /// <summary>
    /// 交換任意選択のオンライン(onLineSrc)の1件。
    /// </summary>
    public class オンライン要素 : DefTypeDescriptor
    {
        /// <summary>
        /// Names and values are parallel arrays, with indexes 0 to 3 matching linkage, protocol,
        /// orName and orDesc below.
        /// </summary>
        private static readonly string[] _saName = { "linkage", "protocol", "orName", "orDesc" };
        /// <summary>
        /// Each instance has its own values. Every slot starts as "", so ToInfo skips fields that
        /// were never set.
        /// </summary>
        private string[] _saValue = { "", "", "", "" };

        public オンライン要素()
        {
        }
        public オンライン要素(TreeXmlNodeInfo info)
            : base(info)
        {
            for (int i = 0; i < _saName.Length; i++)
            {
                _saValue[i] = info.GetSubElementInnerText(_saName[i]);
            }
        }

        /// <summary>
        /// Updates the cached value and passes it to the child element named at the same index.
        /// </summary>
        private void Set(int i, string value)
        {
            _saValue[i] = value;
            SetInnerText(_saName[i], value);
        }
        [MyElementName("linkage")]
        public string linkage { get { return _saValue[0]; } set { Set(0, value); } }
        [MyElementName("protocol")]
        public string protocol { get { return _saValue[1]; } set { Set(1, value); } }
        [MyElementName("orName")]
        public string orName { get { return _saValue[2]; } set { Set(2, value); } }
        [MyElementName("orDesc")]
        public string orDesc { get { return _saValue[3]; } set { Set(3, value); } }

        /// <summary>
        /// 値を新しい要素newInfoの子要素として書く。
        /// </summary>
        public void ToInfo(TreeXmlNodeInfo newInfo)
        {
            for (int i = 0; i < _saName.Length; i++)
            {
                if (_saValue[i] != null && _saValue[i].Length > 0)
                    newInfo.SetSubElementInnerText(_saName[i], _saValue[i]);
            }
        }

        public override string ToString()
        {
            // The list shows each source by its linkage value.
            return _saValue[0];
        }
    }
}
