/*
 * Loads a local file chosen by path into a serializable business object and then sends its bytes
 * to a storage destination. Setting FullFileName runs ReadFile, which fills in the timestamps,
 * size, bytes, a text preview and a destination category chosen from the upper-cased extension.
 * Validation rules require a name, an existing file and a size within the cap, and FileExists
 * caches its disk check until the name changes. Upload clears the preview and runs the nested
 * PutPortalFile command. That command either saves the bytes as a BinaryImage ("Update") or writes
 * them under a configured folder ("Custom", "Log", "Imports"), and it refuses targets that resolve
 * outside that folder.
 */
using System;
using Csla;
using Csla.Validation;
using System.Data;
using System.Runtime.Serialization;
using Csla.WORMapper;
using ValviVik.PrireZa.Data.Util;
using System.IO;
using System.Text;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Ranger;
using Csla.Data;

namespace ValviVik.PrireZa.BOL.Util
{
	[Serializable()]
	public class FileUpload : TransactionableObject<FileUpload>
	{
		#region Members
		/// <summary>
		/// "None" is also ReadFile's default case, and PutPortalFile has no branch for it, so an
		/// upload with this value leaves the target name empty and ends with the "not supported"
		/// note.
		/// </summary>
		private string _destinationDirectory = "None";
		/// <summary>
		/// Kept out of serialization, so the preview text does not travel with the object.
		/// </summary>
		[NonSerialized()] private string _preview = string.Empty;
		#endregion
		#region Properties
		/// <summary>
		/// Byte cap shared by ReadFile and AllowedSize. It sets how long a log tail may be and the
		/// point above which any other file is refused.
		/// </summary>
		private static int maxAllowedSize = 1000000;
		private static PropertyInfo<string> FileNameProperty = RegisterProperty<string>(new PropertyInfo<string>("FileName"));
		public string FileName
		{
			get { return GetProperty(FileNameProperty); }
			set { SetProperty(FileNameProperty, value); }
		}
		private static PropertyInfo<string> DestinationDirectoryProperty = RegisterProperty<string>(new PropertyInfo<string>("DestinationDirectory"));
		public string DestinationDirectory
		{
			get { return GetProperty(DestinationDirectoryProperty, _destinationDirectory); }
			set { SetProperty(DestinationDirectoryProperty, ref _destinationDirectory, value); }
		}
		private static PropertyInfo<string> ExtensionProperty = RegisterProperty<string>(new PropertyInfo<string>("Extension"));
		public string Extension
		{
			get { return GetProperty(ExtensionProperty); }
			set { SetProperty(ExtensionProperty, value); }
		}
		private static PropertyInfo<string> DestinationSubDirectoryProperty = RegisterProperty<string>(new PropertyInfo<string>("DestinationSubDirectory"));
		public string DestinationSubDirectory
		{
			get { return GetProperty(DestinationSubDirectoryProperty); }
			set { SetProperty(DestinationSubDirectoryProperty, value); }
		}
		private static PropertyInfo<string> PreviewProperty = RegisterProperty<string>(new PropertyInfo<string>("Preview"));
		public string Preview
		{
			get { return GetProperty(PreviewProperty, _preview); }
			set { SetProperty(PreviewProperty, ref _preview, value); }
		}

		private static PropertyInfo<string> FullFileNameProperty = RegisterProperty<string>(new PropertyInfo<string>("FullFileName", "File Name"));
		/// <summary>
		/// When this field changes, we read the file and populate all the fields.
		/// </summary>
		public string FullFileName
		{
			get { return GetProperty(FullFileNameProperty); }
			set
			{
				// Only a different path resets the cache and re-reads the file, so assigning the
				// same path again does not refresh the bytes from disk.
				if (!string.Equals(value, FullFileName))
				{
					// A new file name invalidates any empirical state info
					_fileExists = null;
					SetProperty(FullFileNameProperty, value);
					// For a missing file, ReadFile only sets size 0 and a note; bytes, timestamps
					// and extension keep their earlier values.
					ReadFile(value);
				}
			}
		}

		private bool? _fileExists;
		public bool FileExists
		{
			get
			{
				// Checked once per name; a null or empty name gives false without touching the
				// disk.
				if (!_fileExists.HasValue && (!string.IsNullOrEmpty(FullFileName)))
					_fileExists = (File.Exists(FullFileName));

				return (_fileExists.GetValueOrDefault());
			}
		}

