/*
 * Builds the main window in code: a top-docked banner whose gradient colours come from settings,
 * and a menu whose items close the form, open dialogs or call helpers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrabeRen.Properties;
using DalsaRel.Controls;
using HelperClasses;

namespace BrabeRen.UI.Forms
{
    public class MainForm : Form
    {
        private MenuStrip mnuMain;
        private Banner banner;

        public MainForm()
        {
            InitializeComponent();
        }

        #region Events
        private void mnuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mnuProjects_Click(object sender, EventArgs e)
        {
            // ShowDialog does not dispose the form when it closes, so the using block does.
            using (Projects projects = new Projects())
            {
                projects.ShowDialog(this);
            }
        }

        private void mnuCompact_Click(object sender, EventArgs e)
        {
            AccessDatabase.CompactAccessDB();
        }

        private void mnuHelp_Click(object sender, EventArgs e)
        {
            new ShowHelp().DisplayHelp(this);
        }

        private void mnuCheckUpdates_Click(object sender, EventArgs e)
        {
            new CheckUpdates().RunCheck("BrabeRen", "http://www.product-vendor.example");
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The banner is added to Controls before mnuMain, and WinForms docks the last-added
        /// control first. The menu therefore takes the top edge and the banner sits below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.mnuMain = new MenuStrip();
            this.banner = new Banner();
            ToolStripMenuItem mnuFile = new ToolStripMenuItem("&File");
            ToolStripMenuItem mnuMaintain = new ToolStripMenuItem("&Maintain");
            ToolStripMenuItem mnuTools = new ToolStripMenuItem("&Tools");
            ToolStripMenuItem mnuHelpMenu = new ToolStripMenuItem("&Help");
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            mnuFile.DropDownItems.Add("E&xit", null, this.mnuExit_Click);
            mnuMaintain.DropDownItems.Add("&Projects...", null, this.mnuProjects_Click);
            mnuTools.DropDownItems.Add("&Compact and Repair Database", null, this.mnuCompact_Click);
            mnuHelpMenu.DropDownItems.Add("&Help", null, this.mnuHelp_Click);
            mnuHelpMenu.DropDownItems.Add("Check for &Updates", null, this.mnuCheckUpdates_Click);
            this.mnuMain.Items.AddRange(new ToolStripItem[] { mnuFile, mnuMaintain, mnuTools, mnuHelpMenu });
            this.mnuMain.Name = "mnuMain";
            // 
            // banner
            // 
            this.banner.Dock = DockStyle.Top;
            this.banner.StartColor = Settings.Default.BannerBack;
            this.banner.EndColor = Settings.Default.BannerSubBack;
            this.banner.Name = "banner";
            // 
            // MainForm
            // 
            this.ClientSize = new Size(800, 500);
            this.Controls.Add(this.banner);
            this.Controls.Add(this.mnuMain);
            this.MainMenuStrip = this.mnuMain;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Settings.Default.TitleBarText;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
