namespace ValviVik.PrireZa.BOL.Util
{
	using System;
	using System.IO;
	using System.Net;
	using System.Net.Mail;
	using System.Net.Security;
	using System.ComponentModel;
	using System.Collections.Generic;
	using Csla;
	using Csla.Validation;
	using System.Security.Cryptography.X509Certificates;
	using System.Configuration;
	using PrireZa.BOL.Diagnostics;

	using System.Collections.Concurrent;
	using System.Net.NetworkInformation;
	using System.Threading;

	using ValviVik.PrireZa.BOL.Managers;
	using ValviVik.PrireZa.Data;
	using ValviVik.PrireZa.Data.Util;
	using ValviVik.PrireZa.Util;
	using System.Text;
	using System.Linq;

	/// <summary>
	/// Stores options for an external export destination.
	/// </summary>
	[Serializable]
	public partial class TransportClient : BusinessBase<TransportClient>
	{
		#region Constants

		/// <summary>
		/// Section name passed as the first argument to every GlobalSettingsCache Get and Write in
		/// this class.
		/// </summary>
		private const string OPTIONS = "Options";

		#endregion

		#region Class Variables

		/// <summary>
		/// Taken from the key of the name/value pair in Fetch and returned by GetIdValue as the
		/// object's CSLA identity.
		/// </summary>
		private int _id;
		/// <summary>
		/// Taken from the value of the pair; it picks the settings key prefix and which protocol
		/// branches run in load, save and test. LoadOptionSettings and TestConnection compare it
		/// with "SMTP" ignoring case, while UpdateOptionSettings and CanTestConnection compare
		/// exactly.
		/// </summary>
		private string _protocolName;

		/// <summary>
		/// 0 means no credentials; 1, 2 and 3 make Send attach a NetworkCredential, and
		/// UsernameCheck requires a username whenever the value is not 0.
		/// </summary>
		private int _authenticate;
		private int _port;
		private bool _useSsl;
		private bool _useActiveMode;

		/// <summary>
		/// Loading sets only "text/plain", "text/html" or "text/csv"; saving writes any value other
		/// than plain or html as Mime=1, HTML=0.
		/// </summary>
		private string _MIMEType;
		private bool _canTestConnection;
		/// <summary>
		/// Holds handlers that fail the public and serializable test in the event accessor; being
		/// NonSerialized, they are dropped when the object is serialized, while
		/// _serializeableHandlers is serialized with it.
		/// </summary>
		[NonSerialized]
		private EventHandler<TestConnectionEventArgs> _nonSerializeableHandlers;
		private EventHandler<TestConnectionEventArgs> _serializeableHandlers;
		/// <summary>
		/// Set by TestConnection and cleared once a send reports its outcome, so only test sends
		/// raise TestConnectionEvent.
		/// </summary>
		private bool _waitingForTestResults;
		/// <summary>
		/// Lets OnPropertyChanged rerun all validation rules only on the first property change
		/// after a fetch.
		/// </summary>
		private bool _bSeenPropertyChange;

		/// <summary>
		/// Guards the static count of asynchronous sends and transfers in flight; every instance
		/// shares it.
		/// </summary>
		private static ReaderWriterLock activeAsyncLocker = new ReaderWriterLock();
		[NonSerialized]
		private static int _activeAsyncs = 0;

		#endregion

		#region Properties

		/// <summary>
		/// CSLA uses this value as the object's identity when comparing business objects.
		/// </summary>
		protected override object GetIdValue()
		{
			return _id;
		}

		/// <summary>
		/// Marks Id as primary key and identity for data-bound designers; it has no setter because
		/// the id comes only from the fetched pair.
		/// </summary>
		[System.ComponentModel.DataObjectField(true, true)]
		public int Id
		{
			get
			{
				CanReadProperty("Id", true);
				return _id;
			}
		}

		public string ProtocolName
		{
			// Read-only and without an authorization check; it is set only by Fetch.
			get { return _protocolName; }
		}

		public string SenderName
		{
			get
			{
				CanReadProperty("SenderName", true);
				return _senderName;
			}
			// Same pattern as the other string setters: null is stored as an empty string, and
			// PropertyHasChanged runs only when the value really differs, so assigning the current
			// value does not make the object dirty.
			set
			{
				CanWriteProperty("SenderName", true);
				if (value == null) { value = string.Empty; }
				if (_senderName == null || !_senderName.Equals(value))
				{
					_senderName = value;
					PropertyHasChanged("SenderName");
				}
			}
		}

		/// <summary>
		/// Email address of the sender.
		/// </summary>
		public string Address
		{
			get
			{
				CanReadProperty(true);
				return _address;
			}
			set
			{
				CanWriteProperty(true);
				if (value == null) value = string.Empty;
				if (_address == null || !_address.Equals(value))
				{
					_address = value;
					PropertyHasChanged("Address");
				}
			}
		}

		/// <summary>
		/// Changing this value also rechecks the Username rule because of the dependent-property
		/// link added in AddBusinessRules.
		/// </summary>
		public int Authenticate
		{
			get
			{
				CanReadProperty(true);
				return _authenticate;
			}
			set
			{
				CanWriteProperty(true);
				if (!_authenticate.Equals(value))
				{
					_authenticate = value;
					PropertyHasChanged("Authenticate");
				}
			}
		}

		public string Username
		{
			get
			{
				CanReadProperty(true);
				return _username;
			}
			set
			{
				CanWriteProperty(true);
				if (value == null) value = string.Empty;
				if (_username == null || !_username.Equals(value))
				{
					_username = value;
					PropertyHasChanged("Username");
				}
			}
		}

		public string Password
		{
			get
			{
				CanReadProperty(true);
				return _password;
			}
			set
			{
				CanWriteProperty(true);
				if (value == null) value = string.Empty;
				if (_password == null || !_password.Equals(value))
				{
					_password = value;
					PropertyHasChanged("Password");
				}
			}
		}

		public string Host
		{
			get
			{
				CanReadProperty(true);
				return _host;
			}
			set
			{
				CanWriteProperty(true);
				if (value == null) value = string.Empty;
				if (_host == null || !_host.Equals(value))
				{
					_host = value;
					PropertyHasChanged("Host");
				}
			}
		}

		/// <summary>
		/// Validation keeps this between 1 and 32000 inclusive; a value outside that range becomes
		/// a broken rule and blocks TestConnection.
		/// </summary>
		public int Port
		{
			get
			{
				CanReadProperty(true);
				return _port;
			}
			set
			{
				CanWriteProperty(true);
				if (!_port.Equals(value))
				{
					_port = value;
					PropertyHasChanged("Port");
				}
			}
		}

