/*
 * Creates SQLite connections and exposes a lock object for callers to synchronize on.
 */
using SQLite;

namespace zalletro.Services
{
    public interface IWFADSQLiteConnectionService
    {
        SQLiteConnection Create();
        object GetLock();
    }
}
