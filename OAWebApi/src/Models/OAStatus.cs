/*
 * Three request shapes for status records: add carries only a Name, update carries an OA_StatusID
 * plus a Name, and delete carries only the OA_StatusID. Each constructor sets Token to an empty
 * string so it is not null.
 */
namespace OAWebAPI.Models
{
    public class StatusAdd
    {
        public string Token { get; set; }
        public string Name { get; set; }

        public StatusAdd()
        {
            Token = "";
        }
    }

    public class StatusUpdate
    {
        public string Token { get; set; }
        public int OA_StatusID { get; set; }
        public string Name { get; set; }

        public StatusUpdate()
        {
            Token = "";
        }
    }

    public class StatusDelete
    {
        public string Token { get; set; }
        public int OA_StatusID { get; set; }

        public StatusDelete()
        {
            Token = "";
        }
    }
}
