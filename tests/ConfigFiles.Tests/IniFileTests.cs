/*
 * Tests run IniFile against real files in a temporary folder per test. They cover round trips of
 * each value type through a second instance, case-insensitive listing and deletion, defaults for
 * missing or unparsable values, which overloads change Section, trimming of spaces, in-place
 * replacement that keeps comments and blank lines, and a false result when a write fails. Every
 * IniFile call rereads the file, so a new instance sees earlier writes at once.
 */
using System.IO;
using Privifen.V7000.INI;
using Xunit;

namespace Privifen.V7000.Tests
{
    public class IniFileTests : TempFolderTest
    {
        [Fact]
        public void SettingsWrittenAreReadBackByAnotherIniFile()
        {
            string file = PathOf("settings.ini");
            IniFile writer = new IniFile(file);

            // The file does not exist yet, so ReadLines gives no lines and WriteValue appends
            // "[Main]" and puts the key right after it; later writes to Main go after its last
            // non-blank line.
            Assert.True(writer.Write("Main", "Name", "Scoreboard 1"));
            // The int is written with the invariant culture as "-42", and NumberStyles.Integer
            // accepts the leading sign when it is read back.
            Assert.True(writer.Write("Main", "Count", -42));
            // 9876543210 is beyond the int range, so only the long overloads round-trip it;
            // int.TryParse would fail and give the default.
            Assert.True(writer.Write("Main", "Big", 9876543210L));
            Assert.True(writer.Write("Main", "Enabled", true));
            Assert.True(writer.Write("Data", "Bytes", new byte[] { 0, 1, 254, 255 }));
            // Only the three bytes from offset 1 are encoded, which is why the read at 571 expects
            // { 2, 3, 4 }.
            Assert.True(writer.Write("Data", "Slice", new byte[] { 1, 2, 3, 4, 5 }, 1, 3));

            // A separate instance proves the values come from the file and not from state held by
            // the writer.
            IniFile reader = new IniFile(file);
            Assert.Equal("Scoreboard 1", reader.ReadString("Main", "Name"));
            Assert.Equal(-42, reader.ReadInteger("Main", "Count"));
            Assert.Equal(9876543210L, reader.ReadLong("Main", "Big"));
            Assert.True(reader.ReadBoolean("Main", "Enabled"));
            Assert.Equal(new byte[] { 0, 1, 254, 255 }, reader.ReadByteArray("Data", "Bytes"));
            Assert.Equal(new byte[] { 2, 3, 4 }, reader.ReadByteArray("Data", "Slice"));
        }

        [Fact]
        public void SectionsAndKeysAreListedAndDeleted()
        {
            string file = PathOf("layout.ini");
            File.WriteAllText(file, "[One]\nA=1\nB=2\nC=3\n[Two]\nD=4\n[Three]\nE=5\n");
            IniFile ini = new IniFile(file);

            // GetSectionNames returns an ArrayList, so its items are compared as objects.
            Assert.Equal(new object[] { "One", "Two", "Three" }, ini.GetSectionNames().ToArray());
            // "one" finds "[One]" because names are compared with OrdinalIgnoreCase, and the keys
            // come back in file order.
            Assert.Equal(new[] { "A", "B", "C" }, ini.ReadSection("one"));

            // "b" matches "B". DeleteKey keeps calling IndexOfKey and removing until it gets -1,
            // so duplicate keys would all go.
            Assert.True(ini.DeleteKey("One", "b"));
            // The "[Two]" header and "D=4" are dropped because SectionsOf assigns both of them to
            // Two.
            Assert.True(ini.DeleteSection("two"));

            Assert.Equal(new[] { "[One]", "A=1", "C=3", "[Three]", "E=5" }, File.ReadAllLines(file));
            Assert.Empty(ini.ReadSection("Two"));
        }

