using System;
using Privifen.V7000.ITF;

namespace ItfDump
{
    /// <summary>
    /// Prints an ITF definition file's description, its fields (name, offset, length, justify,
    /// sample text) and the record size.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Loads the ITF definition file named by the first argument and prints it.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ItfDump FILE");
                return 1;
            }

            V7K_ITF_READER reader = new V7K_ITF_READER(args[0]);

            Console.WriteLine("Description: {0}", reader.Description);

            foreach (V7K_ITF_Item item in reader.Items)
            {
                Console.WriteLine(item.ToString());
            }

            Console.WriteLine("Size: {0}", reader.Size);
            return 0;
        }
    }
}
