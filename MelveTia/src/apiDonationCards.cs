using Newtonsoft.Json;

namespace MelveTia {
    /**
        .NET business object for the DonationCards endpoint.
        This is only referenced for PDF's being created for the donation cards. There is no specific donation
        card specificatinons. However this is what is sent for the customized donation card PDF.
    */
    public class apiDonationCards {
        public string UserObjectId { set; get; }

        public string FirstName { set; get; }

        public string ShelterName { set; get; }

        public string ShelterCity { set; get; }

        public string ShelterState { set; get; }

        /// <summary>
        /// Every field starts as an empty string, so a card built without data yields blanks rather
        /// than null references.
        /// </summary>
        public apiDonationCards() {
            UserObjectId = "";
            FirstName = "";
            ShelterName = "";
            ShelterCity = "";
            ShelterState = "";
        }
    }
}
