using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BrabeRen.Tests
{
    /// <summary>
    /// Closes the message boxes that an action shows, as a user would, so that a test does not wait
    /// on one under Xvfb.
    /// </summary>
    static class MessageBoxes
    {
        /// <summary>Runs the action and gives the captions of the message boxes it showed.</summary>
        public static List<string> Closed(Action action)
        {
            List<string> captions = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return captions;
        }
    }
}
