using System;
using System.Collections.Generic;
using System.IO;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Application settings kept in a plain settings file, one "key=value" a line, in the
    /// user's application-data folder, plus the folders the program uses.
    /// </summary>
    public static class ApplicationStorage
    {
        private const string TaxFileSaveDirKey = "TaxFileSaveDir";
        private const string NetFileSaveDirKey = "NetFileSaveDir";

        private static Dictionary<string, string> properties;

        /// <summary>The settings file.</summary>
        public static string SettingsFile
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "ZenleRex " + TaxEngineManager.TAX_YEARST), "settings.txt");
            }
        }

        /// <summary>The folder the program runs from, ending in a separator.</summary>
        public static string InstallDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + Path.DirectorySeparatorChar; }
        }

        /// <summary>Folder of the tax files, ending in a separator; the home folder until one is saved.</summary>
        public static string TaxFileSaveDir
        {
            get { return Folder(TaxFileSaveDirKey); }
            set { SetProperty(TaxFileSaveDirKey, value); }
        }

        /// <summary>Folder of the NETFILE files, ending in a separator.</summary>
        public static string NetFileSaveDir
        {
            get { return Folder(NetFileSaveDirKey); }
            set { SetProperty(NetFileSaveDirKey, value); }
        }

        private static string Folder(string key)
        {
            string dir = GetProperty(key);
            if (dir.Length == 0) dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return dir.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
        }

        private static Dictionary<string, string> Properties
        {
            get
            {
                if (properties != null) return properties;
                properties = new Dictionary<string, string>();
                if (File.Exists(SettingsFile))
                {
                    foreach (string line in File.ReadAllLines(SettingsFile))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) properties[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
                }
                return properties;
            }
        }

        /// <summary>The value of a setting, "" when it was never set.</summary>
        public static string GetProperty(string key)
        {
            string value;
            return Properties.TryGetValue(key, out value) ? value : "";
        }

        /// <summary>Sets a setting and writes the settings file at once.</summary>
        public static void SetProperty(string key, string value)
        {
            Properties[key] = (value ?? "").Replace("\r", " ").Replace("\n", " ");
            string file = SettingsFile;
            string dir = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> entry in Properties) lines.Add(entry.Key + "=" + entry.Value);
            File.WriteAllLines(file, lines.ToArray());
        }
    }
}
