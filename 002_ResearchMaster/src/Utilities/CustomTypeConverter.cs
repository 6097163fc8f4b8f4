/*
 * Lets the DevExpress serializer store an Articles list as one string. ToString writes the object
 * as JSON and Base64-encodes its UTF-8 bytes, and FromString reverses both steps.
 */
using Newtonsoft.Json;
using System;
using System.Text;

namespace ResearchMaster.Utilities
{
    public class CustomTypeConverter : DevExpress.Utils.Serializing.Helpers.IOneTypeObjectConverter
    {
        public Type Type
        {
            get { return typeof(Articles);  }
        }

        public string ToString(object obj)
        {
            string jsonString = JsonConvert.SerializeObject(obj);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonString));

        }
        public object FromString(string str)
        {
            var data = Convert.FromBase64String(str);
            str = Encoding.UTF8.GetString(data);
            return JsonConvert.DeserializeObject<Articles>(str);
        }
    }
}
