using System.Drawing;

namespace ApplicationIcon
{
    public enum IconSize
    {
        Small,
        Large
    }

    /// <summary>
    /// Returns the icon the system associates with a file: 16x16 for Small, 32x32 for Large.
    /// </summary>
    public static class IconExtractor
    {
        public static Icon GetFileIcon(string path, IconSize size)
        {
            int pixels = size == IconSize.Small ? 16 : 32;
            using (Icon icon = Icon.ExtractAssociatedIcon(path))
            using (Bitmap bitmap = new Bitmap(icon.ToBitmap(), pixels, pixels))
            {
                return Icon.FromHandle(bitmap.GetHicon());
            }
        }
    }
}
