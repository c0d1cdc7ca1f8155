/*
 * Holds a donation card's title and award text, each defaulting to an empty string.
 */
using Newtonsoft.Json;

namespace MelveTia {
    public class apiDonationCardText {
        public string Title { set; get; }
        public string Award { set; get; }
        public apiDonationCardText() {
            Title = "";
            Award = "";
        }
    }
}
