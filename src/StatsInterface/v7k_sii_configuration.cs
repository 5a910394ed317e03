namespace Privifen.V7000.StatsInterface
{
    /// <summary>
    /// holds the configuration information for the overall statistics interface
    /// </summary>
    public class V7K_SII_Configuration
    {
        /// <summary>
        /// pulls a specialty value to display for the first collection box to be filled... showing
        /// the left side "team" to display
        /// </summary>
        public string ComboBox1Label { get; set; }

        /// <summary>
        /// pulls a specialty value to display for the second collection box to be filled... showing
        /// the right side "team" to use
        /// </summary>
        public string ComboBox2Label { get; set; }

        /// <summary>
        /// is there a name of a field we should attempt to lock and retain its value when changing client
        /// selections?
        /// </summary>
        public string ComboBoxField { get; set; }

        /// <summary>
        /// tells the device what action tag we will use to request an ASCII format of the ITF
        /// file and all of the values to go in it...
        /// it should be unique and not collide with vmtppart - Ad Hoc Options Definition - ActionTag
        /// </summary>
        public int RequestCommand { get; set; }

        /// <summary>
        /// creates our default constructor values
        /// </summary>
        public V7K_SII_Configuration()
        {
            this.ComboBox1Label = "Guest:";
            this.ComboBox2Label = "Home:";
            this.ComboBoxField = "";
            // Default action tag used when the Configuration section has no RequestCommand.
            this.RequestCommand = 801;
        }
    }
}
