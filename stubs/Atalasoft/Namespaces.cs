// Part of the imaging SDK replacement: namespaces the program only names in using directives
// (no type of theirs is used); each needs one type to exist.
namespace Atalasoft.DotImage.PdfInternal { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Imaging.DocumentTools { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Imaging.ImagingEffects { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Imaging.Printing { internal static class NamespacePlaceholder { } }
namespace Atalasoft.Utils { internal static class NamespacePlaceholder { } }
