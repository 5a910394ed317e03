using System;
using System.Globalization;

using Privifen.V7000.INI;

namespace Privifen.V7000.ITF
{
    /// <summary>
    /// features encompassing a single ITF file field.
    /// this will be the basic building block for multiple file layouts
    /// </summary>
    public class V7K_ITF_Item
    {
        /// <summary>
        /// conditional definition marker definition for serializing the ITF definition file to a string
        /// </summary>
        public const string JustifyNone = "N";

        /// <summary>
        /// conditional definition marker definition for serializing the ITF definition file to a string
        /// </summary>
        public const string JustifyLeft = "L";

        /// <summary>
        /// conditional definition marker definition for serializing the ITF definition file to a string
        /// </summary>
        public const string JustifyRight = "R";

        /// <summary>
        /// conditional definition marker definition for serializing the ITF definition file to a string
        /// </summary>
        public const string JustifyCenter = "C";

        /// <summary>
        /// name to assign to itf file storage
        /// </summary>
        private string itemName;

        /// <summary>
        /// where in the accumulating file does this item belong?
        /// </summary>
        private int itemOffset;

        /// <summary>
        /// how long in the ITF file does this item take
        /// </summary>
        private int itemLength;

        /// <summary>
        /// how should the values be justified if they are smaller than the maximum length?
        /// </summary>
        private string itemJustify;

        /// <summary>
        /// sample of how the text looks based upon the layout as defined
        /// </summary>
        private string itemSampleText;

        /// <summary>
        /// Field name used as the lookup key by the reader; lookups compare it case-insensitively,
        /// so names differing only by case count as the same field.
        /// </summary>
        public string Name
        {
            # region Get Name property
            get
            {
                return this.itemName;
            }
            # endregion

            # region Set Name property
            private set
            {
                this.itemName = value;
            }
            # endregion
        }

        /// <summary>
        /// Zero-based start position of this field in the fixed-width record; set from the running
        /// total of the lengths of the fields before it.
        /// </summary>
        public int Offset
        {
            # region Get Offset property
            get
            {
                return this.itemOffset;
            }
            # endregion

            # region Set Offset property
            private set
            {
                this.itemOffset = value;
            }
            # endregion
        }
        
        /// <summary>
        /// Width of the field in characters; the next field's offset is this field's offset plus
        /// this value, so with offset 10 and length 5 the next field starts at 15.
        /// </summary>
        public int Length
        {
            # region Get Length property
            get
            {
                return this.itemLength;
            }
            # endregion

            # region Set Length property
            private set
            {
                this.itemLength = value;
            }
            # endregion
        }

        /// <summary>
        /// Always one of N, L, R or C once it goes through the setter.
        /// </summary>
        public string Justify
        {
            # region Get Justify property
            get
            {
                return this.itemJustify;
            }
            # endregion

            # region Set Justify property
            private set
            {
                if (String.IsNullOrEmpty(value))
                {
                    itemJustify = JustifyNone;
                }
                else
                {
                    // Only the first character counts, compared without regard to case, so "left",
                    // "Left" and "L" all become L.
                    switch (value.Substring(0, 1).ToUpper(CultureInfo.InvariantCulture))
                    {
                        case JustifyLeft:
                            // don't preprocess the text - its just dead space to our software.
                            itemJustify = JustifyLeft;
                            break;

                        case JustifyCenter:
                            // don't preprocess the text - its just dead space to our software.
                            itemJustify = JustifyCenter;
                            break;

                        case JustifyRight:
                            // don't preprocess the text - its just dead space to our software.
                            itemJustify = JustifyRight;
                            break;

                        // Any unknown letter falls back to N rather than being stored as given.
                        default:
                            itemJustify = JustifyNone;
                            break;
                    }
                }
            }
            # endregion
        }

        /// <summary>
        /// Sample text is held to at most 40 characters when it goes through the setter.
        /// </summary>
        public string SampleText
        {
            # region Get SampleText property
            get
            {
                return this.itemSampleText;
            }
            # endregion

            # region Set SampleText property
            private set
            {
                // Null is stored as an empty string so callers and the written file never see
                // null.
                if (String.IsNullOrEmpty(value))
                {
                    itemSampleText = string.Empty;
                }
                else if (value.Length <= 40)
                {
                    itemSampleText = value;
                }
                else
                {
                    // ok, we don't want to get in trouble saving it!
                    itemSampleText = value.Substring(0, 40);
                }
            }
            # endregion
        }