		public bool UseSsl
		{
			get
			{
				CanReadProperty(true);
				return _useSsl;
			}
			set
			{
				CanWriteProperty(true);
				if (!_useSsl.Equals(value))
				{
					_useSsl = value;
					PropertyHasChanged("UseSsl");
				}
			}
		}

		public bool UseActiveMode
		{
			get
			{
				CanReadProperty(true);
				return _useActiveMode;
			}
			set
			{
				CanWriteProperty(true);
				if (!_useActiveMode.Equals(value))
				{
					_useActiveMode = value;
					PropertyHasChanged("UseActiveMode");
				}
			}
		}

		public string SshKeyFile
		{
			get
			{
				CanReadProperty(true);
				return _sshKeyFile;
			}
			set
			{
				CanWriteProperty(true);
				if (value == null) value = string.Empty;
				if (_sshKeyFile == null || !_sshKeyFile.Equals(value))
				{
					_sshKeyFile = value;
					PropertyHasChanged("SshKeyFile");
				}
			}
		}

		public string SshPassphrase
		{
			get
			{
				CanReadProperty(true);
				return _sshPassphrase;
			}
			set
			{
				CanWriteProperty(true);
				if (value == null) value = string.Empty;
				if (_sshPassphrase == null || !_sshPassphrase.Equals(value))
				{
					_sshPassphrase = value;
					PropertyHasChanged("SshPassphrase");
				}
			}
		}

		/// <summary>
		/// The placeholder "ANY_IP_ADDRESS" stands for an empty stored value: loading substitutes
		/// it, and the Email save path writes it back as an empty string.
		/// </summary>
		public string BoundIP
		{
			get
			{
				CanReadProperty(true);
				return _boundIP;
			}
			set
			{
				CanWriteProperty(true);
				if (value == null) value = string.Empty;
				if (!_boundIP.Equals(value))
				{
					_boundIP = value;
					PropertyHasChanged("BoundIP");
				}
			}
		}

		/// <summary>
		/// Starts as the ISO-8859-1 code page from the field initializer, and can be replaced by
		/// the stored charset during load.
		/// </summary>
		public int EncodingCodePage
		{
			get
			{
				CanReadProperty(true);
				return _encodingCodePage;
			}
			set
			{
				CanWriteProperty(true);
				if (!_encodingCodePage.Equals(value))
				{
					_encodingCodePage = value;
					PropertyHasChanged("EncodingCodePage");
				}
			}
		}

		public string MIMEType
		{
			get
			{
				CanReadProperty(true);
				return _MIMEType;
			}
			set
			{
				CanWriteProperty(true);
				if (value == null) value = string.Empty;
				if (!_MIMEType.Equals(value))
				{
					_MIMEType = value;
					PropertyHasChanged("MIMEType");
				}
			}

		}

		/// <summary>
		/// True only when the protocol name is exactly "SMTP", the case in which TestConnection
		/// sends a test mail.
		/// </summary>
		public bool CanTestConnection
		{
			get
			{
				CanReadProperty(true);
				return ((ProtocolName == "SMTP"));
			}
		}

		/// <summary>
		/// Both accessors take the reader/writer lock with a timeout of -1, which waits without
		/// limit.
		/// </summary>
		public static int ActiveAsyncs
		{
			get
			{
				activeAsyncLocker.AcquireReaderLock(-1);
				int aa = _activeAsyncs;
				activeAsyncLocker.ReleaseReaderLock();
				return aa;
			}
			set
			{
				activeAsyncLocker.AcquireWriterLock(-1);
				_activeAsyncs = value;
				activeAsyncLocker.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Called before an async send starts; each completion handler calls DecrementActiveAsyncs
		/// in its finally block so the count drops when the transfer ends.
		/// </summary>
		private void IncrementActiveAsyncs()
		{
			ActiveAsyncs++;
		}

		private void DecrementActiveAsyncs()
		{
			ActiveAsyncs--;
		}

		/// <summary>
		/// Not loaded from or saved to settings; only the send-side SftpFileProcessor receives it.
		/// </summary>
		public bool SFTPSkipCurrentDirectory { get; set; }

		#endregion

		#region Events

		/// <summary>
		/// Used to halt the serialization of handlers that would require the class to implement ISerializable.
		/// </summary>
		public class TestConnectionEventArgs : EventArgs
		{
			//Struct
			private string _message;
			private bool _testPassed;

			//Constructor

			public TestConnectionEventArgs(string s, bool passed)
			{
				// Carries the text shown to the user and whether the test passed; handlers may
				// change both through the setters.
				_message = s;
				_testPassed = passed;
			}

			//Properties
			public string Message
			{
				get { return _message; }
				set { _message = value; }
			}

			public bool TestPassed
			{
				get { return _testPassed; }
				set { _testPassed = value; }
			}
		}

		/// <summary>
		/// Puts each handler into one of two delegate fields: the serializable list only when its
		/// method is public and its declaring type is serializable or the method is static. Remove
		/// applies the same test, so a handler is removed from the list it was added to.
		/// </summary>
		public event EventHandler<TestConnectionEventArgs> TestConnectionEvent
		{
			add
			{
				// Classes must be Type declared with Serializable or Static and Handler declared Public to be serializeable.
				if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
				{
					this._serializeableHandlers += value;
				}
				else
				{
					this._nonSerializeableHandlers += value;
				}
			}
			remove
			{
				// Classes must be Type declared with Serializable or Static and Handler declared Public to be serializeable.
				if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
				{
					this._serializeableHandlers -= value;
				}
				else
				{
					this._nonSerializeableHandlers -= value;
				}
			}
		}

		/// <summary>
		/// The non-serializable handlers run first, then the serializable ones; each delegate is
		/// copied to a local so the null check and the call use the same instance.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		protected virtual void OnTestConnectionEvent(TestConnectionEventArgs e)
		{
			// do any nonserializeablehandlers...
			EventHandler<TestConnectionEventArgs> nonserializeableHander = this._nonSerializeableHandlers;
			if (nonserializeableHander != null)
			{
				nonserializeableHander(this, e);
			}
			// now do any serializeablehandlers...
			EventHandler<TestConnectionEventArgs> serializeableHander = this._serializeableHandlers;
			if (serializeableHander != null)
			{
				serializeableHander(this, e);
			}
		}

		#endregion
		
		#region Business Methods

		/// <summary>
		/// Port gets a minimum of 1 and a maximum of 32000; the dependent-property flag true makes
		/// a change to either Username or Authenticate recheck the other.
		/// </summary>
		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
			// Rule for Address registered with priority 1.
			ValidationRules.AddRule<TransportClient>(ValidEmailAddressCheck, "Address", 1);
			ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("Port", 1));
			ValidationRules.AddRule(CommonRules.IntegerMaxValue, new CommonRules.IntegerMaxValueRuleArgs("Port", 32000));
			ValidationRules.AddRule<TransportClient>(UsernameCheck, "Username");
			ValidationRules.AddDependentProperty("Username", "Authenticate", true);
		}

