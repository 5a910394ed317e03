/*
 * Tests V7K_ITF_READER and V7K_ITF_Item: loading a definition file, finding fields by full name or
 * by table, row and field, building, saving and reloading layouts, and how items are reduced when
 * created or added. Throughout, each offset is the sum of the lengths of the items before it.
 */
using System;
using System.IO;
using System.Linq;
using Privifen.V7000.INI;
using Privifen.V7000.ITF;
using Xunit;

namespace Privifen.V7000.Tests
{
    public class ItfTests : TempFolderTest
    {
        /// <summary>
        /// The lengths 3, 5 and 2 give the offsets 0, 3 and 8 and a size of 10, which 714 and 715
        /// check.
        /// </summary>
        private const string Definition =
            "[Template]\nNumFields=3\nDescription=Score line\n" +
            "[Field1]\nName=Home\nLength=3\nJustify=right\nSample_Text=HOM\n" +
            "[Field2]\nName=Clock\nLength=5\nJustify=L\nSample_Text=12:00\n" +
            "[Field3]\nName=Period\nLength=2\nJustify=C\nSample_Text=1\n";

        /// <summary>
        /// Three items named T.&lt;table&gt;.&lt;row&gt;.&lt;field&gt;, with lengths 3, 2 and 4, so
        /// their offsets are 0, 3 and 5.
        /// </summary>
        private static V7K_ITF_READER Table()
        {
            V7K_ITF_READER reader = new V7K_ITF_READER();
            reader.AddRange(new[]
            {
                new V7K_ITF_Item("T.Stats.1.Pts", 3, "R", ""),
                new V7K_ITF_Item("T.Stats.1.Reb", 2, "R", ""),
                new V7K_ITF_Item("T.Stats.2.Pts", 4, "R", ""),
            });
            return reader;
        }

        [Fact]
        public void DefinitionLoadsWithOffsetsFromTheLengths()
        {
            string file = PathOf("score.itf");
            File.WriteAllText(file, Definition);

            V7K_ITF_READER reader = new V7K_ITF_READER(file);

            Assert.Equal("Score line", reader.Description);
            Assert.Equal(new[] { "Home", "Clock", "Period" }, reader.Items.Select(i => i.Name));
            Assert.Equal(new[] { 0, 3, 8 }, reader.Items.Select(i => i.Offset));
            Assert.Equal(10, reader.Size);

            // A missing file throws FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => new V7K_ITF_READER(PathOf("missing.itf")));
            // Holding the file open with FileShare.None makes the later Load fail with an
            // IOException.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.ThrowsAny<IOException>(() => reader.Load(file));
            }
        }

        [Fact]
        public void FieldsAreFoundByNameAndTablePosition()
        {
            V7K_ITF_READER reader = Table();
            V7K_ITF_Item item;

            // Find matches names without regard to case.
            Assert.Equal("T.Stats.1.Reb", reader.Find("t.stats.1.REB").Name);
            Assert.True(reader.TryFind("T.STATS.2.PTS", out item));
            // The offset is 5, which is 3 + 2 from the two items before it.
            Assert.Equal(5, item.Offset);
            Assert.False(reader.TryFind("Nothing", out item));
            // When TryFind fails, it returns false and sets its out value to null.
            Assert.Null(item);

            // The table and field parts match without regard to case, and the row may be given as
            // an int or as a string.
            Assert.Same(reader.Items[2], reader.Find("stats", 2, "pts"));
            Assert.Same(reader.Items[2], reader.Find("Stats", "2", "Pts"));
            // The expected 5 equals 3 + 2, the lengths of the two row 1 fields.
            Assert.Equal(5, reader.GetTableRowSize("Stats"));
            Assert.Equal(new[] { "T.Stats.1.Pts", "T.Stats.1.Reb", "T.Stats.2.Pts" }, reader.GetNameList());
        }

