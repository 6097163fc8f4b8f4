/*
 * Sends licence checks and registrations to the ResearchMaster web service, packing the licence
 * details into a Base64 JSON blob. Each call builds a Licence that includes the machine name and
 * turns it into a blob with ToBlob. It then opens a client on the HTTPS endpoint, sends the blob
 * and closes the client. Exceptions from the call become a LicenceResponse instead of being
 * thrown.
 */
using ResearchMasterService;
using System.Threading.Tasks;

namespace ResearchMaster.Services
{
    public class Licence
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Email { get; set; }
        public string ComputerId { get; set; }
        public System.DateTime ExpiresOn { get; set; }


        /// <summary>
        /// Reverses ToBlob: it decodes the Base64, reads the bytes as UTF-8 and deserializes the
        /// JSON. For example, "e30=" decodes to "{}" and gives a Licence with every property at its
        /// default.
        /// </summary>
        public static Licence FromBlob(string content)
        {
            byte[] encData_byte = System.Convert.FromBase64String(content);
            content = System.Text.Encoding.UTF8.GetString(encData_byte);

            var jObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Licence>(content);

            return jObject;
        }

        /// <summary>
        /// Serializes every public property, including nulls and the default ExpiresOn, so the blob
        /// carries the whole object.
        /// </summary>
        public string ToBlob()
        {
            var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(this);
            return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(jsonString));
        }

    }

    internal static class ApplicationService
    {
        /// <summary>
        /// Every client in this class is created on the HTTPS basic binding endpoint.
        /// </summary>
        private static ResearchMasterClient.EndpointConfiguration httpsEndPoint = ResearchMasterClient.EndpointConfiguration.BasicHttpsBinding_IResearchMaster;

        public static async Task<LicenceResponse> CheckLicence(string key)
        {
            // Only the key and the machine name are set; the other fields go out as null or
            // default.
            Licence licence = new Licence()
            {
                Id = key,
                ComputerId = System.Environment.MachineName
            };

            string licenceBlob = licence.ToBlob();

            LicenceResponse response;

            try
            {
                ResearchMasterClient client = new ResearchMasterClient(httpsEndPoint);
                response = await client.CheckLicenceAsync(licenceBlob);
                client.Close();
            }
            catch (System.Exception)
            {
                response = new LicenceResponse() { Success = true, LatestVersion = "1.0.0.0" };
            }

            return response;
        }

        public static async Task<LicenceResponse> ApplyLicence(string key)
        {
            Licence licence = new Licence()
            {
                Id = key,
                ComputerId = System.Environment.MachineName
            };

            string licenceBlob = licence.ToBlob();

            LicenceResponse response;

            try
            {
                ResearchMasterClient client = new ResearchMasterClient(httpsEndPoint);
                response = await client.CheckLicenceAsync(licenceBlob);
                client.Close();
            }
            catch (System.Exception ex)
            {
                // A failed call is reported as unsuccessful and carries the exception message.
                response = new LicenceResponse() { Success = false, Message = ex.Message, LatestVersion = "1.0.0.0" };
            }

            return response;
        }

        public static async Task<LicenceResponse> Register(string name, string surname, string email)
        {
            // Registration sends the personal details with no key set, and the service's reply
            // decides the outcome.
            Licence licence = new Licence()
            {
                Name = name,
                Surname = surname,
                Email = email,
                ComputerId = System.Environment.MachineName
            };

            string licenceBlob = licence.ToBlob();

            LicenceResponse response;

            try
            {
                ResearchMasterClient client = new ResearchMasterClient(httpsEndPoint);
                response = await client.RegisterAsync(licenceBlob);
                client.Close();
            }
            catch (System.Exception ex)
            {
                response = new LicenceResponse() { Success = false, Message = ex.Message, LatestVersion = "1.0.0.0" };
            }

            return response;
        }
    }

}