		/// <summary>
		/// An empty address passes; any other address must parse as a MailAddress, and the
		/// exception message from the constructor becomes the broken rule's description. For
		/// example, "abc" fails with that parser's format message.
		/// </summary>
		protected static bool ValidEmailAddressCheck(TransportClient target, RuleArgs e)
		{
			bool passed = true;
			if (!String.IsNullOrEmpty(target._address))
			{
				try
				{
					MailAddress m = new MailAddress(target._address);
				}
				catch (Exception x)
				{
					e.Description = x.Message;
					passed = false;
				}
			}
			return passed;
		}

		/// <summary>
		/// Passes when Authenticate is 0 or a username is set; for example, Authenticate=1 with
		/// Username="" fails with the message below.
		/// </summary>
		protected static bool UsernameCheck(TransportClient target, RuleArgs e)
		{
			bool passed = (target.Authenticate == 0) || (!string.IsNullOrEmpty(target.Username));
			if (!passed) e.Description = "Please specify a valid username";
			return passed;
		}

		protected override void AddAuthorizationRules()
		{
			base.AddAuthorizationRules();
		}

		/// <summary>
		/// Factory for an existing protocol entry: it builds the object from stored settings and
		/// leaves it marked old and not dirty.
		/// </summary>
		internal static TransportClient GetTransportClient(Csla.NameValueListBase<int, string>.NameValuePair kvPair)
		{
			return new TransportClient(kvPair);
		}

		#endregion

		#region Constructors

		private string _senderName = string.Empty;
		private string _address = string.Empty;
		private string _username = string.Empty;
		private string _password = string.Empty;
		private string _host = string.Empty;
		private string _sshKeyFile = string.Empty;
		private string _sshPassphrase = string.Empty;
		private string _boundIP = string.Empty;
		private int _encodingCodePage = Encoding.GetEncoding("iso-8859-1").CodePage;

		/// <summary>
		/// Marked as a child so it is saved through its parent calling Update; the rules are
		/// checked at once so a new object starts with its broken rules known.
		/// </summary>
		private TransportClient()
		{
			DisableIEditableObject = true;
			MarkAsChild();
			ValidationRules.CheckRules();
		}

		/// <summary>
		/// Unlike the parameterless constructor, this one does not run CheckRules; the rules first
		/// run on the first property change, through OnPropertyChanged.
		/// </summary>
		private TransportClient(Csla.NameValueListBase<int, string>.NameValuePair kvPair)
		{
			DisableIEditableObject = true;
			MarkAsChild();
			Fetch(kvPair);
			this.MarkOld();
		}

		private void Fetch(Csla.NameValueListBase<int, string>.NameValuePair kvPair)
		{
			_id = kvPair.Key;
			_protocolName = kvPair.Value;
			LoadOptionSettings();
			this.MarkOld();
		}

		/// <summary>
		/// Each key is the table name plus a suffix; for example, protocol "SMTP" reads "EmailHost"
		/// and "EmailPort", while "FTP" reads "FTPHost" and "FTPPort". Username and password are
		/// read into locals and passed through CryptString last.
		/// </summary>
		private void LoadOptionSettings()
		{
			string tableName = _protocolName.Equals("SMTP", StringComparison.InvariantCultureIgnoreCase) ? "Email" : _protocolName;

			_senderName = GlobalSettingsCache.Get(OPTIONS, (tableName + "Name"), string.Empty);
			_address = GlobalSettingsCache.Get(OPTIONS, (tableName + "Address"), string.Empty);

			_authenticate = GlobalSettingsCache.Get(OPTIONS, (tableName + "Authenticate"), 0);

			string username = GlobalSettingsCache.Get(OPTIONS, (tableName + "Username"), string.Empty);
			string password = GlobalSettingsCache.Get(OPTIONS, (tableName + "Password"), string.Empty);
			_host = GlobalSettingsCache.Get(OPTIONS, (tableName + "Host"), string.Empty);

			// The default port depends on the protocol: SMTP 25, FTP 20, HTTP 80, HTTPS 443, SFTP
			// 22, and 25 for any other name. A stored Port setting overrides it. The FTP, HTTP and
			// HTTPS checks compare with the upper-cased scheme name, so they match only "FTP",
			// "HTTP" and "HTTPS".
			int port_default = 25;
			if (_protocolName == "SMTP")
				port_default = 25;
			else if (_protocolName == TransportScheme.ftp.ToString().ToUpperInvariant())
			{
				port_default = 20; 
				// Only FTP loads active mode; the stored default false selects passive mode, and
				// other protocols keep false.
				_useActiveMode = GlobalSettingsCache.Get(OPTIONS, (tableName + "UseActiveMode"), false);    // default to passive
			}
			else if (_protocolName == TransportScheme.http.ToString().ToUpperInvariant())
				port_default = 80;
			else if (_protocolName == TransportScheme.https.ToString().ToUpperInvariant())
				port_default = 443;
			else if (_protocolName == "SFTP")
			{
				port_default = 22;
				_sshKeyFile = GlobalSettingsCache.Get(OPTIONS, (tableName + "SshKeyFile"), string.Empty);
				// The stored SFTP passphrase passes through CryptString with the flag false before
				// it lands in the field; UpdateOptionSettings uses true on the way back.
				ValviVik.CPPNativeProxy.PasswordManagerBase.CryptString(GlobalSettingsCache.Get(OPTIONS, (tableName + "SshPassphrase"), string.Empty), ref this._sshPassphrase, false);
			}
			_port = GlobalSettingsCache.Get(OPTIONS, tableName + "Port", port_default);
			
			_useSsl = GlobalSettingsCache.Get(OPTIONS, tableName + "UseSSL", false);
			
			_boundIP = GlobalSettingsCache.Get(OPTIONS, tableName + "BoundIP", string.Empty);
			if (String.IsNullOrEmpty(_boundIP))
			{
				_boundIP = "ANY_IP_ADDRESS";
			}
			
			// The stored EncodingCharset name, defaulting to the body name of the current
			// encoding, picks the encoding whose code page is kept. With nothing stored, the
			// ISO-8859-1 default stays.
			Encoding enc = Encoding.GetEncoding(_encodingCodePage);
			string encodingFriendly = GlobalSettingsCache.Get(OPTIONS, tableName + "EncodingFriendly", enc.EncodingName);
			enc = Encoding.GetEncoding(GlobalSettingsCache.Get(OPTIONS, tableName + "EncodingCharset", enc.BodyName));
			if (enc != null)
				_encodingCodePage = enc.CodePage;

			// Mime defaults to 1 and HTML to 0, so with neither key stored the result is text/csv.
			// Mime=1 with HTML=1 gives text/html, and Mime=0 gives text/plain whatever HTML holds.
			_MIMEType = "text/plain"; //'Mime=0 & HTML=0 = MIME_TEXT/PLAIN
			//Mime=1 & HTML=0 = MIME_TEXT/CSV
			//Mime=1 & HTML=1 = MIME_TEXT/HTML
			if (GlobalSettingsCache.Get(OPTIONS, tableName + "Mime", 1) > 0 && GlobalSettingsCache.Get(OPTIONS, tableName + "HTML", 0) > 0)
				_MIMEType = "text/html";
			else if (GlobalSettingsCache.Get(OPTIONS, tableName + "Mime", 1) > 0)
				_MIMEType = "text/csv";

			// Credentials go through CryptString with false here and with true in
			// UpdateOptionSettings, so load and save mirror each other.
			ValviVik.CPPNativeProxy.PasswordManagerBase.CryptString(username, ref _username, false);
			ValviVik.CPPNativeProxy.PasswordManagerBase.CryptString(password, ref _password, false);
		}

