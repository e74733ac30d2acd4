/*
 * Holds one XML file read from disk and makes it editable by path: Load parses the file into an
 * XmlDocument and keeps its location, GetPath lists indexed paths to the elements holding text,
 * GetElement looks up one such path, and Save writes the document under the same file name into
 * another folder. Until Load runs, Save does nothing and both query methods return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Collections.Specialized;

namespace eMetaEdit2
{
	/// <summary>
	/// Xml文件
	/// </summary>
	class XmlFileItem
	{
        /// <summary>
        /// 文件名称
        /// </summary>
        public string Name
        {
            get
            {
                FileInfo fi = new FileInfo(_sFile);
                return fi.Name;
            }
        }

        public XmlDocument XmlDocumen
        {
            get { return _doc; }
        }

        public void Load(string sFile)
        {
            _sFile = sFile;
            this._doc = new XmlDocument();
            this._doc.Load(sFile);
        }

        public void Save(DirectoryInfo di)
        {
            if (this._doc == null)
            {
                return;
            }
            // Only the file name from the loaded path is kept, so the copy lands directly in di
            // under its original name.
            string sDest = di.FullName + "\\" + this.Name;
            this._doc.Save(sDest);
        }

        public string[] GetPath()
        {
            if (this._doc == null)
            {
                return null;
            }
            if (this._doc.DocumentElement == null)
            {
                return null;
            }
            StringCollection vString = new StringCollection();
            // The root step carries no index, so the paths look like /root/item[1]/name[1].
            string sRootName = "/" + _doc.DocumentElement.Name;
            CreatePath(_doc.DocumentElement, sRootName, vString);
            string[] s = new string[vString.Count];
            vString.CopyTo(s, 0);
            return s;
        }

        public XmlElement GetElement(string sPath)
        {
            if (this._doc == null)
            {
                return null;
            }
            if (this._doc.DocumentElement == null)
            {
                return null;
            }
            // The path is evaluated as XPath with the shared namespace manager, and a match that
            // is not an element yields null.
            XmlNode pENode = this._doc.SelectSingleNode(sPath, MainDoc.Doc.NamespaceManager);
            return pENode as XmlElement;
        }

        /// <summary>
        /// Adds s_ once for each text child, so an element whose text is split around other nodes
        /// is listed more than once. Elements without text are not listed but are still walked; for
        /// &lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;b&gt;y&lt;/b&gt;&lt;/a&gt; the result is /a/b[1] and
        /// /a/b[2].
        /// </summary>
        private void CreatePath(XmlNode n_, string s_, StringCollection sc_)
        {
            if (!n_.HasChildNodes)
            {
                return;
            }
            // The counts are fresh on each call, so indices restart under every parent.
            System.Collections.Hashtable vHT = new System.Collections.Hashtable();
            foreach (XmlNode pNode in n_.ChildNodes)
            {
                if (pNode is XmlText)
                {
                    if (pNode.ParentNode is XmlElement)
                    {
						sc_.Add(s_); 
                    }
                }
                else if (pNode is XmlElement)
                {
                    string sLocalPath = pNode.Name;
                    if (!vHT.ContainsKey(sLocalPath))
                    {
                        vHT[sLocalPath] = 0;
                    }
                    vHT[sLocalPath] = (int)vHT[sLocalPath] + 1;
                    // Indices count siblings with the same qualified name and start at 1, so the
                    // second <b> under /a yields /a/b[2]; the path uses that name too, prefix
                    // included, as the root step does.
                    string sLocalName = s_ + "/" + pNode.Name + "[" + vHT[sLocalPath] + "]";
                    CreatePath(pNode, sLocalName, sc_);
                }
            }
        }

        XmlDocument _doc = null;


        private string _sFile = null;
    }
}
