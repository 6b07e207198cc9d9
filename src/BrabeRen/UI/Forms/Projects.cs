/*
 * Lists projects in a read-only grid and lets the user add or edit one through a MaintainProject
 * dialog, or delete the selected one. Data comes from ProjectLogic.GetProjectsDataSet, and the
 * first table of that dataset is bound to the grid's designer-made columns. After each successful
 * add, edit or delete, the form reloads the dataset, rebinds the grid and sets a flag. On closing,
 * that flag becomes DialogResult Yes, otherwise No, so the caller can tell whether anything
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using BrabeRen.UI.Forms;
using BrabeRen.Properties;
using BrabeRen.BusinessEntities;
using BrabeRen.BusinessLogic;

namespace BrabeRen.UI.Forms
{
    public class Projects : Form
    {
        // Bitmaps, because Mono's image cell paints Image values only.
        Image _active = Resources.dummy.ToBitmap();
        Image _inactive = Resources.inactive.ToBitmap();
        ListSortDirection _sortDirection;
        DataSet _projects = new DataSet();
        /// <summary>
        /// Set only after a successful add, edit or delete, and read when the form closes.
        /// </summary>
        Boolean _refreshRequired;

        private IContainer components;
        private ImageList ilsIcons;
        private DataGridView dgvProjects;
        private Label lblInactive;
        private GroupBox groupBox1;
        private Button btnAdd;
        private Button btnClose;
        private Button btnEdit;
        private Panel pnlSubBanner;
        private Glass.GlassButton btnBanner;
        private Button btnDelete;
        private DataGridViewTextBoxColumn ProjectId;
        private DataGridViewImageColumn Image;
        private DataGridViewTextBoxColumn ProjectName;
        private DataGridViewTextBoxColumn ProjectCode;
        private DataGridViewTextBoxColumn Comments;
        private DataGridViewCheckBoxColumn Inactive;
        private DataGridViewTextBoxColumn Column1;

        public Projects()
        {
            // The grid and its columns must exist, and LoadProjects must fill _projects, before
            // FormatProjectGrid reads Tables[0].
            InitializeComponent();
            LoadProjects();
            FormatProjectGrid();
            global::HelperClasses.FormFunctions.SetFormSize(this, 95, 90);

        }

        #region Methods

        private void LoadProjects()
        {
            ProjectLogic pl = new ProjectLogic();
            // This replaces the dataset object, so the grid stays bound to the old table until
            // FormatProjectGrid rebinds it.
            _projects = pl.GetProjectsDataSet();
        }

        private void FormatProjectGrid()
        {
            // Only designer columns appear, each matched to data by DataPropertyName; Image and
            // Column1 have none, so they stay unbound.
            dgvProjects.AutoGenerateColumns = false;
            dgvProjects.DataSource = _projects.Tables[0];
            dgvProjects.AllowUserToResizeRows = false;
            dgvProjects.RowHeadersVisible = false;
            dgvProjects.Font = new Font("Tahoma", 8F);
            dgvProjects.RowTemplate.Height = 20;
            dgvProjects.GridColor = SystemColors.Control;
            dgvProjects.ScrollBars = ScrollBars.Both;
            // This overrides the designer's AllCellsExceptHeaders setting, so rows keep the
            // 20-pixel template height.
            dgvProjects.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgvProjects.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            // Rows start sorted by project name, ascending.
            dgvProjects.Sort(ProjectName, ListSortDirection.Ascending);
        }

        private void AddProject()
        {
            this.Cursor = Cursors.WaitCursor;
            ProjectEntity pe = new ProjectEntity();
            // An empty new entity is what sends MaintainProject into adding rather than editing.
            MaintainProject mp = new MaintainProject(pe);
            if (mp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                LoadProjects();
                FormatProjectGrid();
                _refreshRequired = true;
            }
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
            // disposed here.
            mp.Dispose();
            this.Cursor = Cursors.Default;
            // This runs even when the dialog was cancelled, re-sorting the existing rows by name.
            dgvProjects.Sort(ProjectName, _sortDirection);
        }

        private void EditProject()
        {
            // MultiSelect is off and selection is by full row, so at most one row is selected;
            // with none selected, nothing happens.
            if (dgvProjects.SelectedRows.Count > 0)
            {
                this.Cursor = Cursors.WaitCursor;
                ProjectLogic pl = new ProjectLogic();
                // The hidden ProjectId column is bound to PROJECT_ID, so its value must unbox to
                // int.
                ProjectEntity pe = pl.GetProject((int)dgvProjects.SelectedRows[0].Cells["ProjectId"].Value);
                MaintainProject mp = new MaintainProject(pe);
                if (mp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _refreshRequired = true;
                    LoadProjects();
                    FormatProjectGrid();
                }
                mp.Dispose();
                this.Cursor = Cursors.Default;
            }
        }

        private void DeleteProject()
        {
            if (dgvProjects.SelectedRows.Count > 0)
            {
                this.Cursor = Cursors.WaitCursor;
                // Both the lookup and the delete go through EllalioProjectLogic rather than
                // ProjectLogic.
                EllalioProjectLogic pl = new EllalioProjectLogic();
                ProjectEntity pe = pl.GetProject((int)dgvProjects.SelectedRows[0].Cells["ProjectId"].Value);

                // A false result leaves the grid and the flag unchanged and shows no message.
                if (pl.DeleteProject(pe))
                {
                    _refreshRequired = true;
                    LoadProjects();
                    FormatProjectGrid();
                    MessageBox.Show("The project was successfully deleted.", "Delete Project", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region Events
        private void btnAddProject_Click(object sender, EventArgs e)
        {
            AddProject();
        }

        private void btnEditProject_Click(object sender, EventArgs e)
        {
            EditProject();
        }

        private void dgvProjects_DoubleClick(object sender, EventArgs e)
        {
            EditProject();
        }

        private void dgvProjects_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Only the unbound Image column gets a value here; bound columns keep their data.
                if (dgvProjects.Columns[e.ColumnIndex].Name == "Image")
                {
                    Boolean isInactive = false;
                    // The cell's value is turned into a string and parsed. A bool true gives
                    // "True", so the row gets the inactive icon. A "1" or an empty string from
                    // DBNull fails to parse, so the row gets the active icon. A null value throws,
                    // the empty catch swallows it, and the cell keeps its value.
                    Boolean success = Boolean.TryParse(dgvProjects.Rows[e.RowIndex].Cells["Inactive"].Value.ToString(), out isInactive);
                    if (success)
                    {
                        if (!isInactive)
                        {
                            e.Value = _active;
                        }
                        else
                        {
                            e.Value = _inactive;
                            // Once any inactive row is formatted, the legend stays visible; no
                            // shown code hides it again.
                            lblInactive.Visible = true;
                        }

                    }
                    else
                    {
                        e.Value = _active;
                    }
                }
            }
            catch { }
        }
        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteProject();
        }

        private void Projects_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by button or by the title bar both pass through here, so the result always
            // reports whether data changed.
            if (_refreshRequired)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The grid is read-only with EditProgrammatically mode, and Inactive is hidden, mapping
        /// "1" and "0" to checked and unchecked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Projects));
            this.dgvProjects = new DataGridView();
            this.ProjectId = new DataGridViewTextBoxColumn();
            this.Image = new DataGridViewImageColumn();
            this.ProjectName = new DataGridViewTextBoxColumn();
            this.ProjectCode = new DataGridViewTextBoxColumn();
            this.Comments = new DataGridViewTextBoxColumn();
            this.Inactive = new DataGridViewCheckBoxColumn();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.ilsIcons = new ImageList(this.components);
            this.lblInactive = new Label();
            this.groupBox1 = new GroupBox();
            this.btnAdd = new Button();
            this.btnClose = new Button();
            this.btnEdit = new Button();
            this.pnlSubBanner = new Panel();
            this.btnDelete = new Button();
            this.btnBanner = new Glass.GlassButton();
            ((ISupportInitialize)(this.dgvProjects)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvProjects
            // 
            this.dgvProjects.AccessibleRole = AccessibleRole.None;
            this.dgvProjects.AllowDrop = true;
            this.dgvProjects.AllowUserToAddRows = false;
            this.dgvProjects.AllowUserToDeleteRows = false;
            this.dgvProjects.AllowUserToResizeRows = false;
            alternatingRowStyle.BackColor = Color.White;
            this.dgvProjects.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            this.dgvProjects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvProjects.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dgvProjects.BackgroundColor = Color.WhiteSmoke;
            this.dgvProjects.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProjects.Columns.AddRange(new DataGridViewColumn[] {
                this.ProjectId,
                this.Image,
                this.ProjectName,
                this.ProjectCode,
                this.Comments,
                this.Inactive,
                this.Column1});
            this.dgvProjects.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dgvProjects.Location = new Point(12, 55);
            this.dgvProjects.MultiSelect = false;
            this.dgvProjects.Name = "dgvProjects";
            this.dgvProjects.ReadOnly = true;
            this.dgvProjects.RowHeadersVisible = false;
            this.dgvProjects.RowTemplate.Height = 20;
            this.dgvProjects.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvProjects.Size = new Size(923, 560);
            this.dgvProjects.TabIndex = 0;
            this.dgvProjects.DoubleClick += new EventHandler(this.dgvProjects_DoubleClick);
            this.dgvProjects.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvProjects_CellFormatting);
            // 
            // ProjectId
            // 
            this.ProjectId.DataPropertyName = "PROJECT_ID";
            this.ProjectId.HeaderText = "ProjectId";
            this.ProjectId.Name = "ProjectId";
            this.ProjectId.ReadOnly = true;
            this.ProjectId.Visible = false;
            // 
            // Image
            // 
            this.Image.HeaderText = "";
            this.Image.Name = "Image";
            this.Image.ReadOnly = true;
            this.Image.Width = 20;
            // 
            // ProjectName
            // 
            this.ProjectName.DataPropertyName = "PROJECT_NAME";
            this.ProjectName.HeaderText = "Project Name";
            this.ProjectName.Name = "ProjectName";
            this.ProjectName.ReadOnly = true;
            this.ProjectName.Width = 250;
            // 
            // ProjectCode
            // 
            this.ProjectCode.DataPropertyName = "PROJECT_CODE";
            this.ProjectCode.HeaderText = "Project Code";
            this.ProjectCode.Name = "ProjectCode";
            this.ProjectCode.ReadOnly = true;
            // 
            // Comments
            // 
            this.Comments.DataPropertyName = "COMMENTS";
            this.Comments.HeaderText = "Comments";
            this.Comments.Name = "Comments";
            this.Comments.ReadOnly = true;
            this.Comments.Width = 800;
            // 
            // Inactive
            // 
            this.Inactive.DataPropertyName = "INACTIVE";
            this.Inactive.FalseValue = "0";
            this.Inactive.HeaderText = "Inactive";
            this.Inactive.Name = "Inactive";
            this.Inactive.ReadOnly = true;
            this.Inactive.TrueValue = "1";
            this.Inactive.Visible = false;
            this.Inactive.Width = 50;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 1000;
            // 
            // ilsIcons
            // 
            this.ilsIcons.ImageStream = ((ImageListStreamer)(resources.GetObject("ilsIcons.ImageStream")));
            this.ilsIcons.TransparentColor = Color.Transparent;
            this.ilsIcons.Images.SetKeyName(0, "preference.ico");
            this.ilsIcons.Images.SetKeyName(1, "21_16.ico");
            this.ilsIcons.Images.SetKeyName(2, "blue_diamond_WB.ico");
            // 
            // lblInactive
            // 
            this.lblInactive.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblInactive.Image = ((System.Drawing.Image)(resources.GetObject("lblInactive.Image")));
            this.lblInactive.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblInactive.Location = new Point(12, 639);
            this.lblInactive.Name = "lblInactive";
            this.lblInactive.Size = new Size(63, 23);
            this.lblInactive.TabIndex = 132;
            this.lblInactive.Text = "Inactive";
            this.lblInactive.TextAlign = ContentAlignment.MiddleRight;
            this.lblInactive.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.FlatStyle = FlatStyle.Flat;
            this.groupBox1.Location = new Point(-10, 626);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(986, 5);
            this.groupBox1.TabIndex = 131;
            this.groupBox1.TabStop = false;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAdd.Location = new Point(649, 637);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(69, 26);
            this.btnAdd.TabIndex = 183;
            this.btnAdd.Text = "&Add...";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAddProject_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(870, 637);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(65, 26);
            this.btnClose.TabIndex = 182;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnEdit.Location = new Point(724, 637);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(69, 26);
            this.btnEdit.TabIndex = 181;
            this.btnEdit.Text = "&Edit...";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new EventHandler(this.btnEditProject_Click);
            // 
            // pnlSubBanner
            // 
            this.pnlSubBanner.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlSubBanner.BackColor = Settings.Default.BannerSubBack;
            this.pnlSubBanner.BorderStyle = BorderStyle.FixedSingle;
            this.pnlSubBanner.DataBindings.Add(new Binding("BackColor", Settings.Default, "BannerSubBack", true, DataSourceUpdateMode.OnPropertyChanged));
            this.pnlSubBanner.Location = new Point(-4, 32);
            this.pnlSubBanner.Name = "pnlSubBanner";
            this.pnlSubBanner.Size = new Size(958, 4);
            this.pnlSubBanner.TabIndex = 199;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnDelete.Location = new Point(799, 637);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(65, 26);
            this.btnDelete.TabIndex = 200;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnBanner
            // 
            this.btnBanner.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnBanner.BackColor = Settings.Default.BannerBack;
            this.btnBanner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBanner.BackgroundImage")));
            this.btnBanner.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnBanner.DataBindings.Add(new Binding("BackColor", Settings.Default, "BannerBack", true, DataSourceUpdateMode.OnPropertyChanged));
            this.btnBanner.DataBindings.Add(new Binding("ForeColor", Settings.Default, "BannerFore", true, DataSourceUpdateMode.OnPropertyChanged));
            this.btnBanner.Enabled = false;
            this.btnBanner.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnBanner.ForeColor = Settings.Default.BannerFore;
            this.btnBanner.GlowColor = Color.Orange;
            this.btnBanner.InnerBorderColor = Color.DimGray;
            this.btnBanner.Location = new Point(-4, -1);
            this.btnBanner.Name = "btnBanner";
            this.btnBanner.OuterBorderColor = Color.DimGray;
            this.btnBanner.Size = new Size(954, 34);
            this.btnBanner.TabIndex = 198;
            this.btnBanner.Text = "Projects  ";
            this.btnBanner.TextAlign = ContentAlignment.MiddleRight;
            // 
            // Projects
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(947, 675);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.pnlSubBanner);
            this.Controls.Add(this.btnBanner);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.lblInactive);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dgvProjects);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Projects";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Settings.Default.TitleBarText;
            this.FormClosing += new FormClosingEventHandler(this.Projects_FormClosing);
            ((ISupportInitialize)(this.dgvProjects)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
