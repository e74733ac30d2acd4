// Stand-in for the BZ helper library (namespace BZ.Draw). eMetaEdit2's MainDoc creates an XPoints
// (a point list) and never uses it, so only the constructor is needed.
namespace BZ.Draw {
public class XPoints {
    public XPoints() { }
}
}
