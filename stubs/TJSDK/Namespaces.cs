// Stand-in for the maker's SDK: Launch.cs and init.cs import these namespaces and call nothing in
// them; a namespace exists only with a type in it, so each holds one empty internal class.
namespace TJPopupWindow { internal static class Namespace { } }
namespace TJADS { internal static class Namespace { } }
namespace TJ.SDK { internal static class Namespace { } }
namespace TJ.AD { internal static class Namespace { } }
namespace TJ.IAP.Extension { internal static class Namespace { } }
namespace TJ.DevEvent { internal static class Namespace { } }
namespace TJ.APP.Extension { internal static class Namespace { } }
namespace TJ.Share { internal static class Namespace { } }
namespace TJ.Share.Extension { internal static class Namespace { } }
namespace TJ.Log { internal static class Namespace { } }
namespace TJ.Log.Extension { internal static class Namespace { } }
