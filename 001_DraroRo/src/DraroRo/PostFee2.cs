/*
 * One extra freight fee entry (name, id, fee) taken from the name:id:fee text of the upload
 * control and handed to the freight-template request. Plain data.
 */
namespace DraroRo
{
    public class PostFee2
    {
        public string name { get; set; }
        public string id { get; set; }
        public string fee { get; set; }
    }
}
