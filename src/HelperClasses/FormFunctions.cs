/*
 * Sizes a form to a percentage of the screen's working area and centers it within that size.
 */
using System.Windows.Forms;
using System.Drawing;

namespace HelperClasses
{
    public static class FormFunctions
    {
        public static void SetFormSize(Form frm, int widthPercent, int heightPercent)
        {
            int width = 0;
            int height = 0;
            int top = 0;
            int left = 0;
            Rectangle workingRectangle = new Rectangle();
            try
            {
                workingRectangle = Screen.GetWorkingArea(workingRectangle);
                // Integer math truncates: a 1920 x 1040 working area at 50% and 80% gives a 960 x
                // 832 form placed at left 480 and top 104.
                width = (workingRectangle.Width * widthPercent) / 100;
                height = (workingRectangle.Height * heightPercent) / 100;
                top = (workingRectangle.Height - height) / 2;
                left = (workingRectangle.Width - width) / 2;
                // Layout is suspended around SetBounds and resumed in finally, so it is restored
                // even if SetBounds throws.
                frm.SuspendLayout();
                frm.SetBounds(left, top, width, height);
            }
            catch
            {
                throw;
            }
            finally
            {
                frm.ResumeLayout();
            }
        }
    }
}
