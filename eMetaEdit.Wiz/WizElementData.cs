/*
 * Holds named values collected by wizard pages in a private hashtable, and every collection member
 * and the name indexer forward straight to that table.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace eMetaEdit.Wiz
{	
    public class WizElementData : ICollection
    {
        private Hashtable _hs = new Hashtable(); //保存する要素のリスト

        //コンストラクタ
        public WizElementData()
        {
        }
        //要素の追加
        public void Add(string sName, Object obj)
        {
            // Hashtable.Add throws on a null name or on a name already stored, so each name can be
            // added once only.
            _hs.Add(sName, obj);
        }
        //コレクションにコピー
        public void CopyTo(System.Array array, int index)
        {
            _hs.CopyTo(array, index);
        }
        //要素数
        public int Count
        {
            get
            {
                return _hs.Count;
            }
        }
        //コレクションが同期されているか
        public bool IsSynchronized
        {
            get
            {
                return _hs.IsSynchronized;
            }
        }
        //オブジェクトの取得
        public object SyncRoot
        {
            get
            {
                return _hs.SyncRoot;
            }
        }
        //インデックス
        public object this[string sElementName]
        {
            get
            {
                // A missing name returns null rather than throwing, and there is no setter to
                // replace a value.
                return _hs[sElementName];
            }
        }
        //列挙子の取得
        public IEnumerator GetEnumerator()
        {
            // Items come out as DictionaryEntry pairs in hashtable order, not in the order they
            // were added.
            return _hs.GetEnumerator();
        }
    }
}
