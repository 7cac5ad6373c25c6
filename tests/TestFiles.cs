using System;
using System.IO;
using Xunit;

// The program keeps its state in singletons (SCLObject, the dispatchers), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SCLToPWSConvert.Tests
{
    static class TestFiles
    {
        /// <summary>
        /// Copies a file of tests/data into a new folder of its own and returns the copy's path.
        /// </summary>
        public static string Copy(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "sclt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name), path);
            return path;
        }
    }
}
