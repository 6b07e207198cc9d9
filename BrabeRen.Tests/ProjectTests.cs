/*
 * Tests projects through the Projects list window, the MaintainProject dialog, ProjectLogic and
 * its Ellalio variants. AddProject saves a project with status Add and hands back the entity so
 * its PrimaryId can be used. The tests cover the grid's order and columns, adding then editing
 * through the dialog's text boxes and OK button, and the validation messages. They also cover
 * deleting a project with its links once no WORK row uses it, and linking projects to clients.
 */
using HelperClasses;
using System.Linq;
using System.Windows.Forms;
using BrabeRen.BusinessEntities;
using BrabeRen.BusinessLogic;
using BrabeRen.DataAccess;
using BrabeRen.UI.Forms;
using NUnit.Framework;

namespace BrabeRen.Tests
{
    public class ProjectTests : TestDatabase
    {
        static ProjectEntity AddProject(string name, bool inactive = false)
        {
            ProjectEntity project = new ProjectEntity { ProjectName = name, Inactive = inactive };
            project.Status = EditStatus.EStatus.Add;
            // Status Add makes this an insert, and the tests read the PrimaryId that Save fills
            // in.
            new ProjectLogic().Save(project);
            return project;
        }

        [Test]
        public void ProjectsWindowListsProjectsByNameWithTheInactiveLegend()
        {
            AddProject("Zeta");
            AddProject("Alpha", true);
            // Show and DoEvents let the form load and fill the grid before it is read.
            using (Projects form = new Projects())
            {
                form.Show();
                Application.DoEvents();
                DataGridView grid = (DataGridView)form.Controls.Find("dgvProjects", true)[0];
                // Rows are in name order, so the inactive Alpha comes first; the name is in the
                // third column and the first column holds an int.
                Assert.AreEqual(new[] { "Alpha", "Zeta" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value).ToArray());
                Assert.IsInstanceOf<int>(grid.Rows[0].Cells[0].Value);
                // The inactive legend is visible while an inactive project is listed.
                Assert.IsTrue(form.Controls.Find("lblInactive", true)[0].Visible);
            }
        }

        [Test]
        public void MaintainProjectAddsThenEditsAProject()
        {
            ProjectEntity project = new ProjectEntity();
            // The dialog works on the entity it is given, so the new key is read from the same
            // object after OK.
            using (MaintainProject dialog = new MaintainProject(project))
            {
                dialog.Show();
                dialog.Controls.Find("txtProjectName", true)[0].Text = "Bridge";
                dialog.Controls.Find("txtProjectCode", true)[0].Text = "BR1";
                ((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
                Assert.AreEqual(DialogResult.OK, dialog.DialogResult);
            }
            Assert.AreNotEqual(0, project.PrimaryId);

            // The second dialog gets a stored project, so OK edits it; only Comments changes, and
            // name and code must survive.
            using (MaintainProject dialog = new MaintainProject(new ProjectLogic().GetProject(project.PrimaryId)))
            {
                dialog.Show();
                dialog.Controls.Find("txtComments", true)[0].Text = "Edited";
                ((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
            }
            ProjectEntity saved = new ProjectLogic().GetProject(project.PrimaryId);
            Assert.AreEqual("Bridge", saved.ProjectName);
            Assert.AreEqual("BR1", saved.ProjectCode);
            Assert.AreEqual("Edited", saved.Comments);
        }

        [Test]
        public void ValidateRefusesEmptyAndDuplicateNames()
        {
            AddProject("Bridge");
            ProjectLogic logic = new ProjectLogic();
            // The empty-name message has no final full stop, while the duplicate one has.
            Assert.AreEqual("Project Name is a required field", logic.Validate(new ProjectEntity()));
            Assert.AreEqual("A Project with this name already exists.", logic.Validate(new ProjectEntity { ProjectName = "Bridge" }));
            Assert.AreEqual("", logic.Validate(new ProjectEntity { ProjectName = "Tunnel" }));
        }

        [Test]
        public void DeleteRemovesTheProjectWithItsLinksUnlessWorkUsesIt()
        {
            ProjectEntity project = AddProject("Bridge");
            new LinkLogic().Save(new ShortcutEntity { LinkType = ShortcutEntity.ELinkType.Project, ParentId = project.PrimaryId, FilePath = "/nowhere/plan.pdf", Status = EditStatus.EStatus.Add });

            ProjectLogic logic = new EllalioProjectLogic();
            // IsProjectUsed looks for WORK rows with this PROJECT_ID; deleting the row turns it
            // false so the delete can follow.
            Sql("insert into WORK (PROJECT_ID) values (" + project.PrimaryId + ")");
            Assert.IsTrue(logic.IsProjectUsed(project.PrimaryId));
            Sql("delete from WORK");
            Assert.IsFalse(logic.IsProjectUsed(project.PrimaryId));

            ProjectEntity loaded = logic.GetProject(project.PrimaryId);
            Assert.AreEqual(1, loaded.Links.Count);
            // The data-layer delete gets the loaded entity with its link; PROJECT and PROJECT_DOCS
            // must both end empty.
            Assert.IsTrue(new EllalioProjectData().DeleteProject(loaded));
            Assert.AreEqual(0, Sql("select count(*) from PROJECT"));
            Assert.AreEqual(0, Sql("select count(*) from PROJECT_DOCS"));
        }

        [Test]
        public void ClientLinksSelectTheProjectsOfAClient()
        {
            ProjectEntity bridge = AddProject("Bridge");
            AddProject("Tunnel");
            AddProject("Old", true);
            // ClientLinks holds client ids; no client 7 exists in the fresh database, yet the link
            // saves.
            bridge.ClientLinks.Add(7);
            ProjectLogic logic = new ProjectLogic();
            Assert.IsTrue(logic.SaveLinks(bridge));

            // Only the project linked to client 7 is returned.
            Assert.AreEqual(new[] { "Bridge" }, logic.GetProjects(7, false).Select(p => p.ProjectName).ToArray());
            Assert.AreEqual(new[] { 7 }, logic.GetProject(bridge.PrimaryId).ClientLinks.ToArray());
            ComboBox combo = new ComboBox { BindingContext = new BindingContext() };
            // Three projects exist, and with these arguments the combo gets two.
            logic.LoadProjectCombo(combo, 0, true);
            Assert.AreEqual(2, combo.Items.Count);

            // The check needs a WORK row with both this client and this project, so it is false
            // until the row below is added.
            Assert.IsFalse(logic.IsClientAndProjectUsed(7, bridge.PrimaryId));
            Sql("insert into WORK (CLIENT_ID, PROJECT_ID) values (7, " + bridge.PrimaryId + ")");
            Assert.IsTrue(logic.IsClientAndProjectUsed(7, bridge.PrimaryId));
        }
    }
}
