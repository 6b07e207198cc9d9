/*
 * Pairs a state abbreviation with its full name, and both start empty. Neither setter touches the
 * inherited DataChanged flag, so edits to a state are never reported as changes.
 */
using System;

namespace BrabeRen.BusinessEntities
{
	[Serializable]
	public class StateEntity : BusinessEntityBase
	{
		#region Private Field Members

		private string _stateAbbreviation;
		private string _stateFull;

		#endregion

		#region Construction/Destruction

		public StateEntity() : base()
		{
			_stateAbbreviation = "";
			_stateFull = "";
		}

		#endregion

		#region Properties

		public string StateAbbreviation
		{
			get
			{
				return _stateAbbreviation;
			}
			set
			{
				_stateAbbreviation = value;
			}
		}

		public string StateFull
		{
			get
			{
				return _stateFull;
			}
			set
			{
				_stateFull = value;
			}
		}

		#endregion
	}
}
