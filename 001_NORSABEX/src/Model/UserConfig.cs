namespace NORSABEX.Model
{
    /// <summary>
    /// The serial settings of the main window, saved to userConfig.ini by Program.
    /// </summary>
    public class UserConfig
    {
        public string PortName { get; set; } = "";
        public int BaudRate { get; set; } = 9600;
        public string StopBits { get; set; } = "1";
        public int DataBits { get; set; } = 8;
        public int Parity { get; set; } = 0;
    }
}
