using System.Collections;

namespace Privifen.V7000.INI
{  
    /// <summary>
    /// Describes the behavior of our ini files.
    /// </summary>
    public interface IIniFile
    {
        /// <summary>
        /// Holds the Ini File filename internally, will 
        /// always have the filename of what was last read in and will
        /// be the same as the filename used when written.
        /// Can also be set to switch files internally.
        /// </summary>
        string Filename
        {
            // Changing this sends later reads and writes to the new file.
            get; 
            set;
        }

        /// <summary>
        /// A string that keeps track of what Section in the Ini File is
            /// going to be used for operations where a section is not specified.
        /// Setting this will update what section will be used when it is not passed
        /// into the operation.
        /// </summary>
        string Section
        {
            // Default section used by the overloads that take no section.
            get; 
            set;
        }


        /// <summary>
        /// Returns an ArrayList of all the section names.
        /// </summary>
        /// <returns></returns>
        ArrayList GetSectionNames();


        /// <summary>
        /// Reads in a key's value the file.
        /// Section must be specified and is what the Section property 
        /// will be set to. 
        /// </summary>
        /// <param name="section">Section that the specified Key is in.</param>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <returns>String value read in.</returns>
        string ReadString(string section, string key);

        /// <summary>
        /// Reads in a key's value the file, if it is not present return defVal.
        /// Will NOT update the internal value for Section.
        /// </summary>
        /// <param name="section">Section that the specified Key is in.</param>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <param name="defVal">Value to return if Key is not found.</param>
        /// <returns>String value read in or defVal.</returns>
        string ReadString(string section, string key, string defVal);

        /// <summary>
        /// Section and Key must already be set.
        /// Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <returns>String value read in.</returns>
        string ReadString(string key);

        /// <summary>
        /// Section and Key must already be set.
        /// Will use the current value set for Section.
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        string[] ReadSection(string section);

        /// <summary>
        /// The same as ReadString except it places the value in a Int32.
        /// </summary>
        /// <param name="section">Section that the specified Key is in.</param>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <returns>Int32 value read in.</returns>
        int ReadInteger(string section, string key);

        /// <summary>
        /// The same as ReadString except it places the value in a Int32.
        /// </summary>
        /// <param name="section">Section that the specified Key is in.</param>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <param name="defVal">Value to set Int32 to if Key is not found.</param>
        /// <returns>Int32 value read in or defVal.</returns>
        int ReadInteger(string section, string key, int defVal);

        /// <summary>
        /// The same as ReadString except it places the value in a Int32.
        /// Section and Key must already be set.
        /// Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <returns>Int32 value read in.</returns>
        int ReadInteger(string key);

        /// <summary>
        /// The same as ReadString except it places the value in a Int32.
        /// Section and Key must already be set.
        /// Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <param name="defVal">Value to set Int32 to if Key is not found.</param>
        /// <returns>Int32 value read in or defVal.</returns>
        int ReadInteger(string key, int defVal);

        /// <summary>
        /// The same as ReadString except it places the value in a Int64.
        /// </summary>
        /// <param name="section">Section that the specified Key is in.</param>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <returns>Int64 value read in.</returns>
        long ReadLong(string section, string key);

        /// <summary>
        /// The same as ReadString except it places the value in a Int64.
        /// </summary>
        /// <param name="section">Section that the specified Key is in.</param>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <param name="defVal">Value to set Int64 to if Key is not found.</param>
        /// <returns>Int64 value read in or defVal.</returns>
        long ReadLong(string section, string key, long defVal);

        /// <summary>
        /// The same as ReadString except it places the value in a Int64.
        /// Section and Key must already be set.
        /// Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <returns>Int64 value read in.</returns>
        long ReadLong(string key);

        /// <summary>
        /// The same as ReadString except it places the value in a Int64.
        /// Section and Key must already be set.
        /// Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <param name="defVal">Value to set Int64 to if Key is not found.</param>
        /// <returns>Int64 value read in or defVal.</returns>
        long ReadLong(string key, long defVal);

        /// <summary>
        /// The same as ReadString except it places the value in a bool.
        /// </summary>
        /// <param name="section">Section that the specified Key is in.</param>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <returns>Boolean value read in.</returns>
        bool ReadBoolean(string section, string key);

        /// <summary>
        /// The same as ReadString except it places the value in a bool.
        /// </summary>
        /// <param name="section">Section that the specified Key is in.</param>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <param name="defVal">Value to set Boolean to if Key is not found.</param>
        /// <returns>Boolean value read in or defVal.</returns>
        bool ReadBoolean(string section, string key, bool defVal);

        /// <summary>
        /// The same as ReadString except it places the value in a bool.
        /// Section and Key must already be set.
        /// Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <returns>Boolean value read in.</returns>
        bool ReadBoolean(string key);

        /// <summary>
        /// The same as ReadString except it places the value in a bool.
        /// Section and Key must already be set.
        /// Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <param name="defVal">Value to set Boolean to if Key is not found.</param>
        /// <returns>Boolean value read in or defVal.</returns>
        bool ReadBoolean(string key, bool defVal);

