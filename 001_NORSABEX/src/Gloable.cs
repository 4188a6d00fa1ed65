/*
 * Holds two arrays of option label strings as public instance fields, each filled by its
 * initializer.
 */
namespace NORSABEX
{
    public class Gloable
    {
        /// <summary>
        /// Each label is two values joined by an underscore, with some upper values written with a
        /// k or K suffix.
        /// </summary>
        public string[] BaudFilter = new string[] { "250_550", "275_575", "300_600", "325_625", "350_650", "375_675", "400_700", "425_725", "450_750", "475_775", "275_775", "325_825", "375_875", "425_925", "475_975", "370_1.7k", "450_2.0k", "500_2.3k", "0_1.4k", "0_1.6k", "0_1.8k", "0_2.1k", "0_2.3k", "0_2.5k", "0_2.7k", "0_2.9k", "0_3.2k", "0_3.4k", "0_3.6k", "0_3.8K", "0_4.0k", "0_4.2k", "0_4.4K", "0_4.6k", "0_4.8k", "0_5.0k", "0_5.5k", "0_6.0k", "0_6.5k", "0_7.0k", "0_7.5k", "0_8.0k", "0_8.5k", "0_9.0k", "0_9.5k", "0_10.0k" };
        /// <summary>
        /// Six labels from 48K down to 1.5K, each half the one before.
        /// </summary>
        public string[] Bandwidth = new string[] { "48K", "24K", "12K", "6K", "3K", "1.5K" };

        public Gloable()
        {
        }
    }
}
