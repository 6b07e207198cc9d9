/*
 * Holds user preference settings (data, export and report paths, a company name with a flag to
 * show it, and an open-file flag) as a serializable entity. Each setter compares the new value
 * with the stored one and sets the inherited DataChanged flag only on a real change, so assigning
 * an equal value leaves the flag as it was. Nothing here clears the flag.
 */
using System;

namespace BrabeRen.BusinessEntities
{
	[Serializable]
	public class PreferenceEntity : BusinessEntityBase
	{
		#region Private Field Members

		private string _dataPath;
		private string _dataFile;
		private string _exportPath;
		private string _reportPath;
		private bool _showCompanyName;
		private string _companyName;
		private bool _openFile;

		#endregion

		#region Construction/Destruction

		/// <summary>
		/// Strings start empty rather than null, and OpenFile alone starts true. These assignments
		/// write the fields directly, so building a new entity never touches DataChanged.
		/// </summary>
		public PreferenceEntity() : base()
		{
			_dataPath = "";
			_dataFile = "";
			_exportPath = "";
			_reportPath = "";
			_showCompanyName = false;
			_companyName = "";
			_openFile = true;
		}

		#endregion

		#region Properties

		public string DataPath
		{
			get
			{
				return _dataPath;
			}
			set
			{
				if (_dataPath != value)
				{
					DataChanged = true;
				}
				_dataPath = value;
			}
		}

		public string DataFile
		{
			get
			{
				return _dataFile;
			}
			set
			{
				if (_dataFile != value)
				{
					DataChanged = true;
				}
				_dataFile = value;
			}
		}

		public string ExportPath
		{
			get
			{
				return _exportPath;
			}
			set
			{
				if (_exportPath != value)
				{
					DataChanged = true;
				}
				_exportPath = value;
			}
		}

		public string ReportPath
		{
			get
			{
				return _reportPath;
			}
			set
			{
				if (_reportPath != value)
				{
					DataChanged = true;
				}
				_reportPath = value;
			}
		}

		public bool ShowCompanyName
		{
			get
			{
				return _showCompanyName;
			}
			set
			{
				if (_showCompanyName != value)
				{
					DataChanged = true;
				}
				_showCompanyName = value;
			}
		}

		public string CompanyName
		{
			get
			{
				return _companyName;
			}
			set
			{
				if (_companyName != value)
				{
					DataChanged = true;
				}
				_companyName = value;
			}
		}

		public bool OpenFile
		{
			get
			{
				return _openFile;
			}
			set
			{
				if (_openFile != value)
				{
					DataChanged = true;
				}
				_openFile = value;
			}
		}

		#endregion
	}
}
