using System;
using OAWebAPI.Swagger;

namespace OAWebAPI.Models
{
    /// <summary>
    /// Login data carried by a QR code; properties marked SwaggerIgnore are left out of the
    /// documented query parameters.
    /// </summary>
    public class QRLoginModel
    {
        // QRLoginModel()
        public QRLoginModel()
        {
            // User and Password start as empty strings, never null; the other strings start as
            // null.
            User = "";
            Password = "";
        }

        // ==== Βασικά στοιχεία login ====
        // Ο χρήστης που κάνει login μέσω QR
        public string User { get; set; }

        // Ο κωδικός του χρήστη
        public string Password { get; set; }


        // ====== ΗΜΕΡΟΜΗΝΙΕΣ ΚΑΙ IP ΤΟΥ CLIENT ΜΕΡΟΣ ΠΟΥ ΤΟ ΦΤΙΑΧΝΩ ΕΓΩ ΜΕΣΑ ΑΠΟ ΤΟ CONTROLLER - POST METHOD ======
        // Καθορισμός IP από client (προαιρετικό)
        public string CustomIP { get; set; }

        // Γλώσσα τρέχοντος χρήστη, π.χ. "el" ή "en"
        [Swagger.SwaggerIgnore]
        public string Language { get; set; }

        // Ωρα και ημερομηνία εισόδου στο log
        [Swagger.SwaggerIgnore]
        public DateTime SessionStartDateTime { get; } = DateTime.Now;


        // ==== DATABASE INFO ====

        // Το όνομα του SQL χρήστη (αν Windows Auth = false)
        public string DatabaseUserName { get; set; }

        // Το password του SQL χρήστη (αν Windows Auth = false)
        public string DatabaseUserPassword { get; set; }

        // Αν είναι true τότε το DB είναι σε .sdf αρχείο (τοπικό κινητό)
        [Swagger.SwaggerIgnore]
        public bool? DatabaseIsLocal { get; set; }

        // Αν DatabaseIsLocal = true τότε εδώ δείχνει τη διαδρομή του .sdf αρχείου
        [Swagger.SwaggerIgnore]
        public string LocalDatabasePath { get; set; }

        // Όνομα της Microsoft SQL βάσης (αν DatabaseIsLocal = false)
        public string DatabaseName { get; set; }

        // Διεύθυνση του SQL Server instance, π.χ. "192.168.1.70\SQLEXPRESS"
        public string SQLServer { get; set; }

        // True  αν τόμο το connection γίνεται με Windows Authentication
        // False αν το connection γίνεται με SQL username/password
        public bool? UseWindowsAuthentication { get; set; }


        // ==== ΠΛΗΡΟΦΟΡΙΕΣ API ====

        // Πλήρης διεύθυνση του API server
        // Π.χ. http://192.168.1.70:7176
        [Swagger.SwaggerIgnore]
        public string ApiUrl { get; set; }

        // Αν θέλεις να αποθηκεύσεις και connection string
        // (δεν είναι απαραίτητο αν το φτιάχνεις μόνο client-side).
        [Swagger.SwaggerIgnore]
        public string SQLServerConnectionString { get; set; }
    }
}
