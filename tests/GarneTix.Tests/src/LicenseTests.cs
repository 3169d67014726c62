/*
 * Checks LicenseProcessor against a key file path: a missing file reads as not present, with DEMO
 * type, and text that is not a valid key reads as present but not valid.
 */
using System.IO;
using GarneTix.ExchangeAutoresponder.Library;
using Xunit;

namespace GarneTix.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void MissingKeyIsNotPresentAndInvalidKeyIsNotValid()
        {
            var path = Path.GetTempFileName();
            // GetTempFileName creates the file, so it is deleted first to leave an unused path.
            File.Delete(path);
            var processor = new LicenseProcessor("token") { FilePath = path };
            Assert.False(processor.LicenseDesc.IsPresent);
            Assert.Equal(LicenseType.DEMO, processor.LicenseDesc.Type);

            // LicenseDesc is read again after the write and sees the new file.
            File.WriteAllText(path, "bm90IGEgbGljZW5jZQ==");
            Assert.True(processor.LicenseDesc.IsPresent);
            Assert.False(processor.LicenseDesc.IsValid);
            File.Delete(path);
        }
    }
}
