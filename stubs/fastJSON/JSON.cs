// Stand-in for fastJSON (the fastJSON serializer library), which can't be had here: hands the
// calls the code makes on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace fastJSON
{
    public class JSON
    {
        public static readonly JSON Instance = new JSON();

        public T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