		#endregion

		#region Internal

		/// <summary>
		/// Called by the parent during save; an object with no changes writes nothing.
		/// </summary>
		internal void Update()
		{
			if (!IsDirty) return;
			UpdateOptionSettings();
		}

		/// <summary>
		/// The Email branch writes the full set, including sender, address, SSL, bound IP, encoding
		/// and MIME flags. Other protocols write authentication, credentials, host and port, plus
		/// SSL and active mode for FTP or key file and passphrase for SFTP. MarkOld at the end
		/// clears IsDirty so a second Update is a no-op.
		/// </summary>
		private void UpdateOptionSettings()
		{
			string tableName;
			string username2Store = string.Empty;
			string password2Store = string.Empty;
			tableName = (_protocolName == "SMTP") ? "Email" : _protocolName;
			if (tableName == "Email")
			{
				GlobalSettingsCache.Write(OPTIONS, (tableName + "Name"), _senderName);
				GlobalSettingsCache.Write(OPTIONS, (tableName + "Address"), _address);
				GlobalSettingsCache.Write(OPTIONS, (tableName + "Authenticate"), _authenticate);
				ValviVik.CPPNativeProxy.PasswordManagerBase.CryptString(_username, ref username2Store, true);
				ValviVik.CPPNativeProxy.PasswordManagerBase.CryptString(_password, ref password2Store, true);
				GlobalSettingsCache.Write(OPTIONS, (tableName + "Username"), username2Store);
				GlobalSettingsCache.Write(OPTIONS, (tableName + "Password"), password2Store);
				GlobalSettingsCache.Write(OPTIONS, (tableName + "Host"), _host);
				GlobalSettingsCache.Write(OPTIONS, (tableName + "Port"), _port);
				GlobalSettingsCache.Write(OPTIONS, (tableName + "UseSSL"), _useSsl);
				// Turning the placeholder back into an empty value means a reload substitutes
				// "ANY_IP_ADDRESS" again rather than storing the placeholder text.
				if (_boundIP.Equals("ANY_IP_ADDRESS", StringComparison.InvariantCultureIgnoreCase))
					GlobalSettingsCache.Write(OPTIONS, (tableName + "BoundIP"), string.Empty);
				else
					GlobalSettingsCache.Write(OPTIONS, (tableName + "BoundIP"), _boundIP);

				// Both the friendly name and the charset name are written; load reads the charset
				// name to find the encoding again.
				Encoding enc = Encoding.GetEncoding(_encodingCodePage);
				if (enc != null)
				{
					GlobalSettingsCache.Write(OPTIONS, tableName + "EncodingFriendly", enc.EncodingName);
					GlobalSettingsCache.Write(OPTIONS, tableName + "EncodingCharset", enc.BodyName);
				}

				// Mime=0 & HTML=0 = MIME_TEXT/PLAIN
				// Mime=1 & HTML=0 = MIME_TEXT/CSV
				// Mime=1 & HTML=1 = MIME_TEXT/HTML
				if (_MIMEType.Equals("text/plain"))
				{
					GlobalSettingsCache.Write(OPTIONS, (tableName + "Mime"), 0);
					GlobalSettingsCache.Write(OPTIONS, (tableName + "HTML"), 0);
				}
				else
				{
					GlobalSettingsCache.Write(OPTIONS, (tableName + "Mime"), 1);
					if (_MIMEType.Equals("text/html"))
						GlobalSettingsCache.Write(OPTIONS, (tableName + "HTML"), 1);
					else
						GlobalSettingsCache.Write(OPTIONS, (tableName + "HTML"), 0);
				}
			}
			else
			{
                GlobalSettingsCache.Write(OPTIONS, (tableName + "Authenticate"), _authenticate);
				ValviVik.CPPNativeProxy.PasswordManagerBase.CryptString(_username, ref username2Store, true);
				ValviVik.CPPNativeProxy.PasswordManagerBase.CryptString(_password, ref password2Store, true);
				GlobalSettingsCache.Write(OPTIONS, (tableName + "Username"), username2Store);
				GlobalSettingsCache.Write(OPTIONS, (tableName + "Password"), password2Store);
				GlobalSettingsCache.Write(OPTIONS, (tableName + "Host"), _host);
				GlobalSettingsCache.Write(OPTIONS, (tableName + "Port"), _port);

				// Among non-mail protocols, only FTP writes UseSSL and UseActiveMode; SFTP writes
				// its key file and passphrase instead.
				if (tableName.Equals(TransportScheme.ftp.ToString().ToUpperInvariant()))
				{
					GlobalSettingsCache.Write(OPTIONS, (tableName + "UseSSL"), _useSsl);
					GlobalSettingsCache.Write(OPTIONS, (tableName + "UseActiveMode"), _useActiveMode);
				}
				else if (tableName.Equals("SFTP"))
				{
					GlobalSettingsCache.Write(OPTIONS, (tableName + "SshKeyFile"), _sshKeyFile);
					string passPhrase2Store = string.Empty;
					ValviVik.CPPNativeProxy.PasswordManagerBase.CryptString(_sshPassphrase, ref passPhrase2Store, true);
					GlobalSettingsCache.Write(OPTIONS, (tableName + "SshPassphrase"), passPhrase2Store);
				}
			}
			this.MarkOld();
		}

