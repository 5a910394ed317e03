/*
 * Tests V7K_VMD with a save and load of the module's rows, columns, pitch, generation, interleave
 * values and matrix values. It also checks that the pitch reads back as 2.5 whichever decimal
 * separator the current culture uses, including a file that holds a comma.
 */
using System.Globalization;
using System.IO;
using Privifen.V7000.INI;
using Xunit;

namespace Privifen.V7000.Tests
{
    public class VmdTests : TempFolderTest
    {
        [Fact]
        public void SavedModuleDetailsLoadBack()
        {
            string file = PathOf("module.vmd");
            V7K_VMD saved = new V7K_VMD();
            saved.FileName = file;
            saved.ModuleRows = 16;
            saved.ModuleColumns = 32;
            saved.ModulePitch = 2.5;
            saved.ModuleGeneration = 2;
            saved.InterleaveType = 1;
            saved.InterleaveRowCount = 4;
            saved.InterleaveColCount = 8;
            saved.Matrix_A1 = 11;
            saved.Matrix_A2 = 12;
            saved.Matrix_B1 = 21;
            saved.Matrix_B2 = 22;

            // saved where the decimal separator is a comma, loaded where it is a point
            CultureInfo culture = CultureInfo.CurrentCulture;
            // A clone of the invariant culture that differs only in using a comma as the decimal
            // separator.
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            CultureInfo.CurrentCulture = comma;
            try
            {
                // CurrentCulture is restored in finally blocks so a failed Save or Load does not
                // change the culture for other tests.
                saved.Save();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            V7K_VMD loaded = new V7K_VMD(file);
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                loaded.Load();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            Assert.Equal(16, loaded.ModuleRows);
            Assert.Equal(32, loaded.ModuleColumns);
            // The save ran under the comma culture and the load under the invariant one, so this
            // holds only if the pitch text passes between them intact.
            Assert.Equal(2.5, loaded.ModulePitch);
            Assert.Equal(2, loaded.ModuleGeneration);
            Assert.Equal(1, loaded.InterleaveType);
            Assert.Equal(4, loaded.InterleaveRowCount);
            Assert.Equal(8, loaded.InterleaveColCount);
            Assert.Equal(11, loaded.Matrix_A1);
            Assert.Equal(12, loaded.Matrix_A2);
            Assert.Equal(21, loaded.Matrix_B1);
            Assert.Equal(22, loaded.Matrix_B2);

            // a file written with a comma before this was mended
            File.WriteAllText(file, File.ReadAllText(file).Replace("Pitch=2.5", "Pitch=2,5"));
            loaded.Load();
            // The file now holds "Pitch=2,5" and is loaded under the restored culture, yet the
            // pitch must still read as 2.5.
            Assert.Equal(2.5, loaded.ModulePitch);
        }
    }
}
