/*
 * Looks up prefecture and city names for a postal code in an OLE DB table with a parameterized
 * query. Do returns the first matching row through out parameters and a success flag, while
 * GetCitys collects every matching row into Record values. Each call opens and disposes its own
 * connection, so calls share no state.
 */
using System;
using System.Collections;
using System.Data.OleDb;

namespace ELDAVEL.Yuubin {
public class Yuubin {
    public const string TBL_YUUBIN = "郵便番号";
    public const string FLD_POSTCODE = "郵便番号";
    public const string FLD_PREFECTURES = "都道府県";
    public const string FLD_CITY = "市町村";

    public static bool Do(string sCnn, string sBangou, out string sKen, out string sShi)
    {
        bool bResult = false;

        sKen = null;
        sShi = null;
        using (OleDbConnection cnn = new OleDbConnection(sCnn)) {
            cnn.Open();
            // OLE DB binds the ? placeholder by position, so the parameter name given below plays
            // no part in matching.
            string sql = String.Format("SELECT [{0}],[{1}] FROM {2} WHERE [{3}]=?",
                FLD_PREFECTURES, FLD_CITY, TBL_YUUBIN, FLD_POSTCODE);
            using (OleDbCommand cmd = new OleDbCommand(sql, cnn)) {
                // A null code is sent as an empty string rather than as a null parameter value.
                cmd.Parameters.AddWithValue("@PostCode", sBangou ?? String.Empty);
                OleDbDataReader rdr = cmd.ExecuteReader();
                // Only the first row is read. With no match, both outs stay null and false is
                // returned.
                if (rdr.Read()) {
                    sKen = rdr[0].ToString();
                    sShi = rdr[1].ToString();
                    bResult = true;
                }
            }
        }
        return bResult;
    }

    public struct Record {
        public string PostCode;
        public string Ken;
        public string Shi;
    }
    public static Record[] GetCitys(string sCnn, string sPostCode)
    {
        ArrayList al = new ArrayList();

        using (OleDbConnection cnn = new OleDbConnection(sCnn)) {
            cnn.Open();
            string sql = String.Format("SELECT [{0}],[{1}] FROM {2} WHERE [{3}]=?",
                FLD_PREFECTURES, FLD_CITY, TBL_YUUBIN, FLD_POSTCODE);
            using (OleDbCommand cmd = new OleDbCommand(sql, cnn)) {
                cmd.Parameters.AddWithValue("@PostCode", sPostCode ?? String.Empty);
                OleDbDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read()) {
                    Record r;
                    // PostCode repeats the argument because the query selects only the two name
                    // columns.
                    r.PostCode = sPostCode;
                    r.Ken= rdr[0].ToString();
                    r.Shi = rdr[1].ToString();
                    al.Add(r);
                }
            }
        }
        // No match yields null rather than an empty array, so callers must check for null.
        if (al.Count > 0) {
             Record[] ar = new Record[al.Count];
            al.CopyTo(ar, 0);
            return ar;
        } else
            return null;
    }
}
} // end of namespace ELDAVEL.Yuubin
