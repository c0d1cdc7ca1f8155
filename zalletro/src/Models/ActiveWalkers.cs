/*
 * Keeps one count per shelter object id as a SQLite row.
 */
using SQLite;

namespace zalletro.Models
{
    public class ActiveWalkers
    {
        [PrimaryKey]
        public string ShelterObjectId { get; set; }
        public int Count { get; set; }
    }


}