		#endregion

		#region Test Connection

		/// <summary>
		/// Any broken rule stops the test: a failure event is raised and false is returned without
		/// sending. For SMTP, a message from the configured address to itself is sent, and
		/// SendEmailSynchronously raises the result event.
		/// </summary>
		public bool TestConnection()
		{
			bool testResult = true;
			if (BrokenRulesCollection.Count > 0)
			{
				string validationReminder = "Test connection cannot be performed until all data entry errors have been fixed.";
				OnTestConnectionEvent(new TestConnectionEventArgs(validationReminder, false));
				return false;
			}
			// Must be set before sending, because SendEmailSynchronously raises
			// TestConnectionEvent only while this flag is true.
			_waitingForTestResults = true;
			if (_protocolName.Equals("SMTP", StringComparison.InvariantCultureIgnoreCase))
			{
				MailMessage Msg = new MailMessage(_address, _address, "Test message from PrireZa", "This message was sent from PrireZa");
				testResult = Send(Msg);
			}
			else if (_protocolName.Equals(TransportScheme.ftp.ToString(), StringComparison.InvariantCultureIgnoreCase))
			{
				throw new NotImplementedException("FTP connection test not yet implemented!");
			}
			else if (_protocolName.Equals(TransportScheme.http.ToString(), StringComparison.InvariantCultureIgnoreCase))
			{
				throw new NotImplementedException("HTTP connection test not yet implemented!");
			}
			else if (_protocolName.Equals(TransportScheme.https.ToString(), StringComparison.InvariantCultureIgnoreCase))
			{
				throw new NotImplementedException("HTTPS connection test not yet implemented!");
			}
			else if (_protocolName.Equals("SFTP", StringComparison.InvariantCultureIgnoreCase))
			{
				throw new NotImplementedException("SFTP connection test not yet implemented!");
			}
			return testResult;
		}

		/// <summary>
		/// On a fetched object, the first named property change reruns every rule once, since the
		/// fetch constructor skipped CheckRules. New objects skip this because their constructor
		/// already checked.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName)
		{
			if (!IsNew && !_bSeenPropertyChange && !String.IsNullOrEmpty(propertyName))
			{
				ValidationRules.CheckRules();
				_bSeenPropertyChange = true;
			}
			base.OnPropertyChanged(propertyName);
		}

		#endregion

		#region Email
		/// <summary>
		/// Returns true whenever no exception escapes; any failure is rethrown as an Exception
		/// naming the host, with the original as the inner exception.
		/// </summary>
		public bool Send(MailMessage mMsg)
		{
			bool succeeded = true;
			SmtpClient smtp = new SmtpClient(_host, _port);
			if (smtp == null)
				return false;

			// The SMTPMailTimeout app setting is taken in milliseconds; for example, "30000" gives
			// 30 seconds. A missing, non-numeric, zero or negative value keeps the SmtpClient
			// default.
			string timeoutValue = ConfigurationManager.AppSettings["SMTPMailTimeout"];
			if (timeoutValue != null)
			{
				int tempTimeout = 0;
				int.TryParse(timeoutValue, out tempTimeout);
				if (tempTimeout > 0)
					smtp.Timeout = tempTimeout;
			}

			bool bNetworkDependent = !NetworkInterface.GetIsNetworkAvailable();

			try
			{
				NetworkCredential networkCredential = null;
				// Modes 1, 2 and 3 supply credentials; mode 0 sends without them.
				switch (_authenticate)
				{
					case 2: // sasl
						networkCredential = new NetworkCredential(_username, _password);
						break;
					case 3: // encrypt
						networkCredential = new NetworkCredential(_username, _password);
						break;
					case 0: // none
						break;
					case 1: //basic
						networkCredential = new NetworkCredential(_username, _password);
						break;
				}
				if (networkCredential != null)
				{
					smtp.Credentials = networkCredential;
				}

				// Delivery always goes over the network to Host and Port, with EnableSsl taken
				// from UseSsl.
				smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
				smtp.EnableSsl = _useSsl;
				SendEmailSynchronously(smtp, mMsg);
			}
			catch (Exception x)
			{
				throw new Exception(string.Format("Error sending message on {0}", smtp.Host), x);
			}
			finally
			{
			}
			return succeeded;
		}

