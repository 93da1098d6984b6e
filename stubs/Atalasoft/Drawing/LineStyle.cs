// Part of the replacement for the imaging SDK: the dash style of the selection rectangle's pen.
namespace Atalasoft.Imaging.Drawing
{
    public enum LineStyle
    {
        CustomDash
    }
}
