using System;
using System.Globalization;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using Privifen.V7000.INI;

namespace Privifen.V7000.ITF
{
    /// <summary>
    /// enhancements for viewing V7000 ITF files
    /// </summary>
    public class V7K_ITF_READER
    {
        #region Attributes

        /// <summary>
        /// Holds the file name, so Filename reads and writes go through this object.
        /// </summary>
        private IIniFile iniFile;

        /// <summary>
        /// Item order is the file order; offsets depend on it, and Size and GetTableRowSize read it
        /// in sequence.
        /// </summary>
        private List<V7K_ITF_Item> itemList;

        /// <summary>
        /// Case-insensitive name index built on first lookup; null means it has to be rebuilt, and
        /// every change to itemList must reset it to null.
        /// </summary>
        private Dictionary<string, V7K_ITF_Item> dictionary;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// a descriptive name of the ITF configuration
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// an encapuslated read-only collection of all of the ITF configuration collection
        /// </summary>
        public ReadOnlyCollection<V7K_ITF_Item> Items
        {
            get
            {
                // A new wrapper is made on every call, and it shows later changes to the list.
                return new ReadOnlyCollection<V7K_ITF_Item>(this.itemList);
            }
        }

        public string Filename
        {
            get
            {
                return this.iniFile.Filename;
            }

            private set
            {
                this.iniFile.Filename = value;
            }
        }

