// Stand-in for the third-party glass button control: a plain Button that keeps the glow and
// border colours the forms set, without drawing the glass effect.
using System.Drawing;
using System.Windows.Forms;

namespace Glass
{
    public class GlassButton : Button
    {
        public Color GlowColor { get; set; }

        public Color InnerBorderColor { get; set; }

        public Color OuterBorderColor { get; set; }
    }
}
