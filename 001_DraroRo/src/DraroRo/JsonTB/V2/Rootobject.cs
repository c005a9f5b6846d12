/*
 * Upload reply shape with code, upload and request ids, name, id, dir and message. It has no part
 * number or eTag.
 */
namespace DraroRo.JsonTB.V2
{
    public class Rootobject
    {
        public string code { get; set; }

        public string uploadId { get; set; }

        public string requestId { get; set; }

        public string name { get; set; }

        public string id { get; set; }

        public string dir { get; set; }

        public string message { get; set; }
    }
}