        [Fact]
        public void BuiltLayoutSavesAndLoadsBack()
        {
            string file = PathOf("built.itf");
            V7K_ITF_READER reader = new V7K_ITF_READER();
            reader.Description = "Built";
            reader.Add(new V7K_ITF_Item("A", 4, "L", "abcd"));
            reader.AddRange(new[] { new V7K_ITF_Item("B", 2, "R", "12"), new V7K_ITF_Item("C", 6, "C", "") });
            // Offsets are set as items are added, by Add and by AddRange alike: 0, then 4, then 4
            // + 2 = 6.
            Assert.Equal(new[] { 0, 4, 6 }, reader.Items.Select(i => i.Offset));

            reader.Save(file);
            V7K_ITF_READER loaded = new V7K_ITF_READER(file);

            Assert.Equal("Built", loaded.Description);
            // Comparing the ToString texts compares each field's name, offset, length, justify and
            // sample text after the save and load.
            Assert.Equal(reader.Items.Select(i => i.ToString()), loaded.Items.Select(i => i.ToString()));
        }

        [Fact]
        public void LookupsFailForNoMatchAndFollowTheCurrentItems()
        {
            V7K_ITF_READER reader = Table();

            Assert.Throws<ArgumentException>(() => reader.Find("Nothing"));
            // Row 3 does not exist, so this Find throws.
            Assert.ThrowsAny<Exception>(() => reader.Find("Stats", 3, "Pts"));
            // The text "02" does not match row "2", while the int literal 02 is just 2 and does
            // match at 767.
            Assert.ThrowsAny<Exception>(() => reader.Find("Stats", "02", "Pts"));
            Assert.Same(reader.Items[2], reader.Find("Stats", 02, "Pts"));

            // When a second name differs only in case, Find still returns the first item.
            reader.Add(new V7K_ITF_Item("t.stats.1.pts", 9, "R", ""));
            Assert.Same(reader.Items[0], reader.Find("T.Stats.1.Pts"));

            // After Clear, the next item added starts again at offset 0, and the old names are
            // gone.
            reader.Clear();
            reader.Add(new V7K_ITF_Item("New", 1, "N", ""));
            Assert.Equal(0, reader.Find("new").Offset);
            Assert.False(reader.TryFind("T.Stats.1.Pts", out _));
        }

        [Fact]
        public void ItemsAreCopiedAndReduced()
        {
            V7K_ITF_READER reader = new V7K_ITF_READER();
            // Add stores a copy and sets its offset from its position, so the first item gets 0
            // whatever was passed in.
            V7K_ITF_Item given = new V7K_ITF_Item("A", 30, 4, "left", new string('x', 50));
            reader.Add(given);

            Assert.NotSame(given, reader.Items[0]);
            Assert.Equal(0, reader.Items[0].Offset);
            // Creating an item reduces "left" to "L", cuts the sample text to 40 characters and
            // turns an unknown justify such as "x" into "N".
            Assert.Equal("L", given.Justify);
            Assert.Equal(40, given.SampleText.Length);
            Assert.Equal("N", new V7K_ITF_Item("B", 1, "x", null).Justify);

            string file = PathOf("loaded.itf");
            File.WriteAllText(file, Definition);
            // "right", read from the file, is reduced to "R" in the same way.
            Assert.Equal("R", new V7K_ITF_READER(file).Items[0].Justify);
        }

        [Fact]
        public void SavingAShorterLayoutLeavesNoOldFields()
        {
            string file = PathOf("shrink.itf");
            File.WriteAllText(file, Definition);

            V7K_ITF_READER reader = new V7K_ITF_READER();
            reader.Add(new V7K_ITF_Item("Only", 2, "L", ""));
            reader.Save(file);

            // Saving a one-field layout over a three-field file leaves only the Template and
            // Field1 sections.
            Assert.Equal(new object[] { "Template", "Field1" }, new IniFile(file).GetSectionNames().ToArray());
        }
    }
}
