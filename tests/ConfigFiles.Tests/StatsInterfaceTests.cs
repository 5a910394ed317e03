/*
 * Tests V7K_StatsInterfaceIni with a full save and load of its configuration labels, request
 * command, formats with their fields, and field parameters. They also load files with missing or
 * short entries. Each instance reads or writes the file named by Filename.
 */
using System;
using System.IO;
using System.Linq;
using Privifen.V7000.StatsInterface;
using Xunit;

namespace Privifen.V7000.Tests
{
    public class StatsInterfaceTests : TempFolderTest
    {
        /// <summary>
        /// Builds a format field with only a name and the optional flag set.
        /// </summary>
        private static V7K_SII_Format_Field Field(string name, bool optional)
        {
            return new V7K_SII_Format_Field { Name = name, Optional = optional };
        }

        [Fact]
        public void SavedInterfaceLoadsBack()
        {
            string file = PathOf("stats.ini");
            V7K_StatsInterfaceIni saved = new V7K_StatsInterfaceIni();
            saved.Filename = file;
            saved.Configuration.ComboBox1Label = "Visitor:";
            saved.Configuration.ComboBox2Label = "Local:";
            saved.Configuration.ComboBoxField = "Player";
            saved.Configuration.RequestCommand = 905;
            saved.Formats = new[]
            {
                new V7K_SII_Format { Name = "Points", Fields = new[] { Field("Pts", false), Field("Reb", true) } },
                new V7K_SII_Format { Name = "Fouls", Fields = new[] { Field("PF", false) } },
            };
            saved.FieldParams = new[]
            {
                new V7K_SII_FieldParam { FieldIdentifier = "1", ControlSize = 120, ControlText = "Last, first", MaxFieldLength = 16 },
                new V7K_SII_FieldParam { FieldIdentifier = "2", ControlSize = 40, ControlText = "No", MaxFieldLength = 2 },
            };
            // Save writes everything to Filename, and a separate instance reads it back, so
            // nothing is shared in memory.
            saved.Save();

            V7K_StatsInterfaceIni loaded = new V7K_StatsInterfaceIni();
            loaded.Filename = file;
            loaded.Load();

            Assert.Equal("Visitor:", loaded.Configuration.ComboBox1Label);
            Assert.Equal("Local:", loaded.Configuration.ComboBox2Label);
            Assert.Equal("Player", loaded.Configuration.ComboBoxField);
            Assert.Equal(905, loaded.Configuration.RequestCommand);
            Assert.Equal(new[] { "Points", "Fouls" }, loaded.Formats.Select(f => f.Name));
            Assert.Equal(new[] { "Pts", "Reb" }, loaded.Formats[0].Fields.Select(f => f.Name));
            Assert.Equal(new[] { false, true }, loaded.Formats[0].Fields.Select(f => f.Optional));
            Assert.Equal(new[] { "PF" }, loaded.Formats[1].Fields.Select(f => f.Name));
            // Each parameter is joined with commas only to compare it. "Last, first" holds a comma
            // but still comes back whole, with its own maximum length of 16.
            Assert.Equal(new[] { "1,120,Last, first,16", "2,40,No,2" },
                loaded.FieldParams.Select(p => string.Join(",", p.FieldIdentifier, p.ControlSize, p.ControlText, p.MaxFieldLength)));
        }

        [Fact]
        public void MissingOrShortEntriesKeepTheDefaults()
        {
            string file = PathOf("short.ini");
            // The file has no configuration section, and its one parameter entry has three parts
            // instead of four.
            File.WriteAllText(file, "[FieldParams]\nCount=1\nField1=1,20,Name\n");
            V7K_StatsInterfaceIni loaded = new V7K_StatsInterfaceIni();
            loaded.Filename = file;
            loaded.Load();

            // The labels "Guest:" and "Home:" and the command 801 are what Load leaves when the
            // entries are absent.
            Assert.Equal("Guest:", loaded.Configuration.ComboBox1Label);
            Assert.Equal("Home:", loaded.Configuration.ComboBox2Label);
            Assert.Equal(801, loaded.Configuration.RequestCommand);
            // Count=1 still yields one parameter, but the short entry leaves it with an empty
            // identifier and a size of 0.
            Assert.Equal("", loaded.FieldParams[0].FieldIdentifier);
            Assert.Equal(0, loaded.FieldParams[0].ControlSize);

            File.WriteAllText(file, "[FieldParams]\nCount=1\nField1=1,wide,Name,16\n");
            // When the size is not a number, Load throws FormatException instead of keeping the
            // default. The same object loads again and picks up the new file text.
            Assert.Throws<FormatException>(() => loaded.Load());
        }
    }
}
