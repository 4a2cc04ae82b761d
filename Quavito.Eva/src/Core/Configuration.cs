/*
 * The .NET configuration system calls Create with the section's XML node and caches the result.
 * GetConfiguration returns that result, cast to this type.
 */
using System.Configuration;
using System.Xml;

namespace Quavito.Eva.Core
{
    /// <summary>
    /// Reads the "quavito/evaCore" section of the application configuration.
    /// </summary>
    public class Configuration : IConfigurationSectionHandler
    {
        private string _dbAdapter;

        public Configuration()
        {
        }

        public static Configuration GetConfiguration()
        {
            return (Configuration) ConfigurationSettings.GetConfig("quavito/evaCore");
        }

        object IConfigurationSectionHandler.Create(object parent, object configContext, XmlNode section)
        {
            Configuration configuration = new Configuration();
            // The section needs an "Adapter" child element; if it is missing, SelectSingleNode
            // yields null and reading InnerText throws NullReferenceException.
            configuration.DbAdapter = section.SelectSingleNode("Adapter").InnerText;
            return configuration;
        }

        public string DbAdapter
        {
            get
            {
                return this._dbAdapter;
            }
            set
            {
                this._dbAdapter = value;
            }
        }
    }
}