		/// <summary>
		/// Fills every derived property from the file at value. Only a SerializationException is
		/// turned into Note; other exceptions leave the FullFileName setter.
		/// </summary>
		private void ReadFile(string value)
		{
			Note = string.Empty;
			if (File.Exists(value))
			{
				// Includes the dot, e.g. "a.log" gives ".LOG", which is the form the comparisons
				// and switch below expect.
				Extension = Path.GetExtension(value).ToUpperInvariant();
				FileName = Path.GetFileName(value);
				LastModified = File.GetLastWriteTime(value);
				Created = File.GetCreationTime(value);
				LastAccessed = File.GetLastAccessTime(value);
				using (var fs = new FileStream(value, FileMode.Open, FileAccess.Read))
				{
					try
					{
						TheSize = fs.Length;
						var enc = new UTF8Encoding();
						// Log files over the cap are not refused; only their last maxAllowedSize
						// bytes are kept.
						if ((Extension == ".LOG") && (fs.Length > maxAllowedSize))
						{
							var streamReader = new StreamReader(fs);
							// For a 3,000,000-byte log this seeks to position 2,000,000, so
							// TheSize becomes 1,000,000.
							streamReader.BaseStream.Seek((-maxAllowedSize), SeekOrigin.End);
							TheSize = (fs.Length - streamReader.BaseStream.Position);
							TheBytes = new byte[TheSize];
							var total = 0;
							// Stream.Read may return fewer bytes than asked, so the loop keeps
							// reading until the buffer is full.
							while (total < TheSize)
							{
								total += streamReader.BaseStream.Read(TheBytes, total, (int)(TheSize - total));
							}
							// Decodes only the final 50,000 bytes of the kept tail as UTF-8.
							Preview = "\r\nLast 50,000 characters in the log\r\n\r\n" + enc.GetString(TheBytes, (int)(TheSize - 50000), 50000);
							Note = string.Format("Actual file size is {0:N0}.  Last {1:N0} bytes will be uploaded.", fs.Length, TheSize);
						}
						else if (fs.Length <= maxAllowedSize)
						{
							TheBytes = new byte[fs.Length];
							var streamReader = new StreamReader(fs);

							var total = 0;
							while (total < fs.Length)
							{
								total += streamReader.BaseStream.Read(TheBytes, total, (int)(fs.Length - total));
							}

							// Report files are shown with a fixed placeholder instead of decoded
							// text.
							if (Extension == ".RPT")
							{
								Preview = "Binary File";
							}
							else if (fs.Length > 20000)	// display only the first 20,000 characters
							{
								// Only the first 20,000 bytes are decoded, e.g. a 500,000-byte
								// text file previews 20,000 bytes.
								Preview = enc.GetString(TheBytes, 0, 20000);
							}
							else
							{
								Preview = enc.GetString(TheBytes);
							}
						}
						else
						{
							// TheSize still holds the real length here, so the AllowedSize rule
							// also reports the file as too large.
							Note = string.Format("File size too large to upload - {0:N0} allowed", maxAllowedSize);
							Preview = string.Empty;
						}

						// Runs for every readable file whatever size branch was taken. The
						// category decides which branch PutPortalFile uses.
						switch (Extension)
						{
							case ".RUL":
								DestinationDirectory = "Imports";
								break;
							case ".RPT":
								DestinationDirectory = "Custom";
								break;
							case ".REX":
								DestinationDirectory = "Custom";
								break;
							case ".SEND":
								DestinationDirectory = "Custom";
								break;
							case ".FCH":
								DestinationDirectory = "Custom";
								break;
							case ".BCH":
								DestinationDirectory = "Update";
								break;
							case ".CSV":
								DestinationDirectory = "Update";
								break;
							case ".XML":
								DestinationDirectory = "Update";
								break;
							case ".TXT":
								DestinationDirectory = "Custom";
								break;
							case ".LOG":
								DestinationDirectory = "Log";
								break;
							default:
								DestinationDirectory = "None";
								break;
						}
					}
					catch (SerializationException se)
					{
						Note = se.Message;
					}
					finally
					{
						// Closes the stream even when reading fails; the using block would also
						// dispose it.
						fs.Close();
					}
				}
			}
			else
			{
				TheSize = 0L;
				Note = "File does not exist";
			}
		}

