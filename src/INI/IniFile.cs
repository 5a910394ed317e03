using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Privifen.V7000.INI
{
    /// <summary>
    /// Reads and writes our ini files: [Section] lines and key=value lines, with section and key
    /// names matched without regard to case. Every call goes to the file that Filename names at
    /// that moment; blank lines and lines starting with ';' stay as they are when it is rewritten.
    /// </summary>
    public class IniFile : IIniFile
    {
        #region Properties

        /// <inheritdoc />
        public string Filename { get; set; }

        /// <inheritdoc />
        public string Section { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Creates an ini file with no file name yet; set Filename before reading or writing.
        /// </summary>
        public IniFile() : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates an ini file for the file name passed in; the disk is not touched until a read
        /// or write.
        /// </summary>
        /// <param name="filename">Path to the ini file.</param>
        public IniFile(string filename)
        {
            this.Filename = filename;
            this.Section = string.Empty;
        }

        #endregion Constructors

        #region Private Functions

        /// <summary>
        /// Reads the lines of the file; a missing file or an empty Filename gives none.
        /// </summary>
        private List<string> ReadLines()
        {
            if (string.IsNullOrEmpty(this.Filename) || !File.Exists(this.Filename))
            {
                return new List<string>();
            }

            return new List<string>(File.ReadAllLines(this.Filename));
        }

        /// <summary>
        /// Writes the lines back to the file, creating it where missing.
        /// </summary>
        /// <returns>False when the file could not be written.</returns>
        private bool WriteLines(List<string> lines)
        {
            if (string.IsNullOrEmpty(this.Filename))
            {
                return false;
            }

            try
            {
                File.WriteAllLines(this.Filename, lines);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Compares section or key names without regard to case.
        /// </summary>
        private static bool Same(string name, string other)
        {
            return string.Equals(name, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The name of a [Section] line, or null for any other line.
        /// </summary>
        private static string SectionOf(string line)
        {
            string text = line.Trim();

            if ((text.Length > 1) && text.StartsWith("[") && text.EndsWith("]"))
            {
                return text.Substring(1, text.Length - 2).Trim();
            }

            return null;
        }

        /// <summary>
        /// The key of a key=value line, or null for a section, comment or blank line.
        /// </summary>
        private static string KeyOf(string line)
        {
            int index = line.IndexOf('=');

            if ((index < 0) || line.TrimStart().StartsWith(";") || (SectionOf(line) != null))
            {
                return null;
            }

            return line.Substring(0, index).Trim(' ');
        }

        /// <summary>
        /// For each line, the name of the section it belongs to (null before the first section).
        /// </summary>
        private static string[] SectionsOf(List<string> lines)
        {
            string[] sections = new string[lines.Count];
            string current = null;

            for (int i = 0; i < lines.Count; i++)
            {
                current = SectionOf(lines[i]) ?? current;
                sections[i] = current;
            }

            return sections;
        }

        /// <summary>
        /// The index of the key's line in the section, or -1 when it is not there.
        /// </summary>
        private static int IndexOfKey(List<string> lines, string section, string key)
        {
            string[] sections = SectionsOf(lines);

            for (int i = 0; i < lines.Count; i++)
            {
                if (Same(sections[i], section) && (KeyOf(lines[i]) != null) && Same(KeyOf(lines[i]), key))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// The key's value with the spaces around it removed, or null when the key is not there.
        /// </summary>
        private string ReadValue(string section, string key)
        {
            List<string> lines = ReadLines();
            int index = IndexOfKey(lines, section, key);

            if (index < 0)
            {
                return null;
            }

            return lines[index].Substring(lines[index].IndexOf('=') + 1).Trim(' ');
        }

        /// <summary>
        /// Replaces the key's value in place, or adds the key at the end of its section, adding
        /// the section at the end of the file where it is missing.
        /// </summary>
        private bool WriteValue(string section, string key, string value)
        {
            this.Section = section;

            List<string> lines = ReadLines();
            string line = key + "=" + (value ?? string.Empty);
            int index = IndexOfKey(lines, section, key);

            if (index >= 0)
            {
                lines[index] = line;
            }
            else
            {
                // insert after the section's last line that is not blank
                string[] sections = SectionsOf(lines);
                int end = -1;

                for (int i = 0; i < lines.Count; i++)
                {
                    if (Same(sections[i], section) && (lines[i].Trim().Length > 0))
                    {
                        end = i + 1;
                    }
                }

                if (end < 0)
                {
                    lines.Add("[" + section + "]");
                    end = lines.Count;
                }

                lines.Insert(end, line);
            }

            return WriteLines(lines);
        }

        #endregion Private Functions

        #region Public Functions

        /// <inheritdoc />
        public ArrayList GetSectionNames()
        {
            ArrayList names = new ArrayList();

            foreach (string line in ReadLines())
            {
                if (SectionOf(line) != null)
                {
                    names.Add(SectionOf(line));
                }
            }

            return names;
        }

        /// <inheritdoc />
        public string ReadString(string section, string key)
        {
            this.Section = section;

            return ReadString(section, key, string.Empty);
        }

        /// <inheritdoc />
        public string ReadString(string section, string key, string defVal)
        {
            return ReadValue(section, key) ?? defVal;
        }

        /// <inheritdoc />
        public string ReadString(string key)
        {
            return ReadString(this.Section, key, string.Empty);
        }

        /// <summary>
        /// Returns the key names of the section in file order; none when it is absent.
        /// </summary>
        /// <param name="section">Section whose keys are listed.</param>
        /// <returns>The key names.</returns>
        public string[] ReadSection(string section)
        {
            List<string> lines = ReadLines();
            string[] sections = SectionsOf(lines);
            List<string> keys = new List<string>();

            for (int i = 0; i < lines.Count; i++)
            {
                if (Same(sections[i], section) && (KeyOf(lines[i]) != null))
                {
                    keys.Add(KeyOf(lines[i]));
                }
            }

            return keys.ToArray();
        }

        /// <inheritdoc />
        public int ReadInteger(string section, string key)
        {
            this.Section = section;

            return ReadInteger(section, key, 0);
        }

        /// <inheritdoc />
        public int ReadInteger(string section, string key, int defVal)
        {
            int value;

            return int.TryParse(ReadValue(section, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defVal;
        }

        /// <inheritdoc />
        public int ReadInteger(string key)
        {
            return ReadInteger(this.Section, key, 0);
        }

        /// <inheritdoc />
        public int ReadInteger(string key, int defVal)
        {
            return ReadInteger(this.Section, key, defVal);
        }

        /// <inheritdoc />
        public long ReadLong(string section, string key)
        {
            this.Section = section;

            return ReadLong(section, key, 0);
        }

        /// <inheritdoc />
        public long ReadLong(string section, string key, long defVal)
        {
            long value;

            return long.TryParse(ReadValue(section, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defVal;
        }

        /// <inheritdoc />
        public long ReadLong(string key)
        {
            return ReadLong(this.Section, key, 0);
        }

        /// <inheritdoc />
        public long ReadLong(string key, long defVal)
        {
            return ReadLong(this.Section, key, defVal);
        }

        /// <inheritdoc />
        public bool ReadBoolean(string section, string key)
        {
            this.Section = section;

            return ReadBoolean(section, key, false);
        }

        /// <inheritdoc />
        public bool ReadBoolean(string section, string key, bool defVal)
        {
            bool value;

            return bool.TryParse(ReadValue(section, key), out value) ? value : defVal;
        }

        /// <inheritdoc />
        public bool ReadBoolean(string key)
        {
            return ReadBoolean(this.Section, key, false);
        }

        /// <inheritdoc />
        public bool ReadBoolean(string key, bool defVal)
        {
            return ReadBoolean(this.Section, key, defVal);
        }

        /// <inheritdoc />
        public byte[] ReadByteArray(string section, string key)
        {
            this.Section = section;

            try
            {
                return Convert.FromBase64String(ReadValue(section, key) ?? string.Empty);
            }
            catch (FormatException)
            {
                return new byte[0];
            }
        }

        /// <inheritdoc />
        public byte[] ReadByteArray(string key)
        {
            return ReadByteArray(this.Section, key);
        }

        /// <inheritdoc />
        public bool Write(string section, string key, string value)
        {
            return WriteValue(section, key, value);
        }

        /// <inheritdoc />
        public bool Write(string section, string key, int value)
        {
            return WriteValue(section, key, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <inheritdoc />
        public bool Write(string section, string key, long value)
        {
            return WriteValue(section, key, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <inheritdoc />
        public bool Write(string section, string key, bool value)
        {
            return WriteValue(section, key, value.ToString());
        }

        /// <inheritdoc />
        public bool Write(string section, string key, byte[] value)
        {
            return WriteValue(section, key, Convert.ToBase64String(value));
        }

        /// <inheritdoc />
        public bool Write(string section, string key, byte[] value, int offset, int length)
        {
            return WriteValue(section, key, Convert.ToBase64String(value, offset, length));
        }

        /// <inheritdoc />
        public bool Write(string key, string value)
        {
            return Write(this.Section, key, value);
        }

        /// <inheritdoc />
        public bool Write(string key, int value)
        {
            return Write(this.Section, key, value);
        }

        /// <inheritdoc />
        public bool Write(string key, long value)
        {
            return Write(this.Section, key, value);
        }

        /// <inheritdoc />
        public bool Write(string key, bool value)
        {
            return Write(this.Section, key, value);
        }

        /// <inheritdoc />
        public bool Write(string key, byte[] value)
        {
            return Write(this.Section, key, value);
        }

        /// <summary>
        /// Delete a Key and value pair from a Section; Section is set to the section passed in.
        /// </summary>
        /// <param name="section">Section to delete from</param>
        /// <param name="key">Key to delete with its value</param>
        /// <returns>True when the file no longer holds the key.</returns>
        public bool DeleteKey(string section, string key)
        {
            this.Section = section;

            List<string> lines = ReadLines();
            int count = lines.Count;

            for (int index = IndexOfKey(lines, section, key); index >= 0; index = IndexOfKey(lines, section, key))
            {
                lines.RemoveAt(index);
            }

            return (lines.Count == count) || WriteLines(lines);
        }

        /// <inheritdoc />
        public bool DeleteKey(string key)
        {
            return DeleteKey(this.Section, key);
        }

        /// <summary>
        /// Delete a section, its header and all its lines, from the Ini File
        /// </summary>
        /// <param name="section">Section to delete</param>
        /// <returns>True when the file no longer holds the section.</returns>
        public bool DeleteSection(string section)
        {
            List<string> lines = ReadLines();
            string[] sections = SectionsOf(lines);
            List<string> kept = new List<string>();

            for (int i = 0; i < lines.Count; i++)
            {
                if (!Same(sections[i], section))
                {
                    kept.Add(lines[i]);
                }
            }

            return (kept.Count == lines.Count) || WriteLines(kept);
        }

        #endregion Public Functions
    }
}
