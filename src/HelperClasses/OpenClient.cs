using System;
using System.Diagnostics;

namespace HelperClasses
{
    /// <summary>
    /// Hands a target such as a mailto: address to the desktop's opener; throws when it can't.
    /// </summary>
    public static class OpenClient
    {
        public static void Execute(string target)
        {
            // Shell execute of a URL fails under Mono, so other systems go through xdg-open.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Process.Start(target);
            }
            else
            {
                ProcessStartInfo info = new ProcessStartInfo("xdg-open", "\"" + target + "\"");
                info.UseShellExecute = false;
                Process.Start(info);
            }
        }
    }
}
