using System;
using System.IO;

namespace Privifen.V7000.Tests
{
    /// <summary>
    /// Gives each test a temporary folder of its own and removes it afterwards.
    /// </summary>
    public abstract class TempFolderTest : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        /// <summary>
        /// The path of a file in the temporary folder.
        /// </summary>
        protected string PathOf(string name)
        {
            return Path.Combine(this.folder, name);
        }

        /// <summary>
        /// Removes the temporary folder.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }
    }
}
