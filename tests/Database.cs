/*
 * Builds an empty database for one test in a new temp folder by running the whole schema script,
 * and switches the thread to en-GB so that parsing matches the running site.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Mono.Data.Sqlite;

namespace FenviTec.Publisher.UI.Web.Tests
{
    /// <summary>
    /// A fresh database made from src/App_Data/schema.sql, in en-GB as the site runs.
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// The schema path goes four folders up from the test output directory.
        /// </summary>
        public static readonly string Schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/App_Data/schema.sql");

        public static void CreateFresh()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            // A new folder per call means no test sees rows left by another.
            string folder = Path.Combine(Path.GetTempPath(), "publisher-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Points DataDirectory at the new folder for code that resolves database paths through
            // it.
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(folder, "publisher.db")))
            using (var command = new SqliteCommand(File.ReadAllText(Schema), connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
