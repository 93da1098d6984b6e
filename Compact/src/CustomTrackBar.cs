/*
 * Plain TrackBar subclass that adds no behaviour of its own.
 */
using System.Windows.Forms;

namespace Compact
{
    public class CustomTrackBar : TrackBar
    {
    }
}
