using System;
using System.Globalization;

namespace Privifen.V7000.INI
{
    /// <summary>
    /// Allows the dealing with a 7000 Video Module Detail files.
    /// For more information on the properties available in this
    /// class, please reference the V7000 help file items 8907, 9866
    /// </summary>
    public class V7K_VMD
    {
        #region Attributes

        private const string _Module = "Module";
        private const string _Interleave = "Interleave";

        private IIniFile iniFile;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// The number of rows on an individual module
        /// </summary>
        public int ModuleRows { get; set; }

        /// <summary>
        /// The number of columns on an individual module
        /// </summary>
        public int ModuleColumns { get; set; }

        /// <summary>
        /// The pitch in millimeters of an individual module.
        /// </summary>
        public double ModulePitch { get; set; }
        

        /// <summary>
        /// The generation for the modules:
        ///     0 = 8 Bit
        ///     1 = 16 Bit
        ///     2 = LQ
        /// </summary>
        public int ModuleGeneration { get; set; }


        /// <summary>
        /// 0 = Off
        /// 1 = On
        /// </summary>
        public int InterleaveType { get; set; }


        /// <summary>
        /// The amount of rows that the interleave
        /// is covering.
        /// </summary>
        public int InterleaveRowCount { get; set; }


        /// <summary>
        /// The amount of columns that the interleave
        /// is covering.
        /// </summary>
        public int InterleaveColCount { get; set; }


        /// <summary>
        /// Interleave matrix value, read from and written to the Interleave section under the same
        /// key name.
        /// </summary>
        public int Matrix_A1 { get; set; }


        public int Matrix_A2 { get; set; }


        public int Matrix_B1 { get; set; }


        public int Matrix_B2 { get; set; }

        /// <summary>
        /// The file name the video module detail should be saved to
        /// </summary>
        public string FileName
        {
            get
            {
                return this.iniFile.Filename;
            }
            set
            {
                this.iniFile.Filename = value;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Sets the default values of the properties in the class
        /// </summary>
        public V7K_VMD()
        {
            iniFile = new IniFile();
           
            SetDefaults();
        }

        /// <summary>
        /// Uses the ini file passed in and sets the default values of the
        /// properties in the class; call Load to read the values in.
        /// </summary>
        /// <param name="Filename"></param>
        public V7K_VMD(string Filename)
        {
            iniFile = new IniFile(Filename);

            SetDefaults();            
        }
        
        #endregion Constructors

        #region Private Functions

        /// <summary>
        /// Instantiate all the properites in the class with a default
        /// value.
        /// </summary>
        private void SetDefaults()
        {
            ModuleGeneration        = 0;

            InterleaveType          = 0;
            // Only the generation and interleave values get defaults here; the module size, pitch
            // and matrix values start at zero.
            InterleaveRowCount      = 2;
            InterleaveColCount      = 2;
        }
        #endregion Private Functions

        #region Public Functions

        /// <summary>
        /// Will read in all of the values from the file, breaking them down
        /// into their corresponding data types.
        /// </summary>
        public void Load()
        {
            // The pitch is parsed with a point for the decimal separator, whatever the machine's
            // culture; a comma, as in files written with a comma culture, is read as the point.
            ModulePitch         = Convert.ToDouble(iniFile.ReadString(_Module, "Pitch").Replace(',', '.'), CultureInfo.InvariantCulture);
            ModuleRows          = iniFile.ReadInteger(_Module, "Rows");
            ModuleColumns       = iniFile.ReadInteger(_Module, "Cols");
            ModuleGeneration    = iniFile.ReadInteger(_Module, "Gen");

            InterleaveType      = iniFile.ReadInteger(_Interleave, "Type");
            InterleaveRowCount  = iniFile.ReadInteger(_Interleave, "RowCount");
            InterleaveColCount  = iniFile.ReadInteger(_Interleave, "ColCount");
            Matrix_A1           = iniFile.ReadInteger(_Interleave, "Matrix_A1");
            Matrix_A2           = iniFile.ReadInteger(_Interleave, "Matrix_A2");
            Matrix_B1           = iniFile.ReadInteger(_Interleave, "Matrix_B1");
            Matrix_B2           = iniFile.ReadInteger(_Interleave, "Matrix_B2");
        }

        /// <summary>
        /// Save will take all the properties set in the datastructure and write
        /// them back to the file.
        /// </summary>
        public void Save()
        {
            // The pitch is written with a point for the decimal separator, whatever the machine's
            // culture, so any machine reads it back the same.
            iniFile.Write(_Module, "Pitch", ModulePitch.ToString(CultureInfo.InvariantCulture));
            iniFile.Write(_Module, "Rows", ModuleRows.ToString());
            iniFile.Write(_Module, "Cols", ModuleColumns.ToString());
            iniFile.Write(_Module, "Gen", ModuleGeneration.ToString());

            iniFile.Write(_Interleave, "Type", InterleaveType.ToString());
            iniFile.Write(_Interleave, "RowCount", InterleaveRowCount.ToString());
            iniFile.Write(_Interleave, "ColCount", InterleaveColCount.ToString());
            iniFile.Write(_Interleave, "Matrix_A1", Matrix_A1.ToString());
            iniFile.Write(_Interleave, "Matrix_A2", Matrix_A2.ToString());
            iniFile.Write(_Interleave, "Matrix_B1", Matrix_B1.ToString());
            iniFile.Write(_Interleave, "Matrix_B2", Matrix_B2.ToString());
        }

        #endregion Public Functions
    }
}