		/// <summary>
		/// Sends once if there are To recipients. A per-recipient failure is caught and logged
		/// without rethrowing, while other SMTP errors are logged and rethrown. It then logs the
		/// recipients that succeeded, reports a pending test, disposes the message and deletes the
		/// attachment files.
		/// </summary>
		private void SendEmailSynchronously(SmtpClient emailClient, MailMessage emailMessage)
		{
			if ((emailClient == null) || (emailMessage == null))
				return;

			// Let's copy the recipients since sending via SMPT will remove them one by one.
			MailAddressCollection origDestAddresses = new MailAddressCollection();
			foreach (MailAddress to in emailMessage.To)
			{
				origDestAddresses.Add(to);
			}
			MailAddressCollection failedDestAddresses = null;
			SmtpFailedRecipientsException recipients = null;
			try
			{
				// With no To recipients nothing is sent, the copied list stays empty, and so
				// nothing is logged as sent and no test event fires.
				if (emailMessage.To.Count > 0)
				{
					emailClient.Send(emailMessage);
				}
			}
			catch (SmtpFailedRecipientsException sfre)
			{
				recipients = sfre;
			}
			catch (SmtpException smtpEx)
			{
				EventLog.LogAnEvent("{0} {2} - {1}", EventLogTypes.Error, "SMTP Fail", "SMTPSendFailure", smtpEx.Message, smtpEx.InnerException, smtpEx.StatusCode);
				throw smtpEx;
			}
			catch (Exception exc)
			{
				throw exc;
			}

			try
			{
				if (recipients != null)
				{
					if (failedDestAddresses == null)
						failedDestAddresses = new MailAddressCollection();
					foreach (SmtpFailedRecipientException sfre in recipients.InnerExceptions)
					{
						string failedRcpt = sfre.FailedRecipient.Substring(1, sfre.FailedRecipient.Length - 2);
						failedDestAddresses.Add(failedRcpt);
						// Remove this recipient from the orgiginal list as we only want to report successes.
						MailAddress failedDestSuccessAddy = origDestAddresses.First(ma => ma.Address.Equals(failedRcpt));
						if (failedDestSuccessAddy != null)
							origDestAddresses.Remove(failedDestSuccessAddy);
					}
					// Logs all failed recipients in one entry; setting recipients to null
					// afterwards marks the failure as handled.
					EventLog.LogAnEvent("{1} {3} - {2} - SMTP Failure To {0}", EventLogTypes.Error, "SMTP Fail", recipients.FailedRecipient, failedDestAddresses, recipients.Message, recipients.InnerException, recipients.StatusCode);
					recipients = null;
				}
			}
			catch (Exception localEx)
			{
			}

			try
			{
				if ((origDestAddresses != null) && (origDestAddresses.Count > 0))
				{
					EventLog.LogAnEvent("SMTP mail sent to {0}", EventLogTypes.Information, "SMTP Mail", origDestAddresses.ToString(), origDestAddresses.ToString());
				}
				// Any failed recipient reports a failed test; otherwise the test passes if at
				// least one recipient remains in the success list.
				if (_waitingForTestResults)
				{
					if ((failedDestAddresses != null) && (failedDestAddresses.Count > 0))
					{
						string validationReminder = string.Format("Failed to send SMTP test message to {0}.", failedDestAddresses.ToString());
						OnTestConnectionEvent(new TestConnectionEventArgs(validationReminder, false));
					}
					else if ((origDestAddresses != null) && (origDestAddresses.Count > 0))
					{
						string validationReminder = string.Format("SMTP test message was sent successfully.");
						OnTestConnectionEvent(new TestConnectionEventArgs(validationReminder, true));
					}
					_waitingForTestResults = false;
				}

				// Attachment names are collected before Dispose, because disposing the message
				// also disposes its attachments and releases their files. Each name is then
				// deleted from TransportManager.TempExportPath.
				LinkedList<string> files2Delete = new LinkedList<string>();

				foreach (System.Net.Mail.Attachment att in emailMessage.Attachments)
				{
					files2Delete.AddLast(att.Name);
				}

				emailMessage.Dispose();
				foreach (string file2Delete in files2Delete)
				{
					try
					{
						File.Delete(Path.Combine(TransportManager.TempExportPath, file2Delete));
					}
					catch (Exception ex)
					{
						// A delete failure is logged, rethrown, and then logged again by the outer
						// catch before it reaches the caller.
						StaticLogger<Debug>.LogError("Delete failed in TransportClient : {0} --> {1}", ex.Message, ex.ToString());
						throw ex;
					}
				}
			}
			catch (Exception x)
			{
				EventLog.LogAnEvent("Send EMail failed to {0} - {1}", EventLogTypes.Error, "Send Mail Failure", emailMessage.To.ToString(), emailMessage.To.ToString(), x.Message);
				throw x;
			}
		}

		/// <summary>
		/// Passes the message as the user state so smtp_SendCompleted can recover it; the counter
		/// is raised before the send starts, and the handler lowers it again.
		/// </summary>
		private void SendEmailAsynchronously(SmtpClient emailClient, MailMessage emailMessage)
		{
			emailClient.SendCompleted += new SendCompletedEventHandler(smtp_SendCompleted);
			IncrementActiveAsyncs();
			emailClient.SendAsync(emailMessage, emailMessage);
		}

		/// <summary>
		/// Recovers the message from the user state, falling back to an empty MailMessage so the
		/// logging below still has a To list.
		/// </summary>
		private void smtp_SendCompleted(Object sender, AsyncCompletedEventArgs e)
		{
			MailMessage msg = null;
			try
			{
				msg = (MailMessage)e.UserState;
			}
			finally
			{
				if (msg == null)
				{
					msg = new MailMessage();
				}
			}

			try
			{
				// A cancelled send becomes an exception, which the outer catch logs and rethrows;
				// the finally still lowers the counter.
				if (e.Cancelled)
				{
					throw new Exception("SMTP EMail send canceled");
				}
				else if (e.Error != null)
				{
					EventLog.LogAnEvent("{1}- {2} - SMTP Failure To {0}", EventLogTypes.Error, "SMTP Fail", msg.To.ToString(), msg.To.ToString(), e.Error.Message, e.Error.InnerException);
					if (_waitingForTestResults)
					{
						string validationReminder = string.Format("Failed to send SMTP test message.\r\n{0}\r\n{1}", e.Error.Message, e.Error.InnerException);
						OnTestConnectionEvent(new TestConnectionEventArgs(validationReminder, false));
						_waitingForTestResults = false;
					}
				}
				else
				{
					EventLog.LogAnEvent("SMTP mail sent to {0}", EventLogTypes.Information, "SMTP Mail", msg.To.ToString(), msg.To.ToString());
					if (_waitingForTestResults)
					{
						string validationReminder = string.Format("SMTP test message was sent successfully.");
						OnTestConnectionEvent(new TestConnectionEventArgs(validationReminder, true));
						_waitingForTestResults = false;
					}
				}

				// Same cleanup as the synchronous path: the attachment names are taken before
				// Dispose, and the files are then deleted from the temp export folder.
				LinkedList<string> files2Delete = new LinkedList<string>();

				foreach (Attachment att in msg.Attachments)
				{
					files2Delete.AddLast(att.Name);
				}

				msg.Dispose();
				foreach (string file2Delete in files2Delete)
				{
					try
					{
						File.Delete(Path.Combine(TransportManager.TempExportPath, file2Delete));
					}
					catch (Exception ex)
					{
						StaticLogger<Debug>.LogError("Delete failed in TransportClient : {0} --> {1}", ex.Message, ex.ToString());
						throw ex;
					}
				}
			}
			catch (Exception x)
			{
				EventLog.LogAnEvent("Send EMail failed to {0} - {1}", EventLogTypes.Error, "Send Mail Failure", msg.To.ToString(), msg.To.ToString(), x.Message);
				throw x;
			}
			finally
			{
				DecrementActiveAsyncs();
			}
		}

		#endregion

