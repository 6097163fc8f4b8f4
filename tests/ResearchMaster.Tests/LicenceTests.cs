using System;
using System.Text;
using ResearchMaster.Services;
using ResearchMasterService;
using Xunit;

namespace ResearchMaster.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void TheBlobIsBase64OfTheLicenceJson()
        {
            // The blob is Base64 over UTF-8 JSON, and the round trip must keep every field, the
            // expiry date included.
            var licence = new Licence { Id = "K-1", Name = "Ada", ComputerId = "PC", ExpiresOn = new DateTime(2030, 1, 2) };

            string blob = licence.ToBlob();
            Licence read = Licence.FromBlob(blob);

            Assert.Contains("\"Id\":\"K-1\"", Encoding.UTF8.GetString(Convert.FromBase64String(blob)));
            Assert.Equal(("K-1", "Ada", "PC", new DateTime(2030, 1, 2)), (read.Id, read.Name, read.ComputerId, read.ExpiresOn));
        }

        [Fact]
        public async System.Threading.Tasks.Task AKeyOrRegistrationIsRefusedWhenTheServiceCannotBeReached()
        {
            LicenceResponse applied = await ApplicationService.ApplyLicence("K-1");
            LicenceResponse registered = await ApplicationService.Register("Ada", "Lovelace", "ada@example.org");

            // A refusal must carry a message for the user, not just a false Success.
            Assert.False(applied.Success);
            Assert.False(string.IsNullOrEmpty(applied.Message));
            Assert.False(registered.Success);
        }
    }
}
