using System.Windows.Forms;

namespace Compact
{
    public class CustomTabControl : TabControl
    {
        // Under Mono the tab row is measured only once the handle exists, so without it the pages
        // first take the full height and the controls anchored to their bottom come out short.
        public CustomTabControl()
        {
            CreateHandle();
        }
    }
}
