/*
 * Reply shape of an upload step: the code and message, the upload and request ids, the name, id
 * and dir, plus a part number and eTag.
 */
namespace DraroRo.JsonTB.V3
{
    public class Rootobject
    {
        public string code { get; set; }

        public string uploadId { get; set; }

        public string requestId { get; set; }

        public string name { get; set; }

        public string eTag { get; set; }

        public int partNumber { get; set; }

        public string id { get; set; }

        public string dir { get; set; }

        public string message { get; set; }
    }
}
