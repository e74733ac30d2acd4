/*
 * Wraps a compiled XML Schema element so the editor can classify its type, walk down to nested
 * child elements by tag name, and collect leaf elements by their minimum occurrence. The wrapped
 * element comes either directly or through another IXmlSchemaElement, and every other property
 * reads through SchemaElement. Child lookup starts at a top-level element found in a schema's
 * Elements table and descends through sequence and choice content, comparing names built from the
 * prefixes in MainDoc.Doc's namespace manager. Enumeration values come from a per-type CSV file
 * under the startup folder's CODE directory when one exists, otherwise from the schema's
 * enumeration facets.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace eMetaEdit2
{
    /// <summary>
    /// opd単一要素のクラス。
    /// </summary>
    public class XXmlSchemaElement : IXmlSchemaElement
    {
        /// <summary>
        /// Classification of an element's resolved type as computed by SchemaElementType; Unknown
        /// covers anything the getter does not match.
        /// </summary>
        public enum ESchemaElementType
        {
            Unknown = 0,
            ComplexType_Seqence,

            ComplexType_Choice,
            ComplexType_Datatype,

            ComplexType_Empty,

            SimpleType_Restriction,
            SchemaDataType              //数値型など
        }

        #region ◆プロパティ
        #region IXmlSchemaElement メンバ

        /// <summary>
        /// Prefers the element given to the XmlSchemaElement constructor and otherwise reads it
        /// from the delegate given to the IXmlSchemaElement constructor; each constructor sets just
        /// one of the two fields.
        /// </summary>
        public System.Xml.Schema.XmlSchemaElement SchemaElement
        {
            get
            {
                if (_schemaElement != null)
                    return _schemaElement;
                return _sel.SchemaElement;
            }
        }
        #endregion

        /// <summary>
        /// Delegate read on every access when no element was given directly.
        /// </summary>
        private IXmlSchemaElement _sel = null;
        private System.Xml.Schema.XmlSchemaElement _schemaElement = null;

        public XXmlSchemaElement.ESchemaElementType SchemaElementType
        {
            get
            {
                // ElementType is a post-compilation property, so an element from an uncompiled
                // schema has no type to match and stays Unknown.
                XXmlSchemaElement.ESchemaElementType e = XXmlSchemaElement.ESchemaElementType.Unknown;

                if (this.SchemaElement != null)
                {
                    if (this.SchemaElement.ElementType is System.Xml.Schema.XmlSchemaSimpleType)
                    {
                        System.Xml.Schema.XmlSchemaSimpleType s = this.SchemaElement.ElementType as System.Xml.Schema.XmlSchemaSimpleType;
                        // A simple type whose content is a list or union stays Unknown.
                        if (s.Content is System.Xml.Schema.XmlSchemaSimpleTypeRestriction)
                        {
                            e = ESchemaElementType.SimpleType_Restriction;
                        }
                    }
                    else if (this.SchemaElement.ElementType is System.Xml.Schema.XmlSchemaDatatype)
                    {
                        e = ESchemaElementType.SchemaDataType;
                    }
                    else if (this.SchemaElement.ElementType is System.Xml.Schema.XmlSchemaComplexType)
                    {
                        System.Xml.Schema.XmlSchemaComplexType c = this.SchemaElement.ElementType as System.Xml.Schema.XmlSchemaComplexType;
                        // Datatype is tested before the particle, so a complex type that has a
                        // Datatype is classed ComplexType_Datatype whatever its particle is.
                        if (c.Datatype != null)
                        {
                            e = ESchemaElementType.ComplexType_Datatype;
                        }
                        else if (c.ContentTypeParticle is System.Xml.Schema.XmlSchemaSequence)
                        {
                            e = ESchemaElementType.ComplexType_Seqence;
                        }
                        else if (c.ContentTypeParticle is System.Xml.Schema.XmlSchemaChoice)
                        {
                            e = ESchemaElementType.ComplexType_Choice;
                        }
                        else if (c.ContentTypeParticle.GetType().Name == "EmptyParticle")
                        {
                            e = ESchemaElementType.ComplexType_Empty;
                        }
                    }
                }

                return e;
            }
        }

        /// <summary>
        /// スキーマデータ型
        /// </summary>
        public System.Xml.Schema.XmlSchemaDatatype SchemaDataType
        {
            get
            {
                // Returns the datatype itself when the element type is one, the complex type's
                // Datatype for a complex type, and null for any other kind of element type.
                System.Xml.Schema.XmlSchemaElement xse = this.SchemaElement;
                if (xse.ElementType is System.Xml.Schema.XmlSchemaDatatype)
                {
                    return (xse.ElementType as System.Xml.Schema.XmlSchemaDatatype);
                }
                else if (xse.ElementType is System.Xml.Schema.XmlSchemaComplexType)
                {
                    return ((System.Xml.Schema.XmlSchemaComplexType)xse.ElementType).Datatype;
                }
                return null;
            }
        }

        /// <summary>
        /// スキーマ複合型
        /// </summary>
        public System.Xml.Schema.XmlSchemaComplexType SchemaComplexType
        {
            get
            {
                // Null when the element type is not complex.
                return (this.SchemaElement.ElementType as System.Xml.Schema.XmlSchemaComplexType);
            }
        }

        /// <summary>
        /// XSDシーケンスノード。複雑SchemaElement->ComplexType=>ItemsElement->
        /// </summary>
        public System.Xml.Schema.XmlSchemaSequence SchemaSequence
        {
            get
            {
                // Null unless the complex type's effective content particle is a sequence.
                System.Xml.Schema.XmlSchemaSequence seq = null;
                System.Xml.Schema.XmlSchemaComplexType cmplx = this.SchemaComplexType;
                if (cmplx != null)
                {
                    seq = cmplx.ContentTypeParticle as System.Xml.Schema.XmlSchemaSequence;
                }
                return seq;
            }
        }

        /// <summary>
        /// XSDアイテムコレクション。複雑SchemaElement->ComplexType=>ItemsElement->
        /// </summary>
        public System.Xml.Schema.XmlSchemaObjectCollection SchemaItems
        {
            get
            {
                System.Xml.Schema.XmlSchemaObjectCollection itms = null;
                // Only sequence and choice content yields items; every other classification, an
                // empty complex type included, yields null, which GetSubSchemaElement2FromMinOcc
                // treats as a leaf.
                switch (this.SchemaElementType)
                {
                    case ESchemaElementType.ComplexType_Seqence:
                        itms = this.SchemaSequence.Items;
                        break;
                    case ESchemaElementType.ComplexType_Choice:
                        itms = this.SchemaChoice.Items;
                        break;
                }
                return itms;
            }
        }

        /// <summary>
        /// スキーマ単純型
        /// </summary>
        public System.Xml.Schema.XmlSchemaSimpleType SchemaSimpleType
        {
            get
            {
                return (this.SchemaElement.ElementType as System.Xml.Schema.XmlSchemaSimpleType);
            }
        }

        /// <summary>
        /// XSDchoiceノード
        /// </summary>
        public System.Xml.Schema.XmlSchemaChoice SchemaChoice
        {
            get
            {
                // Null unless the complex type's effective content particle is a choice.
                System.Xml.Schema.XmlSchemaChoice cho = null;
                System.Xml.Schema.XmlSchemaComplexType cmplx = this.SchemaComplexType;
                if (cmplx != null)
                {
                    cho = cmplx.ContentTypeParticle as System.Xml.Schema.XmlSchemaChoice;
                }
                return cho;
            }
        }

        /// <summary>
        /// タグ名(selectedPrivilege)
        /// </summary>
        public string Name
        {
            get
            {
                // Builds the tag name used for path matching: the prefix the namespace manager
                // holds for the element's namespace, a colon, then the local name. Example: a
                // namespace bound to prefix x with local name item gives "x:item".
                string ns = this.SchemaElement.QualifiedName.Namespace;
                System.Xml.XmlNamespaceManager nsmgr = MainDoc.Doc.NamespaceManager;
                string pre = nsmgr.LookupPrefix(nsmgr.NameTable.Get(ns));
                // The jmp20 prefix is dropped, so elements in that namespace are named and matched
                // with the bare local name.
                if (pre == "jmp20") pre = "";
                StringBuilder sb = new StringBuilder();
                if (pre.Length > 0) sb.Append(pre).Append(":");
                sb.Append(SchemaElement.QualifiedName.Name);

                return sb.ToString();
            }
        }

        /// <summary>
        /// プリフィックス
        /// </summary>
        public string Prefix
        {
            get
            {
                string ns = this.SchemaElement.QualifiedName.Namespace;
                System.Xml.XmlNamespaceManager nsmgr = MainDoc.Doc.NamespaceManager;
                // Unlike Name, returns the prefix exactly as looked up, jmp20 included.
                return nsmgr.LookupPrefix(nsmgr.NameTable.Get(ns));
            }
        }

        /// <summary>
        /// モジュラリック名前空間
        /// </summary>
        public string namespaceURI
        {
            get
            {
                string ns = this.SchemaElement.QualifiedName.Namespace;
                System.Xml.XmlNamespaceManager nsmgr = MainDoc.Doc.NamespaceManager;
                // Returns the name table's atomized copy of the namespace string, or null when the
                // table does not hold it.
                return nsmgr.NameTable.Get(ns);
            }
        }
        #endregion

        #region ◆インスタンス
        public XXmlSchemaElement(IXmlSchemaElement sel)
        {
            // Wraps an element indirectly; SchemaElement is re-read from sel on each access.
            _sel = sel;
        }
        public XXmlSchemaElement(System.Xml.Schema.XmlSchemaElement sel)
        {
            _schemaElement = sel;
        }
        #endregion

        #region ◆メソッド
        /// <summary>
        /// Finds a top-level element of xsd_ by local name and namespace, then descends through the
        /// remaining names. Example: names "a", "b", "c" look up a in xsd_.Elements, then resolve b
        /// beneath a and c beneath b. A null or empty name list, or no top-level match, yields
        /// null; Elements is populated only once the schema is compiled.
        /// </summary>
        public static XXmlSchemaElement GetSchemaElement2(System.Xml.Schema.XmlSchema xsd_, string sNameSpace_, params string[] saElementNames_)
        {
            if (saElementNames_ == null)
            {
                return null;
            }
            if (saElementNames_.Length < 1)
            {
                return null;
            }

            XmlQualifiedName qn = new XmlQualifiedName(saElementNames_[0], sNameSpace_);
            System.Xml.Schema.XmlSchemaElement sel = (xsd_.Elements[qn] as System.Xml.Schema.XmlSchemaElement);
            if (sel == null) return null;

            XXmlSchemaElement xsel = new XXmlSchemaElement(sel);

            if (saElementNames_.Length == 1)
            {
                return xsel;
            }

            // Drops the name already resolved and passes the rest on; each remaining entry may
            // itself be a slash-separated path.
            string[] saTmp = new string[saElementNames_.Length - 1];
            System.Array.Copy(saElementNames_, 1, saTmp, 0, saElementNames_.Length - 1);

            return xsel.GetSubSchemaElement2(saTmp);
        }

        /// <summary>
        /// 内部のスキーマ要素を取得する。
        /// </summary>
        public System.Xml.Schema.XmlSchemaElement GetSubSchemaElement(string sElementNamePath)
        {
            // Each slash-separated segment is matched against the current element's sequence or
            // choice items by the prefixed Name, so segments carry prefixes except in the jmp20
            // namespace. Example: "a/b" finds a among this element's items, then b among a's
            // items.
            string[] saPathName = sElementNamePath.Split(new char[] { '/' });

            XXmlSchemaElement s = this;
            foreach (string sElementName in saPathName)
            {
                System.Xml.Schema.XmlSchemaObjectCollection xoc = s.SchemaItems;
                System.Xml.Schema.XmlSchemaElement xse = null;
                XXmlSchemaElement sesel = null;

                // A direct element item matches by name; a choice item is searched one level deep
                // for a matching member. Other particles, such as nested sequences, are passed
                // over.
                foreach (System.Xml.Schema.XmlSchemaObject xo in xoc)
                {
                    xse = (xo as System.Xml.Schema.XmlSchemaElement);
                    // Built for every item, but used only in the non-choice branch after the null
                    // check.
                    sesel = new XXmlSchemaElement(xse);

                    if (xo is System.Xml.Schema.XmlSchemaChoice)
                    {
                        bool bAct = false;
                        System.Xml.Schema.XmlSchemaChoice xh = (System.Xml.Schema.XmlSchemaChoice)xo;
                        foreach (System.Xml.Schema.XmlSchemaObject xo2 in xh.Items)
                        {
                            xse = (xo2 as System.Xml.Schema.XmlSchemaElement);
                            XXmlSchemaElement sesel2 = new XXmlSchemaElement(xse);
                            if (xse != null && sesel2.Name == sElementName)
                            {
                                bAct = true;
                                break;
                            }
                        }
                        // Leaving here keeps xse set to the matching choice member.
                        if (bAct) break;
                    }
                    else
                    {
                        if (xse != null && sesel.Name == sElementName)
                        {
                            break;
                        }
                    }
                    // Reset so that xse is non-null after the loop only when a break found a
                    // match.
                    xse = null;
                }
                // A missing segment ends the walk and the whole lookup returns null.
                if (xse == null)
                {
                    s = null;
                    break;
                }
                s = new XXmlSchemaElement(xse);
            }
            if (s == null) return null;
            return s.SchemaElement;
        }

        /// <summary>
        /// 内部のスキーマ要素を取得する。
        /// </summary>
        public System.Xml.Schema.XmlSchemaElement GetSubSchemaElement(string[] saElementNames)
        {
            // Resolves each entry from the element found by the previous one, so entries may be
            // single names or slash paths; the first failure returns null, and an empty array also
            // returns null.
            System.Xml.Schema.XmlSchemaElement ele = null;
            XXmlSchemaElement s = this;

            foreach (string sElementName in saElementNames)
            {
                ele = s.GetSubSchemaElement(sElementName);
                if (ele == null) return null;
                s = new XXmlSchemaElement(ele);
            }

            return ele;
        }

        /// <summary>
        /// 内部のスキーマ要素を取得する。
        /// </summary>
        public XXmlSchemaElement GetSubSchemaElement2(params string[] saElementNames)
        {
            // Same lookup as GetSubSchemaElement, wrapped in a new instance, or null when nothing
            // matched.
            System.Xml.Schema.XmlSchemaElement xse = this.GetSubSchemaElement(saElementNames);
            XXmlSchemaElement sel = null;
            if (xse != null)
            {
                sel = new XXmlSchemaElement(xse);
            }
            return sel;
        }
        /// <summary>
        /// 内部のスキーマ要素を取得する。
        /// </summary>
        public XXmlSchemaElement GetSubSchemaElement2(string sElementName)
        {
            System.Xml.Schema.XmlSchemaElement xse = this.GetSubSchemaElement(sElementName);
            XXmlSchemaElement sel = null;
            if (xse != null)
            {
                sel = new XXmlSchemaElement(xse);
            }
            return sel;
        }

        /// <summary>
        /// 子要素を1つも所持していないかつ、出現回数がiMinOcc以上の要素を取得する。
        /// </summary>
        /// <param name="iMinOcc">出現回数を指定してください</param>
        /// <returns></returns>
        public XXmlSchemaElement[] GetSubSchemaElement2FromMinOcc(int iMinOcc)
        {
            // Collects depth first, in schema order, every reachable element without sequence or
            // choice items whose MinOccurs is at least iMinOcc; this element itself is returned
            // when it has no such items. Example: with iMinOcc 1 a leaf with minOccurs 0 is left
            // out and one with minOccurs 1 is kept.
            ArrayList al = new ArrayList();
            GetSubSchemaElement2FromMinOcc(iMinOcc, al);
            return (XXmlSchemaElement[])al.ToArray(
                                                    typeof(XXmlSchemaElement));
        }
        private void GetSubSchemaElement2FromMinOcc(int iMinOcc, ArrayList al_)
        {
            // Elements that have items are never added themselves; only their direct element items
            // are recursed into, so members of a nested choice or sequence item are not reached.
            if (this.SchemaItems != null
                    && this.SchemaItems.Count > 0)
            {
                foreach (System.Xml.Schema.XmlSchemaObject xo in this.SchemaItems)
                {
                    System.Xml.Schema.XmlSchemaElement xe = xo as System.Xml.Schema.XmlSchemaElement;
                    if (xe != null)
                    {
                        XXmlSchemaElement xse = new XXmlSchemaElement(xe);
                        xse.GetSubSchemaElement2FromMinOcc(iMinOcc, al_);
                    }
                }
            }
            else if (this.SchemaElement.MinOccurs >= iMinOcc)
            {
                al_.Add(this);
            }
        }
        #endregion

        #region ◆XMLスキーマ Facet客体文字列
        /// <summary>
        /// SchemaSimpleType->RestrictionのEnumerationFacetを文字列配列として取得する
        /// </summary>
        /// <returns>SchemaSimpleTypeがNULLならNULL</returns>
        public string[] GetEnumerationFacet()
        {
            // Null when the type is not simple or its content is not a restriction; otherwise the
            // enumeration values in facet order, skipping other facets such as pattern or length.
            if (this.SchemaSimpleType == null) return null;
            XmlSchemaSimpleTypeRestriction ssTypeRestriction = this.SchemaSimpleType.Content as XmlSchemaSimpleTypeRestriction;

            if (ssTypeRestriction == null) return null;

            StringCollection sc = new StringCollection();
            foreach (XmlSchemaObject xso in ssTypeRestriction.Facets)
            {
                XmlSchemaEnumerationFacet e = xso as XmlSchemaEnumerationFacet;
                if (e != null)
                {
                    sc.Add(e.Value);
                }
            }
            return BZ.Text.XString.ToArray(sc);
        }

        internal string[] GetEnumDisplays()
        {
            string[] sDisplays = null;
            // CSV display names take precedence; when the file is missing or has no line with two
            // fields, the schema's enumeration values are used instead, and these may be null.
            if (this.SchemaSimpleType != null)
            {
                //csv
                BZ.Tool.PairString[] ccPss = this.GetEnumPairsFromCsv();
                if (ccPss.Length >= 1)
                {
                    sDisplays = new string[ccPss.Length];
                    int i = 0;
                    foreach (BZ.Tool.PairString code in ccPss)
                    {
                        // Display text is each pair's first value, the same value
                        // GetEnumInfoFromCsv uses as key.
                        sDisplays[i] = code.first;
                        i++;
                    }
                }
            }

            if (sDisplays == null)
            {
                return GetEnumerationFacet();
            }
            return sDisplays;
        }
        /// <summary>
        /// コードから列挙文字列を求める。
        /// </summary>
        /// <param name="sCode"></param>
        /// <returns></returns>
        internal string GetEnumDisplayFromCode(string sCode)
        {
            if (this.SchemaSimpleType == null)
            {
                return sCode;
            }

            // Reverse lookup by scanning values; with no CSV file the table is empty and the code
            // comes back unchanged. When several display names share one code, the one returned
            // follows Hashtable enumeration order.
            System.Collections.Hashtable ht = this.GetEnumInfoFromCsv();
            foreach (string key in ht.Keys)
            {
                if ((string)ht[key] == sCode)
                {
                    return key;
                }
            }

            return sCode;
        }
        /// <summary>
        /// 列挙文字列からコードを求める。
        /// </summary>
        /// <param name="sDisplayName"></param>
        /// <returns></returns>
        internal string GetCodeFromEnumDisplay(string sDisplayName)
        {
            if (this.SchemaSimpleType == null)
            {
                return sDisplayName;
            }

            Hashtable ht = this.GetEnumInfoFromCsv();
            // An unknown display name, or an absent CSV, returns the input as it is, so a value
            // that is already a code passes through unchanged.
            if (!ht.ContainsKey(sDisplayName)) return sDisplayName;
            return (string)ht[sDisplayName];
        }
        private System.Collections.Hashtable GetEnumInfoFromCsv()
        {
            BZ.Tool.PairString[] ccPss = this.GetEnumPairsFromCsv();

            // Keys are the pairs' first values and values their second; Hashtable.Add throws if
            // the CSV repeats a first value.
            System.Collections.Hashtable ht = new Hashtable();
            foreach (BZ.Tool.PairString pair in ccPss)
            {
                ht.Add(pair.first, pair.second);
            }
            return ht;
        }
        private BZ.Tool.PairString[] GetEnumPairsFromCsv()
        {
            ArrayList al = new ArrayList();
            if (this.SchemaSimpleType != null)
            {
                //csv
                string sName = this.SchemaSimpleType.Name;
                // The file sits at StartupPath\CODE\ followed by the simple type's name and .csv,
                // read as Shift-JIS. Example: a simple type named T is read from the startup
                // folder's CODE\T.csv.
                string sStrtUp = System.Windows.Forms.Application.StartupPath;
                string sFilePath = sStrtUp + "\\CODE\\" + sName + ".csv";
                if (File.Exists(sFilePath))
                {
                    using (StreamReader sr = new StreamReader(sFilePath, Encoding.GetEncoding("shift-jis")))
                    {
                        string l = null;
                        BZ.Tool.PairString ps;
                        while ((l = sr.ReadLine()) != null)
                        {
                            string[] ss = BZ.Text.XString.SplitCsv(l);
                            // Lines with fewer than two fields are skipped; the pair is built from
                            // the second column, then the first, and any further columns are
                            // ignored.
                            if (ss.Length > 1)
                            {
                                ps = new BZ.Tool.PairString(ss[1], ss[0]);
                                al.Add(ps);
                            }
                        }
                    }
                }
            }
            // An absent file or a non-simple type yields an empty array, not null.
            return (BZ.Tool.PairString[])al.ToArray(typeof(BZ.Tool.PairString));
        }
        #endregion
    }
}
