using System;
using System.IO;
using System.Xml;
using SeriousBit.Licensing;

namespace ZenleRex.TaxEngine {
   /// <summary>
   /// Settings of the program, kept per user in one XML file (Settings.xml in the folder named by
   /// GE under the user's application data), the folders it works in, the use count and the
   /// licence the main form hands over.
   /// </summary>
   public static class ApplicationStorage {
      private static string name = "A";
      private static XmlDocument settings;
      private static SerialsManager serials;

      /// <summary>Language the program shows.</summary>
      public static A.BLM Language { get; set; }

      /// <summary>Folder of the program, with a trailing separator.</summary>
      public static string InstallDir {
         get { return AppDomain.CurrentDomain.BaseDirectory; }
      }

      /// <summary>Folder returns are saved in; the last folder used is remembered.</summary>
      public static string TaxFileSaveDir {
         get {
            string folder = Z("TaxFileSaveDir");
            return string.IsNullOrEmpty(folder) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : folder;
         }
         set { B("TaxFileSaveDir", value); }
      }

      /// <summary>Folder the electronic filing files are written to.</summary>
      public static string NetFileSaveDir {
         get {
            string folder = Z("NetFileSaveDir");
            return string.IsNullOrEmpty(folder) ? Path.Combine(TaxFileSaveDir, "NETFILE") : folder;
         }
         set { B("NetFileSaveDir", value); }
      }

      private static string SettingsFile {
         get {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name);
            return Path.Combine(folder, "Settings.xml");
         }
      }

      /// <summary>Names the settings folder; the settings are read again from there.</summary>
      public static void GE(string applicationName) {
         name = applicationName;
         settings = null;
      }

      private static XmlDocument Settings() {
         if (settings == null) {
            settings = new XmlDocument();
            if (File.Exists(SettingsFile)) {
               settings.Load(SettingsFile);
            } else {
               settings.AppendChild(settings.CreateElement("settings"));
            }
         }
         return settings;
      }

      private static XmlElement Find(string key) {
         foreach (XmlElement element in Settings().DocumentElement.ChildNodes) {
            if (element.GetAttribute("key") == key) {
               return element;
            }
         }
         return null;
      }

      /// <summary>Stores a setting.</summary>
      public static void B(string key, string value) {
         XmlElement element = Find(key);
         if (element == null) {
            element = Settings().CreateElement("setting");
            element.SetAttribute("key", key);
            Settings().DocumentElement.AppendChild(element);
         }
         element.InnerText = value ?? "";
         Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
         Settings().Save(SettingsFile);
      }

      /// <summary>A stored setting, or null when it was never stored.</summary>
      public static string Z(string key) {
         XmlElement element = Find(key);
         return element == null ? null : element.InnerText;
      }

      /// <summary>A stored part of the serial key; empty when none is stored.</summary>
      public static string D(string part) {
         return Z(part) ?? "";
      }

      /// <summary>How many returns have been saved (the count the usage limit is checked against).</summary>
      public static int HE() {
         int count;
         return int.TryParse(Z("UseCount"), out count) ? count : 0;
      }

      public static void ZE(int count) {
         B("UseCount", count.ToString(System.Globalization.CultureInfo.InvariantCulture));
      }

      /// <summary>
      /// Takes the licence of this copy and starts its usage counter. The counter is made by the
      /// licence library, which refuses (throws) when the serial is not valid.
      /// </summary>
      public static UsageBomb EE(SerialsManager licence) {
         serials = licence;
         return new UsageBomb(licence, 0);
      }

      /// <summary>True while this copy is not licensed: printing and filing are then blocked.</summary>
      public static bool UE() {
         return serials == null || !serials.IsValid;
      }
   }
}