        /// <summary>
        /// Total record width, taken as where the last item ends; for example, a last item at
        /// offset 30 with length 8 gives 38. An empty list gives 0.
        /// </summary>
        public int Size
        {
            get
            {
                int size = 0;

                // verify we are holding items that we can calculate with...
                if ((this.Items != null) && (this.Items.Count > 0))
                {
                    // determine the offset plus the item length where we ended in the file layout - and that is the file length...
                    int index = (this.Items.Count - 1);

                    // This relies on the offsets rising with list order, which Load, Add and
                    // AddRange keep.
                    size = (Items[index].Offset + Items[index].Length);
                }

                return size;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// initialize objects which we will use later
        /// </summary>
        public V7K_ITF_READER()
        {
            this.itemList = new List<V7K_ITF_Item>();

            this.iniFile = new IniFile(string.Empty);

            this.dictionary = null;
        }

        /// <summary>
        /// initialize members and attempts to read existing definition
        /// </summary>
        /// <param name="filename">file to read</param>
        public V7K_ITF_READER(string filename) : this()
        {
            // attempt to load the file
            this.Load(filename);
        }

        # endregion Constructors

        #region Public Methods

        /// <summary>
        /// Reads the definitions in the file passed in and loads them.
        /// </summary>
        /// <param name="filename">Path to the file</param>
        public void Load(string filename)
        {
            // A missing file or a read error is traced and thrown on to the caller; the list is
            // left empty or partly filled up to the field that failed.
            try
            {
                /* If the client already had data in it, do away with it
                 * Read the number of fields in the file again to make sure
                 * we know how many fields there were
                 * Clear out the current list
                 * calculate our our offsets while processing each field for future use
                 */
                this.itemList.Clear();

                this.iniFile.Filename = filename;

                if (!System.IO.File.Exists(filename))
                {
                    throw new System.IO.FileNotFoundException("The ITF definition file was not found.", filename);
                }

                // Sections are named Field1 through FieldN, counting from 1.
                int fieldCount = iniFile.ReadInteger("Template", "NumFields");
                this.Description = iniFile.ReadString("Template", "Description");

                int currentOffset = 0;
                for (int i = 0; i < fieldCount; i++)
                {
                    string key = string.Format("Field{0}", (i + 1));

                    V7K_ITF_Item item = V7K_ITF_Item.Load(this.iniFile, key, currentOffset);

                    // Offsets pile up in file order; for example, lengths 3, 5 and 2 give offsets
                    // 0, 3 and 8.
                    currentOffset += item.Length;
                    this.itemList.Add(item);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());

                throw;
            }
            finally
            {
                // Runs even after a failure so that no stale index outlives the reload.
                this.dictionary = null;
            }
        }

        /// <summary>
        /// saves the structure back to its internal location
        /// </summary>
        public void Save()
        {
            // its easier to just start over with it - heck, everything has changed anyhow!
            System.IO.File.Delete(this.Filename);

            // The file was deleted first, so only the keys written here remain and sections left
            // from an earlier, longer layout are gone.
            iniFile.Write("Template", "NumFields", this.itemList.Count);
            iniFile.Write("Template", "Description", this.Description);

            for (int i = 0; i < this.itemList.Count; i++)
            {
                string key = string.Format("Field{0}", (i + 1));

                // A null entry leaves a gap in the numbering, yet NumFields still counts it.
                if (this.itemList[i] != null)
                {
                    this.itemList[i].Write(this.iniFile, key);
                }
            }
        }

        /// <summary>
        /// saves the structure to the file location specified
        /// </summary>
        /// <param name="filename">file we will use to write the information</param>
        public void Save(string filename)
        {
            // Changes the target file for later Save and Load calls too, not only this one.
            this.Filename = filename;

            this.Save();
        }

        /// <summary>
        /// builds a dictionary of the itf table to allow us to search for a specific
        /// type/named/located item
        /// </summary>
        private void BuildDictionary()
        {
            try
            {
                this.dictionary = new Dictionary<string, V7K_ITF_Item>(this.itemList.Count);

                string key;
                V7K_ITF_Item value;
                
                foreach (V7K_ITF_Item item in this.itemList)
                {
                    // Keys are stored uppercased, so every lookup must uppercase with the
                    // invariant culture to match.
                    key = item.Name.ToUpper(CultureInfo.InvariantCulture);

                    // only the first item with a given name is kept
                    // When names repeat, the earliest item in list order is the one kept.
                    if (this.dictionary.TryGetValue(key, out value) == false)
                    {
                        this.dictionary.Add(key, item);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                
                // Null here makes the Find methods treat every name as not found.
                this.dictionary = null;
            }
        }

        /// <summary>
        /// finds a specific item in the collection - and throws exception if it can't find it!
        /// </summary>
        /// <param name="strName">item to find</param>
        /// <returns>an ITF item located in the definition file</returns>
        /// <exception cref="System.ArgumentException">thrown when the value doesn't exist</exception>
        public V7K_ITF_Item Find(string strName)
        {
            if (this.dictionary == null)
            {
                BuildDictionary();
            }

            V7K_ITF_Item item;

            // This call throws if strName is null.
            if ((this.dictionary != null) && (this.dictionary.TryGetValue(strName.ToUpper(CultureInfo.InvariantCulture), out item)))
            {
                return item;
            }

            throw new ArgumentException("Did not find name that matched!");
        }

        /// <summary>
        /// finds a specific item in the collection - returns false if it doesn't exist!
        /// </summary>
        /// <param name="strName">item to find</param>
        /// <param name="foundItem">the ITF item located in the definition file, or null</param>
        /// <returns>true when the item was found</returns>
        public bool TryFind(string strName, out V7K_ITF_Item foundItem)
        {
            if (this.dictionary == null)
            {
                BuildDictionary();
            }

            if ((this.dictionary != null) && (this.dictionary.TryGetValue(strName.ToUpper(CultureInfo.InvariantCulture), out foundItem)))
            {
                return true;
            }

            foundItem = null;

            return false;
        }

        /// <summary>
        /// finds a table item named "T.table.row.column" by walking the collection
        /// - and throws exception if it can't find it!
        /// </summary>
        /// <param name="strTable">table name</param>
        /// <param name="nRow">row number</param>
        /// <param name="strColumn">column name</param>
        /// <returns>an ITF item located in the definition file</returns>
        public V7K_ITF_Item Find(string strTable, int nRow, string strColumn)
        {
            string[] parts;

            foreach (V7K_ITF_Item item in this.itemList)
            {
                // Table items are named T.table.row.column; any name with other than four
                // dot-separated parts is skipped.
                parts = item.Name.Split(new char[] { '.' });

                // Convert.ToInt32 runs only after the T and table-name checks pass, so a
                // non-numeric row throws only for a matching table.
                if ((parts != null) && (parts.Length == 4) &&
                    parts[0].Equals("T", StringComparison.OrdinalIgnoreCase) &&
                    parts[1].Equals(strTable, StringComparison.OrdinalIgnoreCase) &&
                    (Convert.ToInt32(parts[2]) == nRow) &&
                    parts[3].Equals(strColumn, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }

            throw new Exception("Did not find table item that matched!");
        }

        /// <summary>
        /// finds a table item named "T.table.row.column" through the dictionary
        /// - and throws exception if it can't find it!
        /// </summary>
        /// <param name="table">table name</param>
        /// <param name="row">row name</param>
        /// <param name="column">column name</param>
        /// <returns>an ITF item located in the definition file</returns>
        public V7K_ITF_Item Find(string table, string row, string column)
        {
            if (this.dictionary == null)
            {
                BuildDictionary();
            }

            if (this.dictionary != null)
            {
                // The row is matched as text, so "01" will not find row "1" here, unlike the
                // overload that takes an integer row.
                string key = string.Format("T.{0}.{1}.{2}", table, row, column);

                V7K_ITF_Item item;

                if (this.dictionary.TryGetValue(key.ToUpper(CultureInfo.InvariantCulture), out item))
                {
                    return item;
                }
            }

            throw new Exception("Did not find table item that matched!");
        }

        /// <summary>
        /// adds up the lengths of the fields of the first row found for a table
        /// </summary>
        /// <param name="strTable">table name</param>
        /// <returns>size of a single table row</returns>
        public int GetTableRowSize(string strTable)
        {
            int size = 0;
            string firstRow = null;
            string[] parts;

            foreach (V7K_ITF_Item item in this.itemList)
            {
                parts = item.Name.Split(new char[] { '.' });

                if ((parts != null) && (parts.Length == 4) &&
                    parts[0].Equals("T", StringComparison.OrdinalIgnoreCase) &&
                    parts[1].Equals(strTable, StringComparison.OrdinalIgnoreCase))
                {
                    // The row size is taken from whichever row shows up first in list order, not
                    // from the lowest row number.
                    if ((firstRow == null) || (firstRow.Length < 1))
                    {
                        firstRow = parts[2];
                    }

                    // stop once we move past the first row
                    if (firstRow != parts[2])
                    {
                        // Stops at the first item of another row, so the table's rows are assumed
                        // to be contiguous and its columns grouped together.
                        break;
                    }

                    size += item.Length;
                }
            }

            return size;
        }

        /// <summary>
        /// gets the names from each item in an array of the names
        /// </summary>
        /// <returns>the names of all items</returns>
        public string[] GetNameList()
        {
            List<string> list = new List<string>();

            foreach (V7K_ITF_Item item in this.itemList)
            {
                list.Add(item.Name);
            }

            return list.ToArray();
        }

        /// <summary>
        /// empties the collection - and sets our dictionary to null so we know we
        /// need to rebuild it!
        /// </summary>
        public void Clear()
        {
            this.itemList.Clear();
            this.dictionary = null;
        }

        /// <summary>
        /// adds a specific item - uses the most recent length of the dictionary
        /// to move us into the offset position - while retaining all of the other
        /// parameter values.
        /// </summary>
        /// <param name="item">definition of the item we need to add to the collection</param>
        public void Add(V7K_ITF_Item item)
        {
            // start at the beginning
            int index, offset = 0;

            // do we have anything in the collection?
            index = this.itemList.Count - 1;

            if (index >= 0)
            {
                // yup, lets pull off the offset and size of it
                V7K_ITF_Item lastItem = this.itemList[index];

                // grab the offset and advance it where our last item ended in the list!
                offset = lastItem.Offset + lastItem.Length;
            }

            // Only the offset is recomputed; the name, length and the other values are copied into
            // a new item, so the caller's object is never stored.
            V7K_ITF_Item newItem = new V7K_ITF_Item(item.Name, offset, item.Length, item.Justify, item.SampleText);

            // we should be good to go - the item configured is retained - but we use the new offset
            this.itemList.Add(newItem);

            // kill off the dictionary - to be rebuilt when accessed.
            this.dictionary = null;
        }

        /// <summary>
        /// iterates through an array of items rather than having to do a single action
        /// </summary>
        /// <param name="items">definitions of the items to add to the collection</param>
        public void AddRange(V7K_ITF_Item[] items)
        {
            // start at the beginning
            int index, offset = 0;

            // do we have anything in the collection?
            index = this.itemList.Count - 1;

            if (index >= 0)
            {
                // yup, lets pull off the offset and size of it
                V7K_ITF_Item lastItem = this.itemList[index];

                // grab the offset and advance it where our last item ended in the list!
                offset = lastItem.Offset + lastItem.Length;
            }

            V7K_ITF_Item newItem;

            // we should be good - walk the array copying them over manually...
            foreach (V7K_ITF_Item item in items)
            {
                // Each new item starts where the one before it ends, carrying on from the current
                // end of the list.
                newItem = new V7K_ITF_Item(item.Name, offset, item.Length, item.Justify, item.SampleText);
                this.itemList.Add(newItem);

                // advance our offset
                offset += item.Length;
            }

            // kill off the dictionary - to be rebuilt when accessed.
            this.dictionary = null;
        }

        # endregion Public Methods
    }
}