		private static PropertyInfo<byte[]> TheBytesProperty = RegisterProperty<byte[]>(new PropertyInfo<byte[]>("TheBytes"));
		public byte[] TheBytes
		{
			get { return GetProperty(TheBytesProperty); }
			set { SetProperty(TheBytesProperty, value); }
		}
		private static PropertyInfo<DateTime?> LastModifiedProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("LastModified"));
		public DateTime? LastModified
		{
			get { return GetProperty(LastModifiedProperty); }
			set { SetProperty(LastModifiedProperty, value); }
		}
		private static PropertyInfo<DateTime?> LastAccessedProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("LastAccessed"));
		public DateTime? LastAccessed
		{
			get { return GetProperty(LastAccessedProperty); }
			set { SetProperty(LastAccessedProperty, value); }
		}
		private static PropertyInfo<DateTime?> CreatedProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("Created"));
		public DateTime? Created
		{
			get { return GetProperty(CreatedProperty); }
			set { SetProperty(CreatedProperty, value); }
		}
		private static PropertyInfo<long> TheSizeProperty = RegisterProperty<long>(new PropertyInfo<long>("TheSize", "File Size"));
		public long TheSize
		{
			get { return GetProperty(TheSizeProperty); }
			set { SetProperty(TheSizeProperty, value); }
		}
        private static PropertyInfo<string> NoteProperty = RegisterProperty<string>(new PropertyInfo<string>("Note"));
		public string Note
		{
			get { return GetProperty(NoteProperty); }
			set { SetProperty(NoteProperty, value); }
		}

		#endregion
		#region Business Methods

		[RunLocal]
		protected override void DataPortal_Create()
		{
			// Runs on the client, so a new object starts with the required-name error already
			// recorded.
			ValidationRules.CheckRules();
		}

		/// <summary>
		/// Create a new file upload
		/// </summary>
		/// <returns></returns>
		public new static FileUpload Create()
		{
			var item = DataPortal.Create<FileUpload>();
			item.AutoBeginTrans = false;
			return (item);
		}
		#endregion

		#region BusinessRules and SharedRules
		protected override void AddBusinessRules()
		{
            base.AddBusinessRules();
			// Priorities 1 and 2 run the required check before the existence check on
			// FullFileName.
			ValidationRules.AddRule<FileUpload>(AllowedSize, TheSizeProperty);
			ValidationRules.AddRule(CommonRules.StringRequired, FullFileNameProperty, 1);
            ValidationRules.AddRule<FileUpload>(FileMustExist, FullFileNameProperty, 2);
            // A change to FullFileName also re-runs the size rule attached to TheSize.
            ValidationRules.AddDependentProperty(FullFileNameProperty, TheSizeProperty);
		}

		/// <summary>
		/// Applies only when the file exists, because a missing file is reported by FileMustExist
		/// instead. For example, 0 bytes gives "too small" and 1,000,001 gives "too large".
		/// </summary>
		protected static bool AllowedSize(FileUpload target, RuleArgs e)
		{
			var returnValue = true;
			if (target.FileExists)
			{
				if ((target.TheSize <= 0) || (target.TheSize > maxAllowedSize))
				{
					if (target.TheSize <= 0)
					{
						e.Description = "File size too small";
					}
					else
					{
						e.Description = "File size too large";
					}
					e.Severity = RuleSeverity.Error;
					returnValue = false;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Empty names pass here and are left to StringRequired, so the user sees one message, not
		/// two.
		/// </summary>
		protected static bool FileMustExist(FileUpload target, RuleArgs e)
		{
			var returnValue = true;
			if ((!string.IsNullOrEmpty(target.FullFileName)) && (!target.FileExists))
			{
				e.Description = string.Format("File '{0}' does not exist", target.FullFileName);
				returnValue = false;
			}
			return returnValue;
		}

		#endregion

		#region Common Authorizations
		#endregion

		#region Extension Methods

		[Serializable]
		public class PutPortalFileReturn
		{
			public bool Success { get; set; }
			public string Note { get; set; }
		}

		[Serializable]
		private class PutPortalFile : Csla.WORMapper.CommandWithArg<PutPortalFileReturn, PutPortalFile, FileUpload>
		{
			protected override void DataPortal_Execute()
			{
				// _arg is the FileUpload passed to Execute by Upload.
				var item = _arg;
				_result = new PutPortalFileReturn();
				_result.Success = false;
				var importFileName = string.Empty;
				var basePath = string.Empty;

				try
				{
					// "Update" files go into a BinaryImage record rather than the file system and
					// return early, so none of the path checks below apply to them.
					if (item.DestinationDirectory == "Update")
					{
						var bin = BinaryImage.Create();
						bin.ImageSourceType = 1;	//	for FileUpload
						bin.ImageDescription = "Uploaded by: " + ContextHelper.UserID;
						// Drops the leading dot, e.g. ".CSV" becomes "CSV".
						bin.FileExt = item.Extension.Substring(1);
						bin.FileName = item.FileName;
						bin.ImageData = item.TheBytes;
						bin.Save();
						_result.Success = true;
						_result.Note = item.FileName + " transfered successfully";
						EventLog.LogAnEvent("{0} uploaded", EventLogTypes.PortalEvent, "Upload To Update", item.FileName, item.FileName);
						return;
					}
					else if (item.DestinationDirectory == "Custom")
					{
						basePath = RangerBO.GetCustomPath();
						if (!string.IsNullOrEmpty(item.DestinationSubDirectory))
						{
							importFileName = Path.Combine(basePath, item.DestinationSubDirectory);
							// Checked before CreateDirectory so a subfolder such as "..\x" cannot
							// create folders outside the custom path.
							if (!IsWithinFolder(basePath, importFileName))
							{
								_result.Note = "The destination folder is not valid";
								return;
							}
							try
							{
								// A creation failure is ignored here; if the folder is still
								// missing, File.Create below throws and the outer catch turns that
								// into Note.
								Directory.CreateDirectory(importFileName);
							}
							catch (Exception)
							{
							}
							importFileName = Path.Combine(importFileName, item.FileName);
						}
						else
						{
							importFileName = Path.Combine(RangerBO.GetCustomPath(), item.FileName);
						}
					}
                    else if (item.DestinationDirectory == "Log")
					{
                        importFileName = GlobalSettingsCache.LogPath;
                        basePath = importFileName;
                        // An empty log path leaves importFileName empty, so the upload stops at
                        // the empty-name check below.
                        if (!string.IsNullOrEmpty(importFileName))
                        {
                            importFileName = Path.Combine(importFileName, item.FileName);
                        }
                        else
                        {
                            _result.Note = "Log Path has not been specified";
                        }
					}
					else if (item.DestinationDirectory == "Imports")
					{
                        basePath = Path.Combine(GlobalSettingsCache.DataPath, "Imports");
                        importFileName = Path.Combine(basePath,item.FileName);
					}

					if (string.IsNullOrEmpty(importFileName))
					{
						_result.Note = "This file type is not supported by Upload";
						return;
					}

					// Also catches a FileName that climbs out of the folder, e.g. "..\a.txt".
					if (!IsWithinFolder(basePath, importFileName))
					{
						_result.Note = "The destination file name is not valid";
						return;
					}

					// File.Create overwrites any existing file of the same name.
					using (var fileStream = File.Create(importFileName, 4096, FileOptions.None))
					{
						// Writes TheSize bytes, which for a trimmed log is the length of the tail,
						// not of the source file.
						fileStream.Write(item.TheBytes, 0, (int)item.TheSize);
						fileStream.Close();
						// Copies the source file's timestamps read by ReadFile onto the written
						// copy.
						File.SetLastAccessTime(importFileName, item.LastAccessed.Value);
						File.SetLastWriteTime(importFileName, item.LastModified.Value);
						File.SetCreationTime(importFileName, item.Created.Value);
						// Used only in the event-log text to show the subfolder.
						var nf = string.IsNullOrEmpty(item.DestinationSubDirectory) ? string.Empty : "\\" + item.DestinationSubDirectory;
						_result.Success = true;
						_result.Note = item.FileName + " Uploaded successfully";
						EventLog.LogAnEvent(_result.Note + " to " + item.DestinationDirectory + nf, EventLogTypes.PortalEvent, "Upload " + item.DestinationDirectory, item.FileName, string.Empty);
					}
				}
				catch (Exception e)
				{
					_result.Note = e.Message;
				}
				finally
				{
					// Drops the reference so the command no longer holds the uploaded object and
					// its bytes after it finishes.
					_arg = null;
				}
			}

			/// <summary>
			/// Normalizes both paths and trims trailing separators, then compares them
			/// case-insensitively. The path counts as inside when it equals the root or starts with
			/// the root plus a separator, so root C:\Data\Custom rejects C:\Data\CustomX\a. An
			/// empty folder means the current directory.
			/// </summary>
			private static bool IsWithinFolder(string folder, string path)
			{
				var root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				var full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				return string.Equals(full, root, StringComparison.OrdinalIgnoreCase)
					|| full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
			}
		}
		#endregion
		#region Data Access

		/// <summary>
		/// Returns the command's result. Failures inside the command show up as Success false with
		/// the reason in Note, not as exceptions.
		/// </summary>
		public FileUpload.PutPortalFileReturn Upload()
		{
			Preview = string.Empty; // force the mobile object to return
			return (PutPortalFile.Execute(this));
		}

		#endregion
    }
}
