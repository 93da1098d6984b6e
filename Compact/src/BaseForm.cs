/*
 * Shared Form subclass that every dialog here derives from; it adds no members.
 */
using System.Windows.Forms;

namespace Compact
{
    public class BaseForm : Form
    {
    }
}
