/*
 * Opens new SQLite connections to one database file in the user's documents folder, and shares the
 * lock object that callers can hold around their own database work.
 */
using System;
using System.IO;
using SQLite;

namespace zalletro.Services
{
    class WFADSQLiteConnectionService : IWFADSQLiteConnectionService
    {
        private string dbPath;
        private readonly object _lockObject = new object();

        public WFADSQLiteConnectionService()
        {
            dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "db.sql");
        }

        public SQLiteConnection Create()
        {
            lock (_lockObject)
            {
                // The lock covers only opening; every call returns a new connection that the
                // caller owns.
                return new SQLiteConnection(dbPath, storeDateTimeAsTicks: true);
            }
        }

        public object GetLock()
        {
            return _lockObject;
        }
    }
}