        /// <summary>
        /// default publicly accessible constructor
        /// </summary>
        public V7K_ITF_Item()
        {
            this.Name = String.Empty;

            this.Offset = 0;
            this.Length = 0;

            this.Justify = JustifyNone;

            this.SampleText = string.Empty;
        }

        /// <summary>
        /// creates a basic definition of an ITF item for calculation purposes
        /// </summary>
        /// <param name="name"> name of the field</param>
        /// <param name="length">maximum size in the ITF definition file</param>
        /// <param name="justify">should values be justified</param>
        /// <param name="sampleText">sample text of the field</param>
        public V7K_ITF_Item(string name, int length, string justify, string sampleText)
        {
            this.Name = name;

            this.Offset = 0;
            this.Length = length;

            this.Justify = justify;

            this.SampleText = sampleText;
        }

        /// <summary>
        /// creates a basic definition of an ITF item for calculation purposes
        /// </summary>
        /// <param name="name">name of the field</param>
        /// <param name="offset">offset into file</param>
        /// <param name="length">maximum size in the ITF definition file</param>
        /// <param name="justify">should values be justified</param>
        /// <param name="sampleText">sample text of the field</param>
        public V7K_ITF_Item(string name, int offset, int length, string justify, string sampleText)
        {
            this.Name = name;

            this.Offset = offset;
            this.Length = length;

            this.Justify = justify;

            this.SampleText = sampleText;
        }

        /// <summary>
        /// loads the ini file data into this instance
        /// </summary>
        /// <param name="iniFile">file to pull the def from</param>
        /// <param name="section">section where the item is defined</param>
        private void Load(IIniFile iniFile, string section)
        {
            // Justify goes through its setter, so a value read from the file is reduced to N, L, R
            // or C; the other assignments go straight to the fields, so a long Sample_Text is not
            // cut to 40 characters.
            this.itemName = iniFile.ReadString(section, "Name");

            // A missing Length becomes 0, which gives the field no width and leaves the next field
            // at the same offset.
            this.itemLength = iniFile.ReadInteger(section, "Length", 0);

            this.Justify = iniFile.ReadString(section, "Justify", JustifyNone);

            this.itemSampleText = iniFile.ReadString(section, "Sample_Text");
        }

        /// <summary>
        /// creates an ITF item based upon the definitiosn in the ini file
        /// </summary>
        /// <param name="iniFile">file to pull from</param>
        /// <param name="section">section in the ini file corresponding to this item</param>
        /// <param name="offset">the starting location of where this item will reside in the file</param>
        /// <returns>ITF file item</returns>
        public static V7K_ITF_Item Load(IIniFile iniFile, string section, int offset)
        {
            // The offset is not stored in the file; the caller has to pass the running total of
            // the earlier lengths.
            V7K_ITF_Item item = new V7K_ITF_Item();

            // populate the name, length and justify
            item.Load(iniFile, section);

            // populate the offset of the file manually
            item.Offset = offset;

            // return our new creation!
            return item;
        }

        /// <summary>
        /// writes this item's definition into the given section of the ini file
        /// </summary>
        /// <param name="iniFile">file to write to</param>
        /// <param name="section">section in the ini file corresponding to this item</param>
        public void Write(IIniFile iniFile, string section)
        {
            // Offset is not written; it is rebuilt from the field order and lengths when the file
            // is read again.
            iniFile.Write(section, "Name", this.itemName);
            iniFile.Write(section, "Length", this.itemLength);
            iniFile.Write(section, "Justify", this.itemJustify);
            iniFile.Write(section, "Sample_Text", this.itemSampleText);
        }

        /// <returns>a string representation of this object</returns>
        public override string ToString()
        {
            // Comma-separated order is name, offset, length, justify, sample text.
            return String.Format("{0}, {1}, {2}, {3}, {4}", this.Name, this.Offset, this.Length, this.Justify, this.SampleText);
        }
    }
}
