/*
 * Covers clients and what hangs off them: address, contact details, contacts, links, and the state
 * and country lists. NewClient builds a complete entity with status Add, so that ClientLogic or
 * EllalioClientLogic can save it in one call. The tests read it back through flattened properties
 * such as Phone1, Suburb and Postcode. Other tests pin the exact validation text and the delete
 * order, which a trigger that refuses a client with contacts makes visible. The rest check how
 * combos and datasets list clients, contacts, states and countries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrabeRen.BusinessEntities;
using BrabeRen.BusinessLogic;
using BrabeRen.DataAccess;
using HelperClasses;
using NUnit.Framework;

namespace BrabeRen.Tests
{
    public class ClientTests : TestDatabase
    {
        /// <summary>
        /// Client, address and contact each carry status Add, so one save inserts all three.
        /// </summary>
        static ClientEntity NewClient(string name)
        {
            ClientEntity client = new ClientEntity { ClientName = name, Status = EditStatus.EStatus.Add };
            client.ContactDetails.Phone1 = "9555 0101";
            client.Address = new AddressEntity { Address1 = "1 Main St", Suburb = "Hobart", State = "TAS", Postcode = "7000", Status = EditStatus.EStatus.Add };
            client.Contacts.Add(new ContactEntity { FirstName = "Ann", LastName = "Lee", Status = EditStatus.EStatus.Add });
            return client;
        }

        [Test]
        public void SavedClientKeepsItsAddressContactsAndDetails()
        {
            // The second argument is null here; the delete test passes the client's contacts in
            // it.
            Assert.IsTrue(new EllalioClientLogic().Save(NewClient("Acme"), null));
            Assert.IsTrue(new ClientLogic().Save(NewClient("Bolt"), null));

            ClientEntity acme = new EllalioClientLogic().GetClients(false).First();
            Assert.AreEqual("Acme", acme.ClientName);
            // FormattedAddress joins Address1 and Suburb with commas, then State and Postcode with
            // a space, giving "1 Main St, Hobart, TAS 7000".
            Assert.AreEqual("1 Main St, Hobart, TAS 7000", acme.Address.FormattedAddress);
            // The phone set through ContactDetails comes back on the flat Phone1 property.
            Assert.AreEqual("9555 0101", acme.Phone1);
            Assert.AreEqual("Ann Lee", acme.Contacts.Single().FullName);
            // The client saved second through the base ClientLogic has id 2 in the fresh database.
            Assert.AreEqual("Hobart", new ClientLogic().GetClient(2).Suburb);

            acme.Comments = "Edited";
            acme.Address.Postcode = "7001";
            acme.Status = EditStatus.EStatus.Edit;
            // The client and its address each carry their own status, so both are marked Edit for
            // both changes to be written.
            acme.Address.Status = EditStatus.EStatus.Edit;
            new EllalioClientLogic().Save(acme, null);
            ClientEntity edited = new ClientLogic().GetClient(acme.PrimaryId);
            Assert.AreEqual("Edited", edited.Comments);
            Assert.AreEqual("7001", edited.Postcode);
            Assert.AreEqual("Acme", new ClientLogic().GetClientName(acme.PrimaryId));
        }

        [Test]
        public void ValidateNamesEachMissingPartAndDuplicates()
        {
            new EllalioClientLogic().Save(NewClient("Acme"), null);
            ClientLogic logic = new ClientLogic();
            // Messages come in field order, joined by line breaks; Replace drops carriage returns
            // so the match holds whether or not lines end with one.
            Assert.AreEqual("Client Name is a required field.\nAddress 1 is a required field.\nSuburb is a required field.\n"
                + "State is a required field.\nPostcode is a required field.", logic.Validate(new ClientEntity()).Replace("\r", ""));
            ClientEntity duplicate = NewClient("Acme");
            // Blank optional fields add no messages, which leaves the duplicate-name message
            // alone.
            duplicate.Address.Address2 = "";
            duplicate.Address.Country = "";
            Assert.AreEqual("A Client with this name already exists.", logic.Validate(duplicate));
            // An empty string, not null, means the entity is valid.
            Assert.AreEqual("", logic.Validate(NewClient("Bolt")));
        }

        [Test]
        public void DeleteRemovesContactsAndLinksUnlessWorkUsesTheClient()
        {
            new EllalioClientLogic().Save(NewClient("Acme"), null);
            new LinkLogic().Save(new ShortcutEntity { LinkType = ShortcutEntity.ELinkType.Client, ParentId = 1, FilePath = "/nowhere/a.doc", Status = EditStatus.EStatus.Add });
            EllalioClientLogic logic = new EllalioClientLogic();
            // A WORK row naming client 1 makes IsClientUsed true; it is removed so the delete can
            // go ahead.
            Sql("insert into WORK (CLIENT_ID) values (1)");
            Assert.IsTrue(logic.IsClientUsed(1));
            Sql("delete from WORK");

            // The database refuses to drop a client that still has contacts, as a relationship would.
            Sql("create trigger CLIENT_CONTACTS before delete on CLIENT when exists (select 1 from CONTACT where CLIENT_ID = old.CLIENT_ID) "
                + "begin select raise(abort, 'The client still has contacts'); end");

            // What DeleteClient does once the user confirms, here for a client edited before it is deleted.
            ClientEntity client = logic.GetClients(false).Single();
            // The client is changed before being marked Delete, and the save must still remove it
            // rather than write the edit.
            client.Comments = "Closed";
            client.Status = EditStatus.EStatus.Delete;
            // Each link is marked Delete so that the same save clears CLIENT_DOCS.
            foreach (ShortcutEntity link in client.Links)
            {
                link.Status = EditStatus.EStatus.Delete;
            }
            // With the trigger in place, the client row can only go once its contacts are gone, so
            // a passing save shows that the listed contacts are deleted first.
            Assert.IsTrue(logic.Save(client, client.Contacts.ToList()));
            Assert.AreEqual(0, Sql("select count(*) from CLIENT"));
            Assert.AreEqual(0, Sql("select count(*) from CONTACT"));
            Assert.AreEqual(0, Sql("select count(*) from CLIENT_DOCS"));
        }

        [Test]
        public void ComboAndDataSetListClients()
        {
            new EllalioClientLogic().Save(NewClient("Bolt"), null);
            ClientEntity inactive = NewClient("Acme");
            inactive.Inactive = true;
            new EllalioClientLogic().Save(inactive, null);

            ComboBox combo = new ComboBox { BindingContext = new BindingContext() };
            new ClientLogic().LoadClientCombo(combo);
            // Of the two clients, only the active one is listed.
            Assert.AreEqual(1, combo.Items.Count);
            // The derived logic fills the combo through its own loader, which brings the links.
            new LinkLogic().Save(new ShortcutEntity { LinkType = ShortcutEntity.ELinkType.Client, ParentId = 1, FilePath = "/nowhere/a.doc", Status = EditStatus.EStatus.Add });
            // Refilling the same combo through the Ellalio logic gives a ClientEntity with its
            // link loaded.
            new EllalioClientLogic().LoadClientCombo(combo);
            Assert.AreEqual(1, ((ClientEntity)combo.Items[0]).Links.Count);
            // The dataset has the inactive client too, in name order, with SUBURB taken from the
            // address.
            System.Data.DataTable table = new ClientLogic().GetClientDataSet().Tables[0];
            Assert.AreEqual(new[] { "Acme", "Bolt" }, table.Rows.Cast<System.Data.DataRow>().Select(r => r["CLIENT_NAME"]).ToArray());
            Assert.AreEqual("Hobart", table.Rows[0]["SUBURB"]);
        }
    }

    public class ContactTests : TestDatabase
    {
        [Test]
        public void ContactsAreSavedListedAndValidated()
        {
            // Client 1 must exist for the contact's ClientId.
            Sql("insert into CLIENT (CLIENT_NAME) values ('Acme')");
            ContactLogic logic = new ContactLogic();
            // The apostrophe in LastName checks that quoted names are saved and matched.
            ContactEntity contact = new ContactEntity { ClientId = 1, FirstName = "Ann", LastName = "O'Lee", Email = "ann@example.com", Status = EditStatus.EStatus.Add };
            Assert.AreEqual("", logic.Validate(contact));
            Assert.IsTrue(logic.Save(contact, null));

            // An empty contact fails on client and first name only; last name gives no message.
            Assert.AreEqual("Client is a required field.\nFirst Name is a required field.", logic.Validate(new ContactEntity()).Replace("\r", ""));
            Assert.AreEqual("A contact with this name already exists for the Client.",
                logic.Validate(new ContactEntity { ClientId = 1, FirstName = "Ann", LastName = "O'Lee" }));

            ContactEntity loaded = logic.GetContact(contact.ContactId);
            // Company is filled from the linked client's name.
            Assert.AreEqual("Acme", loaded.Company);
            Assert.AreEqual("ann@example.com", loaded.Email);
            Assert.AreEqual(1, logic.GetContacts(1).Count);
            Assert.AreEqual("Acme", logic.GetContactsDataSet(1).Tables[0].Rows[0]["CLIENT_NAME"]);

            ComboBox combo = new ComboBox { BindingContext = new BindingContext() };
            new ContactData().LoadContactCombo(combo, 1);
            // The item text is the first and last name joined by a space.
            Assert.AreEqual("Ann O'Lee", combo.GetItemText(combo.Items[0]));
        }
    }

    public class StateAndAddressTests : TestDatabase
    {
        [Test]
        public void StatesComeFromTheStateTableAndFromAddresses()
        {
            StateLogic logic = new StateLogic();
            ComboBox combo = new ComboBox { BindingContext = new BindingContext() };
            logic.LoadAustralianStateCombo(combo);
            // The state table gives the eight abbreviations in alphabetical order, each with its
            // full name.
            Assert.AreEqual(new[] { "ACT", "NSW", "NT", "QLD", "SA", "TAS", "VIC", "WA" }, combo.Items.Cast<StateEntity>().Select(s => s.StateAbbreviation).ToArray());
            Assert.AreEqual("Western Australia", combo.Items.Cast<StateEntity>().Last().StateFull);
            Assert.AreEqual("Queensland", logic.GetStateName("QLD"));

            // Two VIC rows with different countries, one NSW row, and one row with no state or
            // country.
            Sql("insert into ADDRESS (STATE, COUNTRY) values ('VIC', 'Australia'), ('VIC', ''), ('NSW', 'New Zealand'), (null, null)");
            // Loading must finish without showing any message box.
            Assert.IsEmpty(MessageBoxes.Closed(() => logic.LoadStateCombo(combo)));
            // LoadStateCombo lists states found in addresses, each once and sorted, after an empty
            // entry; StateFull holds the abbreviation here.
            Assert.AreEqual(new[] { "", "NSW", "VIC" }, combo.Items.Cast<StateEntity>().Select(s => s.StateFull).ToArray());
            new AddressData().LoadCountryCombo(combo);
            // Each country is listed once and sorted; the empty and null values are left out.
            Assert.AreEqual(new[] { "Australia", "New Zealand" }, Enumerable.Range(0, combo.Items.Count).Select(i => combo.GetItemText(combo.Items[i])).ToArray());
        }

        [Test]
        public void TwoStateCombosFromOneStateDataEachListTheStatesOnce()
        {
            // Both combos share one BindingContext, as they would on one form, so each must keep
            // its own list and position.
            BindingContext form = new BindingContext();
            ComboBox first = new ComboBox { BindingContext = form };
            ComboBox second = new ComboBox { BindingContext = form };
            StateData data = new StateData();
            data.LoadStateCombo(first);
            data.LoadStateCombo(second);
            Assert.AreEqual(8, first.Items.Count);
            Assert.AreEqual(8, second.Items.Count);
            first.SelectedIndex = 2;
            Assert.AreEqual(-1, second.SelectedIndex);
        }

        [Test]
        public void AddressRulesLeaveAddress2AndCountryOptional()
        {
            AddressLogic logic = new AddressLogic();
            // Address 2 and Country are unset, and the address still validates.
            Assert.AreEqual("", logic.Validate(new AddressEntity { Address1 = "1 Main St", Suburb = "Hobart", State = "TAS", Postcode = "7000" }));
            Assert.AreEqual("Suburb is a required field.\nPostcode is a required field.",
                logic.Validate(new AddressEntity { Address1 = "1 Main St", State = "TAS" }).Replace("\r", ""));
        }
    }
}
