// Stand-in for the InfrAssist helper library (Infragistics helpers of the program's maker).
// Program 1's EmeDoc.cs only imports the namespace and uses nothing from it; one type lets the using resolve.
namespace InfrAssist {
internal static class NamespaceMarker { }
}
