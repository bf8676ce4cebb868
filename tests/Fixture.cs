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

        static readonly System.Reflection.FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        static object appConfig;

        /// <summary>
        /// Mono's System.Web (HttpUtility) swaps ConfigurationManager over to the web configuration,
        /// which in the test runner's domain no longer sees the test assembly's config; each test
        /// starts from the application configuration again.
        /// </summary>
        public static void RestoreConfig()
        {
            if (ConfigSystem == null) return;
            if (appConfig == null) appConfig = ConfigSystem.GetValue(null);
            else ConfigSystem.SetValue(null, appConfig);
        }

        public Fixture()
        {
            RestoreConfig();
            // the log writers read their folder once, while the test configuration is in force
            TalleRa.AppLog.StartUp();
            // an exception in a dialog's handler fails the test instead of opening an error window
            System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.ThrowException);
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

    public abstract class TestBase
    {
        protected TestBase() { Fixture.RestoreConfig(); }
    }

    [CollectionDefinition("All")]
    public class AllCollection : ICollectionFixture<Fixture> { }
}
