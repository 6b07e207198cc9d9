/*
 * Edits the ProjectEntity passed in, in place. The constructor copies its fields into the
 * controls, and OK copies them back before validating. OK then saves the entity and sets
 * DialogResult.OK. Cancel closes through the button's DialogResult and writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrabeRen.BusinessEntities;
using BrabeRen.BusinessLogic;
using BrabeRen.Properties;
using HelperClasses;

namespace BrabeRen.UI.Forms
{
    /// <summary>
    /// Adds or edits a project. OK saves only a project that passes ProjectLogic.Validate.
    /// </summary>
    public class MaintainProject : Form
    {
        /// <summary>
        /// This is the caller's own object. Values written by OK stay in it even when validation
        /// fails and the user then cancels.
        /// </summary>
        ProjectEntity _project;

        private Label lblProjectName;
        private TextBox txtProjectName;
        private Label lblProjectCode;
        private TextBox txtProjectCode;
        private Label lblComments;
        private TextBox txtComments;
        private CheckBox chkInactive;
        private Button btnOK;
        private Button btnCancel;

        public MaintainProject(ProjectEntity project)
        {
            InitializeComponent();
            _project = project;
            txtProjectName.Text = project.ProjectName;
            txtProjectCode.Text = project.ProjectCode;
            txtComments.Text = project.Comments;
            chkInactive.Checked = project.Inactive;
        }

        #region Events
        private void btnOK_Click(object sender, EventArgs e)
        {
            ProjectLogic pl = new ProjectLogic();
            _project.ProjectName = txtProjectName.Text;
            _project.ProjectCode = txtProjectCode.Text;
            _project.Comments = txtComments.Text;
            _project.Inactive = chkInactive.Checked;

            string message = pl.Validate(_project);
            if (message.Length > 0)
            {
                // The dialog stays open so the user can correct the entry.
                MessageBox.Show(message, "Maintain Project", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Loaded projects come back Unchanged, which Save ignores, so the status is set here.
            _project.Status = _project.PrimaryId == 0 ? EditStatus.EStatus.Add : EditStatus.EStatus.Edit;
            pl.Save(_project);
            this.DialogResult = DialogResult.OK;
            Close();
        }
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblProjectName = new Label();
            this.txtProjectName = new TextBox();
            this.lblProjectCode = new Label();
            this.txtProjectCode = new TextBox();
            this.lblComments = new Label();
            this.txtComments = new TextBox();
            this.chkInactive = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblProjectName
            // 
            this.lblProjectName.Location = new Point(12, 15);
            this.lblProjectName.Size = new Size(90, 20);
            this.lblProjectName.Text = "Project Name";
            // 
            // txtProjectName
            // 
            this.txtProjectName.Location = new Point(110, 12);
            this.txtProjectName.Name = "txtProjectName";
            this.txtProjectName.Size = new Size(300, 20);
            this.txtProjectName.TabIndex = 0;
            // 
            // lblProjectCode
            // 
            this.lblProjectCode.Location = new Point(12, 41);
            this.lblProjectCode.Size = new Size(90, 20);
            this.lblProjectCode.Text = "Project Code";
            // 
            // txtProjectCode
            // 
            this.txtProjectCode.Location = new Point(110, 38);
            this.txtProjectCode.Name = "txtProjectCode";
            this.txtProjectCode.Size = new Size(150, 20);
            this.txtProjectCode.TabIndex = 1;
            // 
            // lblComments
            // 
            this.lblComments.Location = new Point(12, 67);
            this.lblComments.Size = new Size(90, 20);
            this.lblComments.Text = "Comments";
            // 
            // txtComments
            // 
            this.txtComments.Location = new Point(110, 64);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new Size(300, 80);
            this.txtComments.TabIndex = 2;
            // 
            // chkInactive
            // 
            this.chkInactive.Location = new Point(110, 150);
            this.chkInactive.Name = "chkInactive";
            this.chkInactive.Size = new Size(100, 20);
            this.chkInactive.TabIndex = 3;
            this.chkInactive.Text = "Inactive";
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(264, 180);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(69, 26);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(341, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(69, 26);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            // 
            // MaintainProject
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(422, 218);
            this.Controls.Add(this.lblProjectName);
            this.Controls.Add(this.txtProjectName);
            this.Controls.Add(this.lblProjectCode);
            this.Controls.Add(this.txtProjectCode);
            this.Controls.Add(this.lblComments);
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.chkInactive);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MaintainProject";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Settings.Default.TitleBarText;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
