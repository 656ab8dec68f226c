// Stands in for Aspose.Email namespaces that the program imports but uses nothing from.
namespace Aspose.Email.Mail { internal static class NamespaceMarker { } }
namespace Aspose.Email.Exchange { internal static class NamespaceMarker { } }
namespace Aspose.Email.PST { internal static class NamespaceMarker { } }
namespace Aspose.Email.MIME { internal static class NamespaceMarker { } }
namespace Aspose.Email.Clients.Pop3 { internal static class NamespaceMarker { } }
namespace Aspose.Email.Clients.Exchange { internal static class NamespaceMarker { } }
namespace Aspose.Email.Clients.Exchange.WebService { internal static class NamespaceMarker { } }
