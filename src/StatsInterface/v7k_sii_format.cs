using System;
using System.Text;

using Privifen.V7000.INI;

namespace Privifen.V7000.StatsInterface
{ 
    /// <summary>
    /// holds detail for each individual format field
    /// </summary>
    public class V7K_SII_Format_Field
    {
        /// <summary>
        /// what is the ITF field value name to follow for locating the value needed
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// is this field optional - marked by parentheses in the format definition
        /// </summary>
        public bool Optional { get; set; }

        /// <summary>
        /// creates our default list of items... define all of the strings
        /// </summary>
        public V7K_SII_Format_Field()
        {
            this.Name = "";
            this.Optional = false;
        }
    }

    /// <summary>
    /// defines all of the static confguration data for a user "format" of the display.
    /// this defines the title to use on the packet tab page and which data to serialize
    /// to the packet field for transmission
    /// </summary>
    public class V7K_SII_Format
    {
        /// <summary>
        /// what name should be used on the tab page in the "Ad-Hoc Options"
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// a collection of the serialized ITF file names we will follow in order
        /// </summary>
        public V7K_SII_Format_Field[] Fields { get; set; }

        /// <summary>
        /// creates our default list of items... define all of the strings
        /// </summary>
        public V7K_SII_Format()        
        {
            this.Name = "";
            this.Fields = new V7K_SII_Format_Field[0];
        }
    }

    /// <summary>
    /// defines a collection of the names, sizes and text we will put into this interface.
    /// </summary>
    public class V7K_SII_FieldParam
    {
        /// <summary>
        /// name of the text box - assumed to be "1" through "Xn" which matches the index of this
        /// structure collection.
        /// </summary>
        public string FieldIdentifier { get; set; }

        /// <summary>
        /// how big is the text box to be displayed?
        /// </summary>
        public int ControlSize { get; set; }

        /// <summary>
        /// when we display the widget - how is the field populated?
        /// </summary>
        public string ControlText { get; set; }

        /// <summary>
        /// arbitrary maximum field length - works more like an edit field
        /// its applied to the wpf text box control - and the underlying
        /// packages created are supposed to truncate header data anyhow...
        /// </summary>
        public int MaxFieldLength { get; set; }

        /// <summary>
        /// creates our default list of items... define all of the strings
        /// </summary>
        public V7K_SII_FieldParam()
        {
            this.FieldIdentifier = "";

            this.ControlSize = 0;
            this.ControlText = "";

            this.MaxFieldLength = 0;
        }
    }

    /// <summary>
    /// Allows the dealing with V7000 Statistics Interface ini file
    /// </summary>
    public class V7K_StatsInterfaceIni
    {
        #region Attributes

        private IIniFile iniFile = new IniFile();
        private const string c_Configuration = "Configuration";
        private const string c_Formats = "Formats";
        private const string c_FieldParams = "FieldParams";

        #endregion Attributes

        #region Properties

        public string Filename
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

        /// <summary>
        /// a friendly name (optional) to assign to this client
        /// </summary>
        public string InterfaceName { get; set; }

        /// <summary>
        /// a custom set of combo box labels and request commands to ask the device for our
        /// collection of data
        /// </summary>
        public V7K_SII_Configuration Configuration { get; set; }


        /// <summary>
        /// an array of available data formats - a collection of the names combined with
        /// the serialized data collections defining how all of the ITF entries should be
        /// assembled when building the final collection!
        /// </summary>
        public V7K_SII_Format[] Formats { get; set; }


