/*
 * Keeps one application's admin username and password, loaded from that application's HKLM
 * registry key at construction and written back on each assignment. The constructor reads
 * LOGINUSERNAME and LOGINPASSWORD and passes non-empty values through CryptorEngine.Decrypt. Each
 * setter trims the value, passes it through CryptorEngine.Encrypt, and stores it under the same
 * value name, creating the key if it is missing. It then updates the cached fields. Getters return
 * only the cached plain text and never read the registry.
 */
using Microsoft.Win32;
using System;

namespace MControls.Business
{
    /// <summary>
    /// Holds one application's admin sign-in, read from HKLM\SOFTWARE\GALROVEL\&lt;appName&gt; at
    /// construction and written back on every set.
    /// </summary>
    public class AdminLogin
    {
        private string _appName = string.Empty;
        private string _ePassword = string.Empty;
        private string _password = string.Empty;
        private string _eUsername = string.Empty;
        private string _username = string.Empty;

        public string Username
        {
            get { return _username; }
            set
            {
                // With an empty app name nothing is written and the cached username keeps its old
                // value, so the assignment is silently dropped.
                if (string.IsNullOrEmpty(_appName) == false)
                {
                    // Trimming comes before encoding, so " admin " is both stored and cached as
                    // "admin".
                    string eUsername = CryptorEngine.Encrypt(value.Trim(), true);
                    RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
                    // A null result means the application key does not exist yet, which sends the
                    // write to the create branch below.
                    using (RegistryKey appKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GALROVEL\\" + _appName, true))
                    {
                        if (appKey != null) appKey.SetValue("LOGINUSERNAME", eUsername);
                        else
                        {
                            // The created subkey has its own handle, so the SOFTWARE handle is
                            // still disposed below.
                            using (RegistryKey newKey = softwareKey.CreateSubKey("GALROVEL\\" + _appName))
                                newKey.SetValue("LOGINUSERNAME", eUsername);
                        }
                        if (softwareKey != null) softwareKey.Dispose();
                    }
                    // The cache changes only after the registry write, so a throwing registry call
                    // leaves the previous username in place.
                    _username = value.Trim();
                    _eUsername = eUsername;
                }
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                // Follows the same guard, trim and write order as Username, but uses the
                // LOGINPASSWORD value.
                if (string.IsNullOrEmpty(_appName) == false)
                {
                    string ePassword = CryptorEngine.Encrypt(value.Trim(), true);
                    RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
                    using (RegistryKey appKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GALROVEL\\" + _appName, true))
                    {
                        if (appKey != null) appKey.SetValue("LOGINPASSWORD", ePassword);
                        else
                        {
                            using (RegistryKey newKey = softwareKey.CreateSubKey("GALROVEL\\" + _appName))
                                newKey.SetValue("LOGINPASSWORD", ePassword);
                        }
                        if (softwareKey != null) softwareKey.Dispose();
                    }
                    _password = value.Trim();
                    _ePassword = ePassword;
                }
            }
        }

        public AdminLogin(string appName)
        {
            _appName = appName;
            // GetValue returns null when the key is absent and the empty-string default when only
            // the value is missing; IsNullOrEmpty turns both into an empty username.
            _eUsername = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\GALROVEL\\" + _appName, "LOGINUSERNAME", string.Empty);
            if (string.IsNullOrEmpty(_eUsername) == false) _username = CryptorEngine.Decrypt(_eUsername, true);
            else _username = string.Empty;

            // Missing keys and missing values are handled here exactly as for the username.
            _ePassword = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\GALROVEL\\" + _appName, "LOGINPASSWORD", string.Empty);
            if (string.IsNullOrEmpty(_ePassword) == false) _password = CryptorEngine.Decrypt(_ePassword, true);
            else _password = string.Empty;
        }
    }
}
