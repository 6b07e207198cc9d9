using System;
using System.Linq;
using System.Text;

namespace BrabeRen.BusinessEntities
{
    /// <summary>
    /// Must stay Serializable so that ObjectCopier can deep-copy contacts.
    /// </summary>
    [Serializable]
    public class ContactEntity : BusinessEntityBase
    {
        #region Fields (11) 

        private int _contactId;
        private string _firstName;
        private string _lastName;
        private string _phone;
        private string _fax;
        private string _mobile;
        private string _email;
        private int _clientId;
        private string _company;
        private string _comments;
        private string _position;

        #endregion Fields 

        #region Constructors (1) 
        /// <summary>
        /// Strings start empty rather than null so that FullName and the change checks never meet a
        /// null.
        /// </summary>
        public ContactEntity()
        {
            _firstName = "";
            _lastName = "";
            _phone = "";
            _fax = "";
            _mobile = "";
            _email = "";
            _company = "";
            _comments = "";
            _position = "";
        }
        #endregion Constructors 

        #region Properties (12) 

        /// <summary>
        /// Gets or sets the contact id.
        /// </summary>
        /// <value>The contact id.</value>
        public int ContactId
        {
            get { return _contactId; }
            // Unlike most setters here, this one does not set DataChanged.
            set { _contactId = value; }
        }

         /// <summary>
        /// Gets or sets the client id.
        /// </summary>
        /// <value>The client id.</value>
        public int ClientId
        {
            get { return _clientId; }
            set
            {
                // DataChanged is only raised on a real change; setting the same value leaves the
                // flag as it is.
                if (_clientId != value)
                {
                    this.DataChanged = true;
                }

                _clientId = value;
            }
        }
       
        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        public string Company
        {
            get { return _company; }
            // Company does not set DataChanged, so editing it alone does not mark the contact as
            // changed.
            set { _company = value; }
        }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (_firstName != value)
                {
                    this.DataChanged = true;
                }

                _firstName = value;
            }
        }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (_lastName != value)
                {
                    this.DataChanged = true;
                }

                _lastName = value;
            }
        }

        /// <summary>
        /// Gets the full name.
        /// </summary>
        /// <value>The full name.</value>
        public string FullName
        {
            get 
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(_firstName);

                // Adds the space only when there is a last name; e.g. "Ann" plus "" gives "Ann",
                // not "Ann ".
                if (_lastName.Length > 0)
                {
                    sb.Append(" ");
                    sb.Append(_lastName);
                }
                
                return sb.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>The phone.</value>
        public string Phone
        {
            get { return _phone; }
            set 
            {
                if (_phone != value)
                {
                    this.DataChanged = true;
                }

                _phone = value; 
            }
        }

        /// <summary>
        /// Gets or sets the fax.
        /// </summary>
        /// <value>The fax.</value>
        public string Fax
        {
            get { return _fax; }
            set 
            {
                if (_fax != value)
                {
                    this.DataChanged = true;
                }

                _fax = value; 
            }
        }

        /// <summary>
        /// Gets or sets the mobile.
        /// </summary>
        /// <value>The mobile.</value>
        public string Mobile
        {
            get { return _mobile; }
            set 
            {
                if (_mobile != value)
                {
                    this.DataChanged = true;
                }

                _mobile = value; 
            }
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email != value)
                {
                    this.DataChanged = true;
                }

                _email = value;
            }
        }

        /// <summary>
        /// Gets or sets the comments.
        /// </summary>
        /// <value>The comments.</value>
        public string Comments
        {
            get { return _comments; }
            set 
            {
                if (_comments != value)
                {
                    this.DataChanged = true;
                }

                _comments = value;
            }
        }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public string Position
        {
            get { return _position; }
            set 
            {
                if (_position != value)
                {
                    this.DataChanged = true;
                }

                _position = value;
            }
        }
        #endregion Properties 
    }
}