		#region Send
		/// <summary>
		/// Get an instance of ISendProcessor according to the protocol scheme in the specified uri.
		/// </summary>
		/// <param name="uriToProcess"></param>
		/// <param name="customHeaders">Header strings(n; entries of name:value pairs with trailing 0x00 null characters for each entry in the string list)</param>
		/// <returns></returns>
		private ISendProcessor GetSendProcessor(System.Uri uriToProcess, List<string> customHeaders)
		{
			// FTP gets the SSL and active-mode settings; HTTP and HTTPS share HttpFileProcessor
			// with the custom headers; SFTP gets the key file, passphrase and skip flag. A null or
			// unrecognized scheme yields null.
			ISendProcessor spProcessor = null;
			if ((uriToProcess != null) && (!string.IsNullOrEmpty(uriToProcess.Scheme)))
			{
				if (uriToProcess.Scheme == Uri.UriSchemeFtp)
				{
					spProcessor = new FtpFileProcessor() { UseSSL = this.UseSsl, UseActiveMode = this.UseActiveMode };
				}
				else if ((uriToProcess.Scheme == Uri.UriSchemeHttp) ||
						 (uriToProcess.Scheme == Uri.UriSchemeHttps))
				{
					spProcessor = new HttpFileProcessor(customHeaders);
				}
				else if (uriToProcess.Scheme == Uri.UriSchemeFile)
				{
					spProcessor = new FileProcessor();
				}
				else if (uriToProcess.Scheme == "sftp")
				{
					spProcessor = new SftpFileProcessor()
					{
						SshKeyFile = this.SshKeyFile,
						SshPassphrase = this.SshPassphrase,
						SkipCurrentDirectory = this.SFTPSkipCurrentDirectory
					};
				}
			}
			return spProcessor;
		}

		/// <summary>
		/// Get an instance of IFetchProcessor according to the protocol scheme in the specified uri.
		/// </summary>
		/// <param name="uriToProcess"></param>
		/// <returns></returns>
		private IFetchProcessor GetFetchProcessor(System.Uri uriToProcess)
		{
			// Same scheme mapping as GetSendProcessor, but without custom headers or the SFTP skip
			// flag.
			IFetchProcessor fpProcessor = null;
			if ((uriToProcess != null) && (!string.IsNullOrEmpty(uriToProcess.Scheme)))
			{
				if (uriToProcess.Scheme == Uri.UriSchemeFtp)
				{
					fpProcessor = new FtpFileProcessor() { UseSSL = this.UseSsl, UseActiveMode = this.UseActiveMode };
				}
				else if ((uriToProcess.Scheme == Uri.UriSchemeHttp) ||
						 (uriToProcess.Scheme == Uri.UriSchemeHttps))
				{
					fpProcessor = new HttpFileProcessor();
				}
				else if (uriToProcess.Scheme == Uri.UriSchemeFile)
				{
					fpProcessor = new FileProcessor();
				}
				else if (uriToProcess.Scheme == "sftp")
				{
					fpProcessor = new SftpFileProcessor()
					{
						SshKeyFile = this.SshKeyFile,
						SshPassphrase = this.SshPassphrase
					};
				}
			}
			return fpProcessor;
		}

		/// <summary>
		/// Returns false for any scheme other than ftp, http, https, file or sftp. Credentials come
		/// from GetCredentials, and any exception thrown while processing turns the result into
		/// false.
		/// </summary>
		public bool Send(Uri destinationUri, List<TransportManager.FileToSend> filesToSend, bool bUpload, List<string> customHeaders = null)
		{
			bool bReturn = true;

			if ((destinationUri.Scheme != Uri.UriSchemeFtp) && (destinationUri.Scheme != Uri.UriSchemeHttp) && (destinationUri.Scheme != Uri.UriSchemeHttps) && (destinationUri.Scheme != Uri.UriSchemeFile) && (destinationUri.Scheme != "sftp"))
				return false;

			ICredentials destinationCreds = GetCredentials(destinationUri);

			try
			{
				if (bUpload)
				{
					// An unsupported scheme would make the processor null, but the check above
					// already excludes that case. Exceptions from the processor are swallowed,
					// and bReturn is set to false.
					bReturn = GetSendProcessor(destinationUri, customHeaders).Send(destinationUri, filesToSend, destinationCreds);
				}
				else
				{	// Download
					// For a download, an FTP processor gets the completion handler attached, and
					// the method returns false.
					IFetchProcessor fetchProcessor = GetFetchProcessor(destinationUri);
					if (fetchProcessor is FtpFileProcessor)
						fetchProcessor.FetchCompleteHandler += new AsyncCompletedEventHandler(web_DownloadFileCompleted);
					bReturn = false;
				}
			}
			catch (Exception exc)
			{
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// Throws for a null manager. Otherwise it stores a UriBuilder made from SourceAddress on
		/// the manager, returns 0 for unsupported schemes, and returns the processor's fetch count;
		/// 0 is returned if the processor throws.
		/// </summary>
		public int Fetch(FetchManager fm)
		{
			int numFilesFetched = 0;

			if (fm == null)
			{
				throw new ArgumentNullException("fm");
			}

			fm.SourceUri = new UriBuilder(fm.SourceAddress);
			if ((fm.SourceUri.Scheme != Uri.UriSchemeFtp) && (fm.SourceUri.Scheme != Uri.UriSchemeHttp) && (fm.SourceUri.Scheme != Uri.UriSchemeHttps) && (fm.SourceUri.Scheme != Uri.UriSchemeFile) && (fm.SourceUri.Scheme != "sftp"))
				return numFilesFetched;

			ICredentials sourceCreds = GetCredentials(fm.SourceUri.Uri);

			try
			{
				numFilesFetched = GetFetchProcessor(fm.SourceUri.Uri).Fetch(fm, sourceCreds);
			}
			catch (Exception exc)
			{
			}
			return numFilesFetched;
		}

		private ICredentials GetCredentials(Uri destUri)
		{
			if (destUri == null) return null;

			string[] userInfo = destUri.UserInfo.Split(':');
			if ((userInfo == null) || (userInfo.Length < 2))
				return new NetworkCredential(Username, Password);

			return new NetworkCredential(userInfo[0], userInfo[1]);
		}
		#endregion

		#region WebEvents
		/// <summary>
		/// User state for an upload: the local source path and the destination, plus an optional
		/// FTP request.
		/// </summary>
		public class SendEm
		{
			public SendEm(string source, string destination)
			{
				Source = source;
				Destination = destination;
			}
			public string Source { get; set; }
			public string Destination { get; set; }
			public FtpWebRequest Request { get; set; }
		}
		/// <summary>
		/// Picks the log action from the async result; the counter is lowered in finally even when
		/// logging throws.
		/// </summary>
		private void web_UploadFileCompleted(object sender, UploadFileCompletedEventArgs e)
		{
			try
			{
				SendEm se = (SendEm)e.UserState;
				if (e.Cancelled)
				{
					LogFileUploadCancellation(se);
				}
				else if (e.Error != null)
				{
					LogFileUploadError(e.Error, se);
				}
				else
				{
					LogFileUploadMessage(se);
				}
			}
			finally
			{
				DecrementActiveAsyncs();
			}
		}
		/// <summary>
		/// On the CMServer role, a failed file is moved into a SendErrors folder beside it,
		/// replacing any earlier copy; for example, C:\out\a.csv goes to C:\out\SendErrors\a.csv.
		/// In other roles, the source file is deleted and an exception is thrown.
		/// </summary>
		public static void LogFileUploadError(Exception e, SendEm se)
		{
			System.Diagnostics.Trace.WriteLine("Something bad happened: " + e.Message);
			EventLog.LogAnEvent("{2}({3}) - WebUpload {1} Failed to {0}", EventLogTypes.Error, "Failed Web Upload", se.Destination, se.Destination, se.Source, e.Message, e.InnerException);
			if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMServer)
			{
				string errorPath = Path.Combine(Path.GetDirectoryName(se.Source), "SendErrors");
				if (!Directory.Exists(errorPath))
					Directory.CreateDirectory(errorPath);

				string errorFile = Path.Combine(errorPath, Path.GetFileName(se.Source));
				// When the source already sits in SendErrors, the two paths are equal, so the file
				// stays put and only a repeat failure is logged.
				if (string.Compare(se.Source, errorFile, StringComparison.OrdinalIgnoreCase) != 0)
				{
					try
					{
						if (File.Exists(errorFile))
						{
							File.Delete(errorFile);
						}
						File.Move(se.Source, errorFile);
					}
					catch (Exception ex)
					{
						StaticLogger<Debug>.LogError("Delete failed in TransportClient : {0} --> {1}", ex.Message, ex.ToString());
						throw ex;
					}
				}
				else
					EventLog.LogAnEvent("Send File failed from SendErrors Folder", EventLogTypes.Error, "Failed Again", Path.GetFileName(se.Source));
			}
			else
			{
				try
				{
					if (File.Exists(se.Source))
					{
						File.Delete(se.Source);
					}
				}
				catch (Exception ex)
				{
					StaticLogger<Debug>.LogError("Delete failed in TransportClient : {0} --> {1}", ex.Message, ex.ToString());
				}
				// The format arguments in order are destination, destination, source and error
				// message; the inner exception is the fifth argument.
				throw new Exception(String.Format("{2}({3}) - WebUpload {1} Failed to {0}", se.Destination, se.Destination, se.Source, e.Message, e.InnerException));
			}
		}
		public static void LogFileUploadMessage(SendEm se)
		{
			System.Diagnostics.Trace.WriteLine("Sucessfully Sent " + se.Source + " To " + se.Destination);
			EventLog.LogAnEvent("WebUpload {1} sent to {0}", EventLogTypes.Information, "Web Upload", se.Destination, se.Destination, se.Source);
		}
		public static void LogFileUploadCancellation(SendEm se)
		{
			System.Diagnostics.Trace.WriteLine("The upload request was cancelled.");
			EventLog.LogAnEvent("Canceled WebUpload {1} to {0}", EventLogTypes.Information, "Canceled Web Upload", se.Destination, se.Destination, se.Source);
		}

		/// <summary>
		/// The user state is the FetchManager that started the download; the counter is lowered in
		/// finally as with uploads.
		/// </summary>
		private void web_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			try
			{
				FetchManager fm = (FetchManager)e.UserState;
				if (e.Cancelled)
				{
					LogFileDownloadCancellation(fm);
				}
				else if (e.Error != null)
				{
					LogFileDownloadError(e.Error, this, fm);
				}
				else
				{
					LogFileDownloadMessage(this, fm);
				}
			}
			finally
			{
				DecrementActiveAsyncs();
			}
		}

