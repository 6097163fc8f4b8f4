using DevExpress.Utils.Serializing.Helpers;
using Newtonsoft.Json;

namespace ResearchMaster.Utilities
{
}
