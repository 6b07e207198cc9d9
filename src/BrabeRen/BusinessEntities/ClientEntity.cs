/*
 * Holds one client's name, code, comments, address, contact details, contacts, projects and two
 * flags. Every setter compares the new value with the stored one and sets DataChanged to true only
 * when they differ; no setter ever clears it. The Address and ContactDetails objects are also
 * exposed through read-only string properties that read straight through to them. For that reason
 * the constructor creates empty instances of both, along with empty lists, before any getter can
 * run.
 */
using System;
using HelperClasses;

namespace BrabeRen.BusinessEntities
{
    /// <summary>
    /// Serializable lets the whole object graph be serialized, so the nested entities and lists
    /// held in the fields must be serializable as well.
    /// </summary>
    [Serializable()]
    public class ClientEntity : EllalioClientBase
    {
        private string _clientName;
        private string _clientCode;

        private AddressEntity _address;

        private string _comments;

        private bool _selected;

        private SortableBindingList<ContactEntity> _contacts;
        private SortableBindingList<ProjectEntity> _projects;

        private ContactDetailsEntity _contactDetails;

        /// <summary>
        /// The constructor does not set this, so a new client starts active (false).
        /// </summary>
        private bool _inactive;

        //Constructor
        public ClientEntity()
            : base()
        {
            #region Set Defaults

            // Using empty strings rather than null means a first assignment of an empty string
            // does not count as a change.
            _clientName = "";
            _clientCode = "";

            _address = new AddressEntity();

            _comments = "";

            _contacts = new SortableBindingList<ContactEntity>();
            _projects = new SortableBindingList<ProjectEntity>();
            _contactDetails = new ContactDetailsEntity();
            #endregion
        }

        /// <summary>
        /// Client Name
        /// </summary>
        public string ClientName
        {
            get { return _clientName; }
            set
            {
                // String inequality compares text, so assigning the same name again leaves
                // DataChanged untouched; for example, setting "A" when the name is already "A"
                // changes nothing.
                if (_clientName != value) { DataChanged = true; };
                _clientName = value;
            }
        }

        /// <summary>
        /// Client Code
        /// </summary>
        public string ClientCode
        {
            get { return _clientCode; }
            set
            {
                if (_clientCode != value) { DataChanged = true; };
                _clientCode = value;
            }
        }

        #region Address

        /// <summary>
        /// Internal, so code outside this assembly sees the address only through the read-through
        /// getters below.
        /// </summary>
        internal AddressEntity Address
        {
            get { return _address; }
            set
            {
                // Here inequality compares object references unless AddressEntity overloads it, so
                // editing the existing address in place never reaches this check.
                if (_address != value) { DataChanged = true; };
                _address = value;
            }
        }

        /// <summary>
        /// These getters throw a NullReferenceException if Address has been set to null.
        /// </summary>
        public string Address1
        {
            get { return Address.Address1; }
        }

        public string Address2
        {
            get { return Address.Address2; }
        }

        public string Suburb
        {
            get { return Address.Suburb; }
        }

        public string State
        {
            get { return Address.State; }
        }

        public string Country
        {
            get { return Address.Country; }
        }

        public string Postcode
        {
            get { return Address.Postcode; }
        }
        #endregion

        /// <summary>
        /// Comments
        /// </summary>
        public string Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value) { DataChanged = true; };
                _comments = value;
            }
        }

        public SortableBindingList<ContactEntity> Contacts
        {
            get { return _contacts; }
            set
            {
                // Only replacing the whole list marks a change; adding or removing contacts in the
                // existing list bypasses this setter.
                if (_contacts != value) { DataChanged = true; };
                _contacts = value;
            }
        }

        public SortableBindingList<ProjectEntity> Projects
        {
            get { return _projects; }
            set
            {
                if (_projects != value) { DataChanged = true; };
                _projects = value;
            }
        }

        #region UI only
        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (_selected != value) { DataChanged = true; };
                _selected = value;
            }
        }

        #endregion
        #region Inactive (read/write)
        /// <summary>
        /// Inactive Property
        /// </summary>
        public bool Inactive
        {
            get { return _inactive; }
            set
            {
                if (_inactive != value) { DataChanged = true; };
                _inactive = value;
            }
        }
        #endregion

        public ContactDetailsEntity ContactDetails
        {
            get { return _contactDetails; }
            set
            {
                if (_contactDetails != value) { DataChanged = true; };
                _contactDetails = value;
            }
        }
        /// <summary>
        /// Like the address getters, these read through ContactDetails and need it to be non-null.
        /// </summary>
        public string Phone1
        {
            get { return ContactDetails.Phone1; }
        }
        public string Phone2
        {
            get { return ContactDetails.Phone2; }
        }
        public string Fax
        {
            get { return ContactDetails.Fax;}
        }
        public string Mobile
        {
            get { return ContactDetails.Mobile; }
        }

        public string Email
        {
            get { return ContactDetails.Email; }
        }

        public string Url
        {
            get { return ContactDetails.Url; }
        }


    }

}
