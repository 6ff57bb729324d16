/*
 * Checks that an admin login keyed by application name persists under the local-machine registry.
 * The username is trimmed, the password is stored encrypted, and a new instance reads both back.
 * An empty application name stores and returns nothing.
 */
using System;
using MControls.Business;
using Microsoft.Win32;
using Xunit;

namespace MControls.Tests
{
    public class AdminLoginTests
    {
        /// <summary>
        /// Root key the login writes under; each test appends its own application name to it.
        /// </summary>
        private const string Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\GALROVEL\";

        [Fact]
        public void SignInIsStoredEncryptedAndReadBack()
        {
            // The "N" format gives 32 hex digits without hyphens, so each run writes its own
            // subkey and never reads values left by another run.
            string app = "MControlsTests" + Guid.NewGuid().ToString("N");
            try
            {
                var login = new AdminLogin(app) { Username = " admin ", Password = "s3cret" };
                Assert.Equal("admin", login.Username);
                string stored = (string)Registry.GetValue(Key + app, "LOGINPASSWORD", null);
                Assert.NotEqual("s3cret", stored);
                Assert.Equal("s3cret", CryptorEngine.Decrypt(stored, true));

                var again = new AdminLogin(app);
                Assert.Equal("admin", again.Username);
                Assert.Equal("s3cret", again.Password);
            }
            finally
            {
                // Passing false lets cleanup succeed even when the subkey was never created.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\GALROVEL\" + app, false);
            }
        }

        [Fact]
        public void WithoutAnApplicationNameNothingIsStored()
        {
            // With an empty application name the setters store nothing, the getters return empty
            // strings, and no LOGINUSERNAME value appears directly under the root key.
            var login = new AdminLogin(string.Empty) { Username = "admin", Password = "s3cret" };
            Assert.Equal(string.Empty, login.Username);
            Assert.Equal(string.Empty, login.Password);
            Assert.Null(Registry.GetValue(Key, "LOGINUSERNAME", null));
        }
    }
}
