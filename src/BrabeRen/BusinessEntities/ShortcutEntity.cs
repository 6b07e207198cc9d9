/*
 * Describes a file shortcut: a parent id and link type, file details kept as display strings
 * (path, name, folder, type, size, dates), an icon, a description and a broken-link flag. Only the
 * ParentId and Description setters set the inherited DataChanged flag, and only when the value
 * differs. The file details, icon, link type and broken flag can be refreshed without marking the
 * entity changed.
 */
using System;
using System.Drawing;

namespace BrabeRen.BusinessEntities
{
	[Serializable]
	public class ShortcutEntity : BusinessEntityBase
	{

		#region Public Enumeration

		/// <summary>
		/// Undefined is 0, so a new shortcut whose LinkType is never assigned reports Undefined.
		/// </summary>
		public enum ELinkType
		{
			Undefined = 0,
			Client = 1,
			Project = 2,
			Activity = 3
		}

		#endregion

		#region Private Field Members

		private int _parentId;
		private ELinkType _linkType;
		private string _filePath = "";
		private string _fileName = "";
		private string _folderName = "";
		private string _fileType = "";
		/// <summary>
		/// Size is text that includes its unit and starts at "0KB" rather than empty. The date
		/// fields below are strings too, so no date parsing happens in this class.
		/// </summary>
		private string _fileSize = "0KB";
		private string _lastModified = "";
		private string _lastAccessed = "";
		private string _creationDate = "";
		/// <summary>
		/// FileIcon returns null until something assigns it.
		/// </summary>
		private Icon _fileIcon;
		private string _description = "";
		private bool _brokenLink;

		#endregion

		#region Construction/Destruction

		public ShortcutEntity() : base()
		{
		}

		#endregion

		#region Properties

		public int ParentId
		{
			get
			{
				return _parentId;
			}
			set
			{
				if (_parentId != value)
				{
					DataChanged = true;
				}
				_parentId = value;
			}
		}

		public ELinkType LinkType
		{
			get
			{
				return _linkType;
			}
			set
			{
				_linkType = value;
			}
		}

		public string FilePath
		{
			get
			{
				return _filePath;
			}
			set
			{
				_filePath = value;
			}
		}

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
			}
		}

		public string FolderName
		{
			get
			{
				return _folderName;
			}
			set
			{
				_folderName = value;
			}
		}

		public string FileType
		{
			get
			{
				return _fileType;
			}
			set
			{
				_fileType = value;
			}
		}

		public string FileSize
		{
			get
			{
				return _fileSize;
			}
			set
			{
				_fileSize = value;
			}
		}

		public string LastModified
		{
			get
			{
				return _lastModified;
			}
			set
			{
				_lastModified = value;
			}
		}

		public string LastAccessed
		{
			get
			{
				return _lastAccessed;
			}
			set
			{
				_lastAccessed = value;
			}
		}

		public string CreationDate
		{
			get
			{
				return _creationDate;
			}
			set
			{
				_creationDate = value;
			}
		}

		public Icon FileIcon
		{
			get
			{
				return _fileIcon;
			}
			set
			{
				_fileIcon = value;
			}
		}

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if (_description != value)
				{
					DataChanged = true;
				}
				_description = value;
			}
		}

		/// <summary>
		/// This is set freely like the file details, so marking a link as broken does not count as
		/// a data change.
		/// </summary>
		public bool BrokenLink
		{
			get
			{
				return _brokenLink;
			}
			set
			{
				_brokenLink = value;
			}
		}

		#endregion
	}
}
