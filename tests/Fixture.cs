using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>Makes a fresh SQLite file from the shipped schema and stops the log threads at the end.</summary>
    public class Fixture : IDisposable
    {
        public static string DbPath => "test.db";
        public static string ModelDir => ConfigurationManager.AppSettings["ModelSavePath"];

        public Fixture()
        {
            if (File.Exists(DbPath)) File.Delete(DbPath);
            Directory.CreateDirectory(ModelDir);
            foreach (var f in Directory.GetFiles(ModelDir)) { File.SetAttributes(f, FileAttributes.Normal); File.Delete(f); }
            using (var conn = new SQLiteConnection("Data Source=" + DbPath))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Addrbasedata.sql"));
                cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            TalleRa.AppLog.AboutThread();
        }
    }

    [CollectionDefinition("All")]
    public class AllCollection : ICollectionFixture<Fixture> { }
}
