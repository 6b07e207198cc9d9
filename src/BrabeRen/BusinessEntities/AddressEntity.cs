/*
 * Holds one postal address as six string parts plus an integer id, and reports edits through the
 * inherited DataChanged flag so the data layer can tell whether the address needs saving. Each
 * string setter raises the flag only when the new value differs from the stored one, while the id
 * setter never touches it. Two read-only properties build display text from the parts, one on a
 * single line and one as a block.
 */
using System;
using System.Text;

namespace BrabeRen.BusinessEntities
{
	/// <summary>
	/// Summary description for Address Entity.
	/// </summary>
	[Serializable] 
	public class AddressEntity : BusinessEntityBase
	{
		#region Member Variables

		private int _addressId;
		private string _address1;
		private string _address2;
		private string _suburb;
		private string _state;
		private string _country;
		private string _postcode;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public AddressEntity()
		{
			// Every string starts empty rather than null, so the formatting properties can read
			// Address2.Length on a new object; assigning null to Address2 later makes those reads
			// throw.
			this._address1 = "";
			this._address2 = "";
			this._suburb = "";
			this._state = "";
			this._country = "";
			this._postcode = "";
		}

		/// <summary>
		/// Changing the id does not set DataChanged, so storing a generated id after an insert
		/// leaves the dirty state as it was.
		/// </summary>
		public int AddressId
		{
			get { return this._addressId; }
			set { this._addressId = value; }
		}

		public string Address1
		{
			get { return _address1; }
			set 
			{ 
				// The flag is only ever raised here, never cleared, and reassigning the same value
				// leaves it unchanged; whoever loads or saves the address must reset it.
				if (this._address1 != value)
					this.DataChanged = true;
				this._address1 = value; 
			}
		}

		public string Address2
		{
			get { return _address2; }
			set 
			{ 
				if (this._address2 != value)
					this.DataChanged = true;
				_address2 = value; 
			}
		}

		public string Suburb
		{
			get { return _suburb; }
			set 
			{ 
				if (this._suburb != value)
					this.DataChanged = true;
				_suburb = value; 
			}
		}

		public string State
		{
			get { return _state; }
			set 
			{ 
				if (this._state != value)
					this.DataChanged = true;
				_state = value; 
			}
		}

		public string Country
		{
			get { return _country; }
			set 
			{ 
				if (this._country != value)
					this.DataChanged = true;
				_country = value; 
			}
		}

		public string Postcode
		{
			get { return _postcode; }
			set 
			{ 
				if (this._postcode != value)
					this.DataChanged = true;
				_postcode = value; 
			}
		}

		/// <summary>
		/// Formatted address string.
		/// </summary>
		public string FormattedAddress
		{
			get
			{
				// Example: "12 High St", empty Address2, "Northside", "ST", "1234" gives "12 High
				// St, Northside, ST 1234"; Country is never included.
				StringBuilder address = new StringBuilder();
				address.Append(this.Address1);
				address.Append(", ");
				// An empty Address2 is skipped together with its separator, so the text never
				// contains ", , ".
				if (this.Address2.Length > 0)
				{
					address.Append(this.Address2);
					address.Append(", ");
				}
				address.Append(this.Suburb);
				address.Append(", ");
				address.Append(this.State);
				address.Append(" ");
				address.Append(this.Postcode);
				return address.ToString();
			}
		}

		/// <summary>
		/// Formatted multi-line address block.
		/// </summary>
		public string FormattedAddressBlock
		{
			get
			{
				// AppendLine ends each street line with Environment.NewLine; the last line,
				// "Suburb State Postcode", has no trailing newline, and Country is omitted here
				// too.
				StringBuilder address = new StringBuilder();
				address.AppendLine(this.Address1);
				if (this.Address2.Length > 0)
				{
					address.AppendLine(this.Address2);
				}
				address.Append(this.Suburb);
				address.Append(" ");
				address.Append(this.State);
				address.Append(" ");
				address.Append(this.Postcode); 
				return address.ToString();
			}
		}

	}// End AddressEntity class    
	
}
