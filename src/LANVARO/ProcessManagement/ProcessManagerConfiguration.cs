/*
 * Process list saved as Config/processmanager.config. XmlElement on the list puts each process
 * element directly under the processmanager root, with no wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using CALRIBEX.LANVARO.Config.Attribute;

namespace CALRIBEX.LANVARO.ProcessManagement
{
    [XmlRoot("processmanager")]
    [ConfigurationRoot("processmanager")]
    public class ProcessManagerConfiguration
    {
        public ProcessManagerConfiguration()
        {
            Processes = new List<ProcessConfiguration>();
        }

        [XmlElement("process")]
        public List<ProcessConfiguration> Processes { get; set; }
    }
}
