// Stand-in for DevExpress.Web.ASPxUploadControl (DevExpress ASP.NET upload control): the upload
// validation settings, the uploaded file and the upload-complete event arguments that
// PrireZa.Web.Base.Util.Helper.UploadControlHelper builds and handles. Written from that caller.
using System;
using System.IO;
using System.Web;

namespace DevExpress.Web.ASPxUploadControl
{
    /// <summary>
    /// Which files an upload accepts: by extension (any when none are listed) and size in bytes
    /// (any when 0).
    /// </summary>
    public class ValidationSettings
    {
        public ValidationSettings()
        {
            AllowedFileExtensions = new string[0];
            NotAllowedFileExtensionErrorText = "This file extension isn't allowed";
            MaxFileSizeErrorText = "File size exceeds the maximum allowed size";
        }

        public string[] AllowedFileExtensions { get; set; }

        public long MaxFileSize { get; set; }

        public string NotAllowedFileExtensionErrorText { get; set; }

        public string MaxFileSizeErrorText { get; set; }
    }

    /// <summary>
    /// A file posted to an upload control, checked against the control's validation settings.
    /// </summary>
    public class UploadedFile
    {
        private readonly HttpPostedFile _postedFile;

        public UploadedFile(HttpPostedFile postedFile)
        {
            _postedFile = postedFile;
            IsValid = true;
        }

        /// <summary>
        /// The file's name without the client's folder.
        /// </summary>
        public string FileName
        {
            get { return Path.GetFileName(_postedFile.FileName) ?? string.Empty; }
        }

        public string ContentType
        {
            get { return _postedFile.ContentType; }
        }

        public long ContentLength
        {
            get { return _postedFile.ContentLength; }
        }

        public Stream FileContent
        {
            get { return _postedFile.InputStream; }
        }

        public byte[] FileBytes
        {
            get
            {
                Stream stream = _postedFile.InputStream;
                stream.Position = 0;
                byte[] bytes = new byte[_postedFile.ContentLength];
                int read = 0;
                while (read < bytes.Length)
                {
                    int n = stream.Read(bytes, read, bytes.Length - read);
                    if (n <= 0)
                        break;
                    read += n;
                }
                return bytes;
            }
        }

        public bool IsValid { get; internal set; }

        public string ErrorText { get; internal set; }

        /// <summary>
        /// Writes the file to a path on the server, replacing a file already there.
        /// </summary>
        public void SaveAs(string fileName)
        {
            SaveAs(fileName, true);
        }

        public void SaveAs(string fileName, bool allowOverwrite)
        {
            if (!allowOverwrite && File.Exists(fileName))
                throw new IOException("The file '" + fileName + "' already exists.");
            string folder = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            _postedFile.SaveAs(fileName);
        }

        /// <summary>
        /// Marks the file invalid when its extension is not allowed or it is too big.
        /// </summary>
        internal void Validate(ValidationSettings settings)
        {
            if (settings == null)
                return;
            if (string.IsNullOrEmpty(FileName))
            {
                IsValid = false;
                ErrorText = "No file was posted";
                return;
            }
            if (settings.AllowedFileExtensions != null && settings.AllowedFileExtensions.Length > 0)
            {
                string extension = Path.GetExtension(FileName);
                if (Array.FindIndex(settings.AllowedFileExtensions, e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase)) < 0)
                {
                    IsValid = false;
                    ErrorText = settings.NotAllowedFileExtensionErrorText;
                    return;
                }
            }
            if (settings.MaxFileSize > 0 && ContentLength > settings.MaxFileSize)
            {
                IsValid = false;
                ErrorText = settings.MaxFileSizeErrorText;
            }
        }
    }

    /// <summary>
    /// Raised once per uploaded file; the handler may set CallbackData for the client.
    /// </summary>
    public class FileUploadCompleteEventArgs : EventArgs
    {
        public FileUploadCompleteEventArgs(UploadedFile uploadedFile)
        {
            UploadedFile = uploadedFile;
            IsValid = uploadedFile == null || uploadedFile.IsValid;
            ErrorText = uploadedFile == null ? null : uploadedFile.ErrorText;
        }

        public UploadedFile UploadedFile { get; private set; }

        public string CallbackData { get; set; }

        public bool IsValid { get; set; }

        public string ErrorText { get; set; }
    }
}
