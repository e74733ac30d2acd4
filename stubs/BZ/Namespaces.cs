// Stand-in for the BZ helper library: namespaces that eMetaEdit and eMetaEdit2 only import
// (`using`) and take nothing from. A namespace of another assembly needs one type for the using to
// resolve; an internal one clashes with nothing.
namespace BZ.Xml { internal static class NamespaceMarker { } }
namespace BZ.Xml.Tool { internal static class NamespaceMarker { } }
namespace BZ.Xml.Xsd { internal static class NamespaceMarker { } }
namespace BZ.Collections { internal static class NamespaceMarker { } }
namespace BZ.Data { internal static class NamespaceMarker { } }
namespace BZ.Drawing { internal static class NamespaceMarker { } }