		/// <summary>
		/// Replaces any existing destination file with the staged download, records it in
		/// FilesFetched, and deletes the remote source if requested. It then calls Fetch again so
		/// the remote site is polled for further files.
		/// </summary>
		public static void LogFileDownloadMessage(TransportClient tc, FetchManager fm)
		{
			System.Diagnostics.Trace.WriteLine("Web Download Sucess!!");
			// Move File to final location
			try
			{
				if (File.Exists(fm.DestinationFileName))
				{
					File.Delete(fm.DestinationFileName);
				}
			}
			catch (Exception exc)
			{
				StaticLogger<Debug>.LogError("Delete failed in TransportClient : {0} --> {1}", exc.Message, exc.ToString());
			}
			try
			{
				File.Move(fm.DestinationStageFileName, fm.DestinationFileName);
			}
			catch (Exception exc)
			{
				StaticLogger<Debug>.LogError("Delete failed in TransportClient : {0} --> {1}", exc.Message, exc.ToString());
			}
			fm.FilesFetched.Add(fm.DestinationFileName);

			//log successful File Acquisition
			EventLog.LogAnEvent("WebDownload {0} acquired from {1}", EventLogTypes.Information, "Web Download", fm.DestinationFileName, fm.DestinationFileName, fm.TManager.WebAddress);

			if (fm.DeleteSourceFile)
				fm.DeleteWebSourceFile();

			//Find More files to fetch from this remote site.
			if (tc != null)
				tc.Fetch(fm);
		}

		/// <summary>
		/// On the CMServer role, the failure is logged and fetching continues with the next Fetch
		/// call; in other roles, an exception with the same text is thrown instead.
		/// </summary>
		public static void LogFileDownloadError(Exception e, TransportClient tc, FetchManager fm)
		{
			System.Diagnostics.Trace.WriteLine("Something bad happened: " + e.Message);
			if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMServer)
			{
				EventLog.LogAnEvent("{2}({3}) - WebDownload {1} Failed from {0}", EventLogTypes.Error, "Failed Web Download", fm.DestinationFileName, fm.DestinationFileName, fm.TManager.WebAddress, e.Message, e.InnerException);
				if (tc != null)
					tc.Fetch(fm);
			}
			else
			{
				throw new Exception(String.Format("{2}({3}) - WebDownload {1} Failed from {0}", fm.DestinationFileName, fm.DestinationFileName, fm.TManager.WebAddress, e.Message, e.InnerException));
			}
		}

		/// <summary>
		/// Cancellation is only traced and logged as information; fetching does not continue from
		/// here.
		/// </summary>
		public static void LogFileDownloadCancellation(FetchManager fm)
		{
			System.Diagnostics.Trace.WriteLine("The download request was cancelled.");
			EventLog.LogAnEvent("Canceled WebDownload {0} From {1}", EventLogTypes.Information, "Canceled Web Download", fm.DestinationFileName, fm.DestinationFileName, fm.TManager.WebAddress);
		}

		#endregion WebEvents

	}
}
