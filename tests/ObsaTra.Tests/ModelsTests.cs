/*
 * Checks that a password encrypted with Fun.Encrypt decrypts with the authorization code, that
 * CleanString's filter works, and that GenerateUID depends on the app code and keeps its form.
 */
using ObsaTra;
using ObsaTra.Models;
using Xunit;

namespace ObsaTra.Tests
{
    public class ModelsTests
    {
        [Fact]
        public void StoredPasswordDecryptsWithTheAuthorizationCode()
        {
            string stored = Fun.Encrypt("s3cret Pässword", true);

            Assert.NotEqual("s3cret Pässword", stored);
            Assert.Equal("s3cret Pässword", Fun.Decrypt(stored, true, AppsVariables.ApiAuthorizationCode));
        }

        [Fact]
        public void CleanStringKeepsLettersDigitsAndDashes()
        {
            // The leading space, the '_', the '.' and the tab are dropped; the dashes stay.
            Assert.Equal("AB12-cd34-EF56", Fun.CleanString(" AB12-cd34-_EF56.\t"));
        }

        [Fact]
        public void GenerateUIDIsStablePerAppCode()
        {
            string first = HardwareInfo.GenerateUID("APP1");

            Assert.Equal(first, HardwareInfo.GenerateUID("APP1"));
            Assert.NotEqual(first, HardwareInfo.GenerateUID("APP2"));
            // MD5 gives 32 hex digits, so the id is eight groups of four.
            Assert.Matches("^[0-9A-F]{4}(-[0-9A-F]{4})+$", first);
        }
    }
}
