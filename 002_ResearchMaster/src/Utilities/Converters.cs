using DevExpress.Utils.Extensions;
using DevExpress.Utils.Serializing.Helpers;
using Newtonsoft.Json;

namespace ResearchMaster.Utilities
{
}