        [Fact]
        public void MissingOrUnreadableValuesGiveTheDefaults()
        {
            string file = PathOf("defaults.ini");
            IniFile ini = new IniFile(file);

            // no file at all
            Assert.Equal("", ini.ReadString("S", "K"));
            Assert.Equal(0, ini.ReadInteger("S", "K"));
            Assert.Equal(0L, ini.ReadLong("S", "K"));
            Assert.False(ini.ReadBoolean("S", "K"));
            Assert.Empty(ini.ReadByteArray("S", "K"));
            Assert.Empty(ini.GetSectionNames());

            // values that are no whole number, boolean or Base64
            File.WriteAllText(file, "[S]\nInt=2.5\nLong=x\nBool=yes\nBytes=%%\nTrue=tRUE\n");
            Assert.Equal("d", ini.ReadString("S", "Missing", "d"));
            // "2.5" fails int.TryParse with NumberStyles.Integer, so the default 7 comes back; "s"
            // and "int" still find the section and key.
            Assert.Equal(7, ini.ReadInteger("s", "int", 7));
            Assert.Equal(8L, ini.ReadLong("S", "Long", 8L));
            // bool.TryParse rejects "yes", so the result is the default passed in, not false.
            Assert.True(ini.ReadBoolean("S", "Bool", true));
            // bool.TryParse ignores case, so "tRUE" parses as true.
            Assert.True(ini.ReadBoolean("S", "True"));
            // "%%" makes Convert.FromBase64String throw FormatException, which ReadByteArray
            // catches and turns into an empty array.
            Assert.Empty(ini.ReadByteArray("S", "Bytes"));
        }

        [Fact]
        public void SectionIsSetOnlyByOverloadsWithASectionAndNoDefault()
        {
            string file = PathOf("section.ini");
            File.WriteAllText(file, "[A]\nK=a\n[B]\nK=b\n");
            IniFile ini = new IniFile(file);

            Assert.Equal("a", ini.ReadString("A", "K"));
            // The overload that takes a default does not set Section, so it stays "A" from the
            // call above.
            Assert.Equal("b", ini.ReadString("B", "K", ""));
            Assert.Equal("A", ini.Section);
            Assert.Equal("a", ini.ReadString("K"));

            // Every Write with a section passes through WriteValue, which sets Section, so the
            // key-only Write at 629 goes to B.
            Assert.True(ini.Write("B", "N", 5));
            Assert.Equal("B", ini.Section);
            Assert.True(ini.Write("M", "x"));
            Assert.Equal("x", ini.ReadString("B", "M", ""));
            Assert.Equal(5, ini.ReadInteger("N"));

            // each read goes to the file Filename names at that moment
            ini.Filename = PathOf("other.ini");
            // other.ini does not exist, so the read falls back to its default even though Section
            // is still "B".
            Assert.Equal("", ini.ReadString("K"));
        }

        [Fact]
        public void ValuesLoseSpacesButKeepTabs()
        {
            string file = PathOf("tab.ini");
            IniFile ini = new IniFile(file);

            // Values are trimmed with Trim(' ') only, so the trailing tab survives the write and
            // the read.
            Assert.True(ini.Write("F", "Format1", "Name\tField\t"));
            Assert.Equal("Name\tField\t", new IniFile(file).ReadString("F", "Format1"));

            File.WriteAllText(file, "[F]\n  Key  =  spaced value\t  \n");
            // Spaces around the key and the value are dropped, but the tab inside the value is
            // kept: "  spaced value\t  " becomes "spaced value\t".
            Assert.Equal("spaced value\t", ini.ReadString("F", "key"));
        }

        [Fact]
        public void WriteReplacesInPlaceAndKeepsOtherLines()
        {
            string file = PathOf("keep.ini");
            File.WriteAllLines(file, new[] { "; comment", "[One]", "A=1", "", "[Two]", "B=2" });
            IniFile ini = new IniFile(file);

            // The whole line is rewritten from the key as passed, so "A=1" becomes "a=10".
            Assert.True(ini.Write("one", "a", "10"));
            Assert.True(ini.Write("One", "New", (string)null));
            // Three is missing, so its header is appended at the end with the key after it;
            // bool.ToString gives "False".
            Assert.True(ini.Write("Three", "C", false));

            Assert.Equal(new[] { "; comment", "[One]", "a=10", "New=", "", "[Two]", "B=2", "[Three]", "C=False" },
                File.ReadAllLines(file));
        }

        [Fact]
        public void WriteGivesFalseWhenTheFileCannotBeWritten()
        {
            // An empty Filename makes WriteLines return false without touching the disk.
            Assert.False(new IniFile().Write("S", "K", "v"));
            // Writing into a folder that does not exist throws DirectoryNotFoundException, an
            // IOException, which WriteLines turns into false.
            Assert.False(new IniFile(PathOf(Path.Combine("missing", "x.ini"))).Write("S", "K", 1));
        }
    }
}
