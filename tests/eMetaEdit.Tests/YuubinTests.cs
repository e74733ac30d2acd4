/*
 * Builds a small postal-code table in a temporary SQLite file, then checks Yuubin's two lookups
 * against it: Do yields one prefecture and city or false with both outputs null, and GetCitys
 * yields every row for a code or null when none match.
 */
using System;
using System.IO;
using ELDAVEL.Yuubin;
using Mono.Data.Sqlite;
using Xunit;

namespace eMetaEdit.Tests {
public class YuubinTests : IDisposable {
    /// <summary>
    /// A fresh name per test instance keeps tests from sharing a file; Dispose deletes it.
    /// </summary>
    readonly string _file = Path.Combine(Path.GetTempPath(), "yuubin_" + Guid.NewGuid().ToString("N") + ".mdb");
    readonly string _cnn;

    public YuubinTests()
    {
        using (SqliteConnection c = new SqliteConnection("Data Source=" + _file)) {
            c.Open();
            // Code 4980000 has two rows so GetCitys has more than one match; 1000001 has none.
            using (SqliteCommand cmd = new SqliteCommand(
                "CREATE TABLE 郵便番号 (郵便番号 TEXT, 都道府県 TEXT, 市町村 TEXT);" +
                "INSERT INTO 郵便番号 VALUES ('3050811', '茨城県', 'つくば市');" +
                "INSERT INTO 郵便番号 VALUES ('4980000', '愛知県', '弥富市');" +
                "INSERT INTO 郵便番号 VALUES ('4980000', '三重県', '桑名郡木曽岬町');", c))
                cmd.ExecuteNonQuery();
        }
        // Yuubin gets this connection string, not the one that built the file.
        _cnn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _file;
    }

    public void Dispose() { File.Delete(_file); }

    [Fact]
    public void Do_FindsPrefectureAndCity_OrNothing()
    {
        string ken, shi;
        Assert.True(Yuubin.Do(_cnn, "3050811", out ken, out shi));
        Assert.Equal("茨城県", ken);
        Assert.Equal("つくば市", shi);

        Assert.False(Yuubin.Do(_cnn, "1000001", out ken, out shi));
        Assert.Null(ken);
        Assert.Null(shi);
    }

    [Fact]
    public void GetCitys_ReturnsEveryRow_OrNull()
    {
        Yuubin.Record[] r = Yuubin.GetCitys(_cnn, "4980000");
        Assert.Equal(2, r.Length);
        // The expected order is the order of insertion.
        Assert.Equal(new[] { "愛知県", "三重県" }, Array.ConvertAll(r, x => x.Ken));
        Assert.Equal(new[] { "弥富市", "桑名郡木曽岬町" }, Array.ConvertAll(r, x => x.Shi));
        Assert.All(r, x => Assert.Equal("4980000", x.PostCode));

        Assert.Null(Yuubin.GetCitys(_cnn, "1000001"));
    }
}
}
