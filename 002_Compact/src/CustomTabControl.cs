using System.Windows.Forms;

namespace Compact
{
    public class CustomTabControl : TabControl
    {
    }
}
