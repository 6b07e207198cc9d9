/*
 * Exercises activities and document links, each test on its own fresh copy of the database.
 * ActivityTests saves activities through ActivityLogic and checks the validation messages, the
 * project links, the listings and the combo. It also checks that the Ellalio variants report use
 * found in WORK and delete an activity together with its documents. LinkTests runs the add, edit
 * and delete cycle for each link type. It also checks the details read from a file on disk, or
 * split out of the path when the file is absent, and checks that the Ellalio client and project
 * loaders attach their links.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrabeRen.BusinessEntities;
using BrabeRen.BusinessLogic;
using BrabeRen.DataAccess;
using HelperClasses;
using NUnit.Framework;

namespace BrabeRen.Tests
{
    public class ActivityTests : TestDatabase
    {
        /// <summary>
        /// Saves with status Add and returns the same entity, since the tests read its PrimaryId
        /// afterwards.
        /// </summary>
        static ActivityEntity AddActivity(string description, bool inactive = false)
        {
            ActivityEntity activity = new ActivityEntity { ActivityDescription = description, Inactive = inactive, Status = EditStatus.EStatus.Add };
            using (ActivityLogic logic = new ActivityLogic())
            {
                logic.Save(activity);
            }
            return activity;
        }

        [Test]
        public void ActivitiesAreSavedValidatedAndLinkedToProjects()
        {
            ActivityEntity design = AddActivity("Design");
            AddActivity("Audit", true);
            ActivityLogic logic = new ActivityLogic();
            // An empty description gives the required-field message, which unlike the client one
            // has no final full stop.
            Assert.AreEqual("Activity Name is a required field", logic.Validate(new ActivityEntity()));
            // Design was saved above, so an unsaved entity with the same name is refused.
            Assert.AreEqual("An activity with this name already exists.", logic.Validate(new ActivityEntity { ActivityDescription = "Design" }));

            // ProjectLinks holds project ids; SaveLinks writes them and GetActivity reads them
            // back.
            design.ProjectLinks.Add(4);
            Assert.IsTrue(logic.SaveLinks(design));
            Assert.AreEqual(new[] { 4 }, new ActivityData().GetActivity(design.PrimaryId).ProjectLinks.ToArray());
            Assert.AreEqual(new[] { "Design" }, logic.GetActivities(4, false).Select(a => a.ActivityDescription).ToArray());
            // Passing 0 lists every activity, the inactive Audit included, in name order.
            Assert.AreEqual(new[] { "Audit", "Design" }, logic.GetActivities(0, false).Select(a => a.ActivityDescription).ToArray());

            // The combo needs a BindingContext for its Items to reflect the bound list outside a
            // shown form.
            ComboBox combo = new ComboBox { BindingContext = new BindingContext() };
            logic.LoadActivityCombo(combo, 0);
            // Both activities are in the combo when 0 is passed.
            Assert.AreEqual(2, combo.Items.Count);
        }

        [Test]
        public void DeleteRemovesTheActivityWithItsLinksUnlessWorkUsesIt()
        {
            ActivityEntity design = AddActivity("Design");
            // The file does not exist, so the link is stored by its path only.
            new LinkLogic().Save(new ShortcutEntity { LinkType = ShortcutEntity.ELinkType.Activity, ParentId = design.PrimaryId, FilePath = "/nowhere/spec.txt", Status = EditStatus.EStatus.Add });
            ActivityLogic logic = new EllalioActivityLogic();
            // WORK rows are written straight in with SQL; they are removed again before the delete
            // so that it is not refused.
            Sql("insert into WORK (PROJECT_ID, ACTIVITY_ID) values (4, " + design.PrimaryId + ")");
            Assert.IsTrue(logic.IsActivityUsed(design.PrimaryId));
            Assert.IsTrue(logic.IsProjectAndActivityUsed(4, design.PrimaryId));
            // The check matches the project and activity pair, so the same activity under project
            // 5 counts as unused.
            Assert.IsFalse(logic.IsProjectAndActivityUsed(5, design.PrimaryId));
            Sql("delete from WORK");

            // The activity is reloaded so that Links holds the stored link; ACTIVITY and
            // ACTIVITY_DOCS must both end empty.
            ActivityEntity loaded = new ActivityData().GetActivity(design.PrimaryId);
            Assert.AreEqual(1, loaded.Links.Count);
            Assert.IsTrue(new EllalioActivityData().DeleteActivity(loaded));
            Assert.AreEqual(0, Sql("select count(*) from ACTIVITY"));
            Assert.AreEqual(0, Sql("select count(*) from ACTIVITY_DOCS"));
        }
    }

    public class LinkTests : TestDatabase
    {
        /// <summary>
        /// The same cycle runs once for each link type, each run on its own fresh database.
        /// </summary>
        [TestCase(ShortcutEntity.ELinkType.Client)]
        [TestCase(ShortcutEntity.ELinkType.Project)]
        [TestCase(ShortcutEntity.ELinkType.Activity)]
        public void LinksAreAddedEditedAndDeleted(ShortcutEntity.ELinkType type)
        {
            LinkLogic logic = new LinkLogic();
            ShortcutEntity link = new ShortcutEntity { LinkType = type, ParentId = 3, FilePath = "/nowhere/a.doc", Description = "Plan", Status = EditStatus.EStatus.Add };
            Assert.IsTrue(logic.Save(link));
            link.Description = "Final plan";
            // Status is still Add here, yet the second save must update the one row, as Single
            // below shows.
            Assert.IsTrue(logic.Save(link));
            Assert.AreEqual("Final plan", new LinkData().GetLinks(3, type).Single().Description);
            link.Status = EditStatus.EStatus.Delete;
            Assert.IsTrue(logic.Save(link));
            Assert.AreEqual(0, new LinkData().GetLinks(3, type).Count);
        }

        [Test]
        public void DetailsComeFromTheFileOrFromThePathOfABrokenLink()
        {
            string file = Path.Combine(Folder, "notes.txt");
            // 2499 bytes over 1024 is about 2.44, which must be shown as 2 KB.
            File.WriteAllText(file, new string('x', 2499));
            ShortcutEntity link = new ShortcutEntity { FilePath = file };
            new LinkLogic().GetLinkDetails(link);
            Assert.AreEqual("notes.txt", link.FileName);
            Assert.AreEqual(Folder, link.FolderName);
            Assert.AreEqual("TXT File", link.FileType);
            Assert.AreEqual("2 KB", link.FileSize);
            // A file just written carries today's date as its last change.
            Assert.AreEqual(DateTime.Today.ToShortDateString(), link.LastModified);
            // The icon is the small 16 pixel one.
            Assert.AreEqual(16, link.FileIcon.Width);
            Assert.IsFalse(link.BrokenLink);

            // This Windows path does not exist here, so the link is broken; name, folder and type
            // are still split out of the path text, and an icon is still given.
            ShortcutEntity broken = new ShortcutEntity { FilePath = @"C:\Old Docs\Report.pdf" };
            new LinkLogic().GetLinkDetails(broken);
            Assert.IsTrue(broken.BrokenLink);
            Assert.AreEqual("Report.pdf", broken.FileName);
            Assert.AreEqual(@"C:\Old Docs", broken.FolderName);
            Assert.AreEqual("PDF File", broken.FileType);
            Assert.IsNotNull(broken.FileIcon);
        }

        [Test]
        public void EllalioLoadersCarryTheLinks()
        {
            // Direct inserts make client 1 and project 1 exist for ParentId 1.
            Sql("insert into CLIENT (CLIENT_NAME) values ('Acme')");
            Sql("insert into PROJECT (PROJECT_NAME, PROJECT_CODE) values ('Bridge', 'BR')");
            foreach (ShortcutEntity.ELinkType type in new[] { ShortcutEntity.ELinkType.Client, ShortcutEntity.ELinkType.Project })
            {
                // An enum value's ToString gives its name, so the files are Client.pdf and
                // Project.pdf.
                new LinkLogic().Save(new ShortcutEntity { LinkType = type, ParentId = 1, FilePath = "/nowhere/" + type + ".pdf", Status = EditStatus.EStatus.Add });
            }
            Assert.AreEqual("Client.pdf", new EllalioClientLogic().GetClients(false).Single().Links.Single().FileName);
            ProjectEntity project = new EllalioProjectLogic().GetProjects(0, false).Single();
            Assert.AreEqual("Project.pdf", project.Links.Single().FileName);
            // The Ellalio project loader must also carry the project code.
            Assert.AreEqual("BR", project.ProjectCode);
        }
    }
}
