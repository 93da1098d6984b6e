// Part of the imaging SDK replacement: namespaces the program only names in using directives
// (no type of theirs is used); each needs one type to exist.
namespace Atalasoft.Imaging.Annotate.Designer { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Imaging.Annotate.Interactive { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Imaging.ImageProcessing.Adjustments { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Imaging.ImageProcessing.Color { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Imaging.ImageProcessing.Conversion { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Imaging.ImageProcessing.Correction { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Imaging.Printing { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Imaging.WinControls.Tools { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Utils { internal static class NamespacePlaceholder { } }
