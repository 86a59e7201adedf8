using System;
using System.IO;
using 主界面.DALayer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace 主界面.Tests
{
    /// <summary>
    /// Database is a singleton over one static connection: each test that needs it starts from a
    /// fresh database made from the schema script, in a folder of its own.
    /// </summary>
    internal static class TestDatabase
    {
        public static Database Fresh()
        {
            Database.CloseDatabase();
            string dir = Path.Combine(Path.GetTempPath(), "rental-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Data"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "建筑材料租赁.sql"), Path.Combine(dir, "Data", "建筑材料租赁.sql"));
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            return Database.getInstance();
        }
    }
}
