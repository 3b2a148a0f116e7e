/*
 * Maps an XML property document for XmlSerializer: a prop.map root with a version attribute holds
 * a prop.list of prop.pair entries, and each pair carries a key plus a ustring, a nested prop.list
 * or an int value, so lists can nest to any depth.
 */
namespace Zalbevan
{
    using System;
    using System.Collections.Generic;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "prop.pair")]
    public class PropPair {
        [XmlElement(ElementName = "key")]
        public string Key { get; set; }
        [XmlElement(ElementName = "ustring")]
        public string Ustring { get; set; }
        [XmlElement(ElementName = "prop.list")]
        public PropList PropList { get; set; }
        [XmlElement(ElementName = "int")]
        public Int Int { get; set; }
    }
    
    [XmlRoot(ElementName = "prop.list")]
    public class PropList {
        [XmlElement(ElementName = "prop.pair")]
        public List<PropPair> PluginList { get; set; }
    }

    [XmlRoot(ElementName = "int")]
    public class Int {
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
        [XmlAttribute(AttributeName = "size")]
        public string Size { get; set; }
        /// <summary>
        /// The element's text is kept unparsed as a string, like the type and size attributes.
        /// </summary>
        [XmlText]
        public string Text {get; set;}
    }
  
    [XmlRoot(ElementName = "prop.map")]
    public class AvailablePlugins {
        [XmlElement(ElementName = "prop.list")]
        public PropList PropList { get; set; }
        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }
    }
}