        /// <summary>
        /// The same as ReadString except it places the value in a byte[].
        /// </summary>
        /// <param name="section">Section that the specified Key is in.</param>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <returns>Byte array that was converted from Base64 string.</returns>
        byte[] ReadByteArray(string section, string key);

        /// <summary>
        /// The same as ReadString except it places the value in a byte[].
        /// </summary>
        /// <param name="key">Key with the value you want to read in.</param>
        /// <returns>Byte array that was converted from Base64 string.</returns>
        byte[] ReadByteArray(string key);


        /// <summary>
        /// Write a string to the Section, Key pair.
        /// Section must be specified and is what the Section property 
        /// will be set to.  
        /// </summary>
        /// <param name="section">Section to write the Key to.</param>
        /// <param name="key">Key to write the value to.</param>
        /// <param name="value">Value to be written to the Key/Section.</param>
        /// <returns>True = Success.</returns>
        bool Write(string section, string key, string value);

        /// <summary>
        /// Write a int to the Section, Key pair.
        /// Section must be specified and is what the Section property 
        /// will be set to.
        /// </summary>
        /// <param name="section">Section to write the Key to.</param>
        /// <param name="key">Key to write the value to.</param>
        /// <param name="value">Value to be written to the Key/Section.</param>
        /// <returns>True = Success.</returns>
        bool Write(string section, string key, int value);

        /// <summary>
        /// Write a long to the Section, Key pair.
        /// Section must be specified and is what the Section property 
        /// will be set to.
        /// </summary>
        /// <param name="section">Section to write the Key to.</param>
        /// <param name="key">Key to write the value to.</param>
        /// <param name="value">Value to be written to the Key/Section.</param>
        /// <returns>True = Success.</returns>
        bool Write(string section, string key, long value);

        /// <summary>
        /// Write a bool to the Section, Key pair.
        /// Section must be specified and is what the Section property 
        /// will be set to.
        /// </summary>
        /// <param name="section">Section to write the Key to.</param>
        /// <param name="key">Key to write the value to.</param>
        /// <param name="value">Value to be written to the Key/Section.</param>
        /// <returns>True = Success.</returns>
        bool Write(string section, string key, bool value);

        /// <summary>
        /// Write a byte array to the Section, Key pair.
        /// Section must be specified and is what the Section property 
        /// will be set to.
        /// </summary>
        /// <param name="section">Section to write the Key to.</param>
        /// <param name="key">Key to write the value to.</param>
        /// <param name="value">Value to be written to the Key/Section.</param>
        /// <returns>True = Success.</returns>
        bool Write(string section, string key, 
            byte[] value);

        /// <summary>
        /// Write a byte array with a startIndex and Count to the Section, Key pair.
        /// Section must be specified and is what the Section property 
        /// will be set to.
        /// </summary>
        /// <param name="section">Section to write the Key to.</param>
        /// <param name="key">Key to write the value to.</param>
        /// <param name="value">Value to be written to the Key/Section.</param>
        /// <param name="offset">Index in the array to start writing from.</param>
        /// <param name="length">Amount of values to write passed in the index in the array.</param>
        /// <returns>True = Success.</returns>
        bool Write(string section, string key, 
            byte[] value, int offset, int length);

        /// <summary>
        /// Write a string to the Section, Key pair.
        /// Section must already be set. Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key to write the value to.</param>
        /// <param name="value">Value to be written to the Key/Section.</param>
        /// <returns>True = Success.</returns>
        bool Write(string key, string value);

        /// <summary>
        /// Write a int to the Section, Key pair.
        /// Section must already be set. Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key to write the value to.</param>
        /// <param name="value">Value to be written to the Key/Section.</param>
        /// <returns>True = Success.</returns>
        bool Write(string key, int value);

        /// <summary>
        /// Write a long to the Section, Key pair.
        /// Section must already be set. Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key to write the value to.</param>
        /// <param name="value">Value to be written to the Key/Section.</param>
        /// <returns>True = Success.</returns>
        bool Write(string key, long value);

        /// <summary>
        /// Write a bool to the Section, Key pair.
        /// Section must already be set. Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key to write the value to.</param>
        /// <param name="value">Value to be written to the Key/Section.</param>
        /// <returns>True = Success.</returns>
        bool Write(string key, bool value);

        /// <summary>
        /// Write a byte array to the Section, Key pair.
        /// Section must already be set. Will use the current value set for Section.
        /// </summary>
        /// <param name="key">Key to write the value to.</param>
        /// <param name="value">Value to be written to the Key/Section.</param>
        /// <returns>True = Success.</returns>
        bool Write(string key, byte[] value);

        /// <summary>
        /// Delete a Key and value pair from a Section
        /// </summary>
        /// <param name="section">Section to delete from</param>
        /// <param name="key">Key to delete with its value</param>
        /// <returns>True = Success.</returns>
        bool DeleteKey(string section, string key);

        /// <summary>
        /// Delete a Key and value pair from a Section that was already stored to the Section property
        /// </summary>
        /// <param name="key">Key to delete with its value</param>
        /// <returns>True = Success.</returns>
        bool DeleteKey(string key);
        /// <summary>
        /// Delete a section from the Ini File
        /// </summary>
        /// <param name="section">Section to delete</param>
        /// <returns>True = Success.</returns>
        bool DeleteSection(string section);
    }
}
