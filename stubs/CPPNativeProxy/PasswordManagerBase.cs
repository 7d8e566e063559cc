// Stand-in for the maker's native proxy (ValviVik.CPPNativeProxy.PasswordManagerBase): password
// storage crypto under the BOL's PasswordManager, and the reversible encryption of secrets kept
// in settings (CryptString). The scheme is this stand-in's own: SHA-256 hashes for passwords,
// AES for settings secrets.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ValviVik.CPPNativeProxy
{
    public class PasswordManagerBase
    {
        /// <summary>How employee passwords are stored (setting Database/OptionType).</summary>
        public enum EncryptionOption
        {
            /// <summary>Plain text.</summary>
            eEncryptNone = 0,
            /// <summary>SHA-256 of the password.</summary>
            eEncryptHash = 1,
            /// <summary>SHA-256 of the user id and the password.</summary>
            eEncryptSaltedHash = 2,
        }

        [Flags]
        public enum PasswordFlags
        {
            None = 0,
            /// <summary>The user must change the password at next login.</summary>
            RequireUpdate = 0x1,
        }

        /// <summary>Longest password stored as plain text (width of the stored column).</summary>
        public const int MAX_UNENCRYPTED_PASSWORD_LENGTH = 50;
        /// <summary>Longest password accepted for hashing.</summary>
        public const int MAX_ENCRYPTED_PASSWORD_LENGTH = 128;

        protected EncryptionOption _encryptionOption = EncryptionOption.eEncryptNone;

        public PasswordManagerBase()
        {
        }

        public PasswordManagerBase(EncryptionOption option)
        {
            _encryptionOption = option;
        }

        /// <summary>The storage option in force; subclasses read it from the settings.</summary>
        public virtual EncryptionOption GetEncryptionOption
        {
            get { return _encryptionOption; }
        }

        /// <summary>The stored form of a password under the option in force.</summary>
        public string EncryptPassword(string userId, string password)
        {
            return EncryptPassword(userId, password, GetEncryptionOption);
        }

        /// <summary>
        /// The stored form of a password: the password itself for eEncryptNone, else the Base64
        /// SHA-256 of the password (salted with the upper-case user id for eEncryptSaltedHash).
        /// </summary>
        public virtual string EncryptPassword(string userId, string password, EncryptionOption option)
        {
            password = password ?? string.Empty;
            switch (option)
            {
                case EncryptionOption.eEncryptNone:
                    return password;
                case EncryptionOption.eEncryptHash:
                    return Hash(password);
                case EncryptionOption.eEncryptSaltedHash:
                    return Hash((userId ?? string.Empty).Trim().ToUpperInvariant() + ":" + password);
                default:
                    throw new ArgumentOutOfRangeException("option");
            }
        }

        /// <summary>Whether the password entered matches the stored one under the option in force.</summary>
        public virtual bool ValidatePassword(string userId, string password, string storedPassword)
        {
            string expected = EncryptPassword(userId, password ?? string.Empty);
            return string.Equals(expected, storedPassword ?? string.Empty, StringComparison.Ordinal);
        }

        public int GetMaxPasswordLength()
        {
            return GetMaxPasswordLength(GetEncryptionOption == EncryptionOption.eEncryptNone);
        }

        /// <summary>Longest password allowed, when stored unencrypted or hashed.</summary>
        public virtual int GetMaxPasswordLength(bool bUnencrypted)
        {
            return bUnencrypted ? MAX_UNENCRYPTED_PASSWORD_LENGTH : MAX_ENCRYPTED_PASSWORD_LENGTH;
        }

        /// <summary>Whether passwords must be all digits (keypad entry); subclasses read the setting.</summary>
        protected virtual bool RequireNumericPassword
        {
            get { return false; }
        }

        /// <summary>1 when digits only are required and the password has another character, else 0.</summary>
        public int DoNumericPasswordCheck(string password)
        {
            if (!RequireNumericPassword || string.IsNullOrEmpty(password))
                return 0;
            foreach (char c in password)
            {
                if (c < '0' || c > '9')
                    return 1;
            }
            return 0;
        }

        private static string Hash(string text)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        #region CryptString

        private static readonly byte[] CryptSalt = Encoding.ASCII.GetBytes("ValviVik.CPPNativeProxy.CryptString");
        private const string CryptPassphrase = "settings-secret";

        /// <summary>
        /// Encrypts (bEncrypt) or decrypts a secret kept in the settings. Encrypted text is
        /// Base64 of a random IV followed by AES-256-CBC of the UTF-8 text. Empty stays empty.
        /// Text that does not decrypt is passed through unchanged and false is returned.
        /// </summary>
        public static bool CryptString(string input, ref string output, bool bEncrypt)
        {
            if (string.IsNullOrEmpty(input))
            {
                output = string.Empty;
                return true;
            }
            try
            {
                using (var aes = Aes.Create())
                using (var kdf = new Rfc2898DeriveBytes(CryptPassphrase, CryptSalt, 1000))
                {
                    aes.Key = kdf.GetBytes(32);
                    if (bEncrypt)
                    {
                        aes.GenerateIV();
                        using (var ms = new MemoryStream())
                        {
                            ms.Write(aes.IV, 0, aes.IV.Length);
                            using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                            {
                                byte[] plain = Encoding.UTF8.GetBytes(input);
                                cs.Write(plain, 0, plain.Length);
                            }
                            output = Convert.ToBase64String(ms.ToArray());
                        }
                    }
                    else
                    {
                        byte[] all = Convert.FromBase64String(input);
                        byte[] iv = new byte[16];
                        if (all.Length < 32)
                            throw new CryptographicException("Too short.");
                        Buffer.BlockCopy(all, 0, iv, 0, 16);
                        aes.IV = iv;
                        using (var ms = new MemoryStream(all, 16, all.Length - 16))
                        using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                        using (var reader = new StreamReader(cs, Encoding.UTF8))
                        {
                            output = reader.ReadToEnd();
                        }
                    }
                }
                return true;
            }
            catch (FormatException)
            {
            }
            catch (CryptographicException)
            {
            }
            output = input;
            return false;
        }

        #endregion
    }
}