        /// <summary>
        /// a collection of all of the field configuration items for building the interface
        /// </summary>
        public V7K_SII_FieldParam[] FieldParams { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// solidly initializes all of the member variables before populating them.
        /// </summary>
        public V7K_StatsInterfaceIni()
        {
            this.Configuration = new V7K_SII_Configuration();
            this.Formats = new V7K_SII_Format[0];
            this.FieldParams = new V7K_SII_FieldParam[0];        
        }
        #endregion Constructors
        /// <summary>
        /// When called will read in all of the data from the ini file into the variables
        /// </summary>
        public void Load()
        {
            // Configuration

            Configuration.ComboBox1Label = iniFile.ReadString(c_Configuration, "ComboBox1Label", Configuration.ComboBox1Label);

            Configuration.ComboBox2Label = iniFile.ReadString(c_Configuration, "ComboBox2Label", Configuration.ComboBox2Label);

            Configuration.ComboBoxField = iniFile.ReadString(c_Configuration, "ComboBoxField", Configuration.ComboBoxField);

            Configuration.RequestCommand = iniFile.ReadInteger(c_Configuration, "RequestCommand", Configuration.RequestCommand);

            // Formats

            int iFormatCount = iniFile.ReadInteger(c_Formats, "Count", 0);
            Formats = new V7K_SII_Format[iFormatCount];

            string strFormatKey, strFormat;
            string[] strFormatArray;
            for (int iFormat = 0; iFormat < iFormatCount; iFormat++)
            {
                Formats[iFormat] = new V7K_SII_Format();
                strFormatKey = String.Format("Format{0}", iFormat + 1);
                strFormat = iniFile.ReadString(c_Formats, strFormatKey);
                // The format line is tab-separated: the first part is the tab name and the rest
                // are field names in order. The tab that Save writes after the last part is
                // dropped first.
                if (strFormat.EndsWith("\t"))
                {
                    strFormat = strFormat.Remove(strFormat.Length - 1);
                }
                strFormatArray = strFormat.Split(new char[] { '\t' });
                if (strFormatArray.Length > 0)
                {
                    Formats[iFormat].Name = strFormatArray[0];
                    Formats[iFormat].Fields = new V7K_SII_Format_Field[strFormatArray.Length - 1];
                    for (int i = 0; i < strFormatArray.Length - 1; i++)
                    {
                        Formats[iFormat].Fields[i] = new V7K_SII_Format_Field();
                        Formats[iFormat].Fields[i].Name = strFormatArray[i+1];
                        // A leading parenthesis marks the field optional; Trim then strips the
                        // parentheses from both ends.
                        if (!string.IsNullOrEmpty(Formats[iFormat].Fields[i].Name) && Formats[iFormat].Fields[i].Name[0] == '(')
                        {
                            Formats[iFormat].Fields[i].Optional = true;
                            Formats[iFormat].Fields[i].Name = Formats[iFormat].Fields[i].Name.Trim("()".ToCharArray());
                        }
                    }
                }


            }

            // FieldParams

            int iFieldParamsCount = iniFile.ReadInteger(c_FieldParams, "Count", 0);
            FieldParams = new V7K_SII_FieldParam[iFieldParamsCount];

            string strFieldParamsKey, strFieldParam;
            string[] strFieldParamsArray;
            for (int iFieldParams = 0; iFieldParams < iFieldParamsCount; iFieldParams++)
            {
                FieldParams[iFieldParams] = new V7K_SII_FieldParam();
                strFieldParamsKey = String.Format("Field{0}", iFieldParams + 1);
                strFieldParam = iniFile.ReadString(c_FieldParams, strFieldParamsKey);
                strFieldParamsArray = strFieldParam.Split(new char[] { ',' });
                // Lines with fewer than four parts keep the default values; the control text is
                // everything between the second and the last comma, so it may hold commas.
                if (strFieldParamsArray.Length >= 4)
                {
                    FieldParams[iFieldParams].FieldIdentifier = strFieldParamsArray[0].Trim();
                    // Convert.ToInt32 throws on a non-numeric size, which stops the load.
                    FieldParams[iFieldParams].ControlSize = Convert.ToInt32(strFieldParamsArray[1].Trim());
                    FieldParams[iFieldParams].ControlText = String.Join(",", strFieldParamsArray, 2, strFieldParamsArray.Length - 3).Trim();
                    FieldParams[iFieldParams].MaxFieldLength = Convert.ToInt32(strFieldParamsArray[strFieldParamsArray.Length - 1].Trim());
                }


            }

        }


        /// <summary>
        /// Write all of the variables back into the file.
        /// </summary>
        public void Save()
        {
            // Configuration
            iniFile.Write(c_Configuration, "ComboBox1Label", Configuration.ComboBox1Label);

            iniFile.Write(c_Configuration, "ComboBox2Label", Configuration.ComboBox2Label);

            iniFile.Write(c_Configuration, "ComboBoxField", Configuration.ComboBoxField);

            iniFile.Write(c_Configuration, "RequestCommand", Configuration.RequestCommand);

            // Formats
            iniFile.Write(c_Formats, "Count", Formats.Length);

            for (int iFormat = 0; iFormat < Formats.Length; iFormat++)
            {
                string strFormatKey = String.Format("Format{0}", iFormat + 1);

                StringBuilder strbFormat = new StringBuilder();
                
                // A format with no fields is written as its name and a tab.
                strbFormat.Append(Formats[iFormat].Name);
                strbFormat.Append("\t");

                for (int iField = 0; iField < Formats[iFormat].Fields.Length; iField++)
                {
                    if (Formats[iFormat].Fields[iField].Optional)
                    {
                        // Optional fields go back in parentheses, the same form Load
                        // recognises.
                        strbFormat.Append("(" + Formats[iFormat].Fields[iField].Name+")");
                    }
                    else
                    {
                        strbFormat.Append(Formats[iFormat].Fields[iField].Name);
                    }
                    strbFormat.Append("\t");
                }
                iniFile.Write(c_Formats, strFormatKey, strbFormat.ToString());
            }

            
            // FieldParams
            iniFile.Write(c_FieldParams, "Count", FieldParams.Length);

            for (int iFieldParams = 0; iFieldParams < FieldParams.Length; iFieldParams++)
            {
                string strFieldParamsKey = String.Format("Field{0}", iFieldParams + 1);

                StringBuilder strbFieldParams = new StringBuilder();
                
                strbFieldParams.Append(FieldParams[iFieldParams].FieldIdentifier);
                strbFieldParams.Append(",");
                strbFieldParams.Append(FieldParams[iFieldParams].ControlSize.ToString());
                strbFieldParams.Append(",");
                // Load takes the last part as the maximum length, so a comma in ControlText stays
                // in the text.
                strbFieldParams.Append(FieldParams[iFieldParams].ControlText);
                strbFieldParams.Append(",");
                strbFieldParams.Append(FieldParams[iFieldParams].MaxFieldLength.ToString());
                iniFile.Write(c_FieldParams, strFieldParamsKey, strbFieldParams.ToString());
            }
        }
    }
}
