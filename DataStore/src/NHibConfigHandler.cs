using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using NHibernate.Cfg;

namespace DataStore {
    using Properties;

    /// <summary>
    /// This class allows you to save and
    /// load your own NHibernate configuration into/from
    /// file. It feeds the Configuration, and makes it
    /// available to your DAO or Session layer.
    /// </summary>
    public class NHibConfigHandler {
        // The serialized configuration file. 
        private const string SerializedConfig = "nhibconf.ser";

        private string _applicationDataPath;
        private string _configurationDataFile;

        /// <summary>
        /// Gets the folder where your mapping file resides.
        /// </summary>
        public string ConfigDataPath {
            get { return _applicationDataPath; }
            internal set { _applicationDataPath = value; }
        }

        /// <summary>
        /// Gets a string, which is the absolute path to where your
        /// saved configuration resides.
        /// </summary>
        public string ConfigDataFile {
            get { return _configurationDataFile; }
            internal set { _configurationDataFile = value; }
        }

        /// <summary>
        /// Class contructor.
        /// </summary>
        public NHibConfigHandler() {
            // The folder is joined with a backslash, so this path assumes a Windows separator. It
            // is rooted at the per-user application data folder.
            ConfigDataPath = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", 
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), 
                Settings.Default.ApplicationDataFolder);
            
            // Our configuration serialized binary file.
            ConfigDataFile = Path.Combine(ConfigDataPath,
                SerializedConfig);
        }

        /// <summary>
        /// Serializes your inmemory configuration to file.
        /// </summary>
        /// <param name="config">the ready to be used NHibenrate configuration.</param>
        public void SaveConfigurationToFile(Configuration config) {
            Contract.Requires(config != null, "config != null");
            Contract.Requires(!String.IsNullOrEmpty(ConfigDataPath), 
              "!string.IsNullOrEmpty(ConfigDataPath)");
            
            // If you don't have a folder, generate it before
            // doing anything else.
            if (!Directory.Exists(ConfigDataPath))
                Directory.CreateDirectory(ConfigDataPath);

            // FileMode.Create truncates an existing cache, so each save fully replaces the
            // previous configuration.
            using (Stream fout = File.Open(ConfigDataFile, FileMode.Create)) {
                BinaryFormatter bf = new BinaryFormatter { SurrogateSelector = new NHibernate.Util.SerializationHelper.SurrogateSelector() };
                // BinaryFormatter writes the whole object graph. Everything the configuration
                // references has to be serializable, or this throws.
                bf.Serialize(fout, config);
            }
        }

        /// <summary>
        /// Loads your saved file configuration, if it exists.
        /// </summary>
        /// <returns>a configuration serialized to file.</returns>
        public Configuration LoadConfigurationFromFile() {  
            // If configuration file is invalid then return null
            if (!IsConfigurationFileValid) return null;
            
            var cfg = default(Configuration);
            
            try {
                using (Stream fin = File.Open(_configurationDataFile, FileMode.Open)) {
                    BinaryFormatter bf = new BinaryFormatter { SurrogateSelector = new NHibernate.Util.SerializationHelper.SurrogateSelector() };
                    // The cast with "as" gives null when the file holds some other type instead of
                    // throwing.
                    cfg = bf.Deserialize(fin) as Configuration;
                    return cfg;
                }
            }
            catch (Exception ex) {
                // Any read or deserialization failure is treated as "no cached configuration" and
                // returns null. The exception is not logged.
                if(ex != null) {
                    return null;
                }
            }

            // It shouldn't place execution at this point
            return cfg;
        } // method

        /// <summary>
        /// Gets a boolean that indicates if current
        /// binary saved configuration is not older than the .NET
        /// assembly.
        /// </summary>
        private bool IsConfigurationFileValid {
            get {
                Contract.Requires(!String.IsNullOrEmpty(ConfigDataFile),
          "!string.IsNullOrEmpty(ConfigDataFile )");
                
                // The caller here is a method of this class, so this names the assembly containing
                // it. Rebuilding that assembly makes older caches stale.
                var calling = Assembly.GetCallingAssembly();

                if (calling.Location == null)
                    return false;

                // Let's read the dates from the files
                FileInfo configFileInfo = new FileInfo(ConfigDataFile);
                FileInfo assemblyFileInfo = new FileInfo(calling.Location);
                // The source of the configuration is hibernate.cfg.xml beside the program, where
                // Configure() reads it.
                FileInfo sourceConfig = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hibernate.cfg.xml"));
                
                // Is assembly older than configuration?
                if (configFileInfo.LastWriteTime < assemblyFileInfo.LastWriteTime)
                    return false;
                
                // Is the serialized configuration older than its source?
                else if (configFileInfo.LastWriteTime < sourceConfig.LastWriteTime)
                    return false;
                
                // If not, it's ok.
                else
                    return true;
            }
        } // prop

    } // class
} // ns
