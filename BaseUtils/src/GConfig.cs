using System;
using System.IO;
using System.Xml.Serialization;

namespace BaseUtils
{
    /// <summary>
    /// The program's settings kept for next use, saved as XML beside the program.
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// Index of the connection type: 0 RS232, 1 TCP/IP.
        /// </summary>
        public int ConnectionType;
        public string TcpConnectionString = "";
        public bool Epc2ASCII;
    }

    /// <summary>
    /// The configuration: the saved App settings, loaded at the first instance() call, and the
    /// capabilities of the connected reader.
    /// </summary>
    public class GConfig
    {
        private static GConfig _instance;

        public static string SettingsFile = Path.Combine(
            Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "EasyController.settings.xml");

        public AppSettings App = new AppSettings();
        public ReaderPreferences Reader;

        public static GConfig instance()
        {
            if (_instance == null)
            {
                _instance = new GConfig();
                _instance.Load();
            }
            return _instance;
        }

        public void Load()
        {
            if (File.Exists(SettingsFile))
                using (StreamReader file = new StreamReader(SettingsFile))
                    App = (AppSettings)new XmlSerializer(typeof(AppSettings)).Deserialize(file);
        }

        public void Save()
        {
            using (StreamWriter file = new StreamWriter(SettingsFile))
                new XmlSerializer(typeof(AppSettings)).Serialize(file, App);
        }
    }
}
