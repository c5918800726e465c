/*
 * Reads an XML configuration file into objects with XmlSerializer. The root element configuration
 * holds a languages array of languageProvider elements, and each element carries type and
 * fileExtension attributes. Load deserializes the whole file in one pass. The collection class
 * exposes the Add method and integer indexer that XmlSerializer needs to fill a
 * CollectionBase-derived list.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.IO;

namespace LanveNix
{
        [Serializable]
        [XmlRoot("configuration")]
        public class Configuration
        {
                private LanguageProviderCollection languages;

                /// <summary>
                /// XmlSerializer fills this list through LanguageProviderCollection.Add, creating
                /// one LanguageProvider per languageProvider element.
                /// </summary>
                [XmlArray("languages"), XmlArrayItem("languageProvider",typeof(LanguageProvider))]
                public LanguageProviderCollection Languages
                {
                        get { return languages; }
                        set { languages = value; }
                }

                /// <summary>
                /// A null or empty name throws before any file is opened. A missing file or
                /// malformed XML surfaces as the StreamReader or XmlSerializer exception. The
                /// reader is disposed whether deserialization returns or throws.
                /// </summary>
                public static Configuration Load(string fileName)
                {
                        Throw.IsNullOrEmpty(fileName, "fileName");

                        using (StreamReader sr = new StreamReader(fileName))
                                return serialiser.Deserialize(sr) as Configuration;
                }

                /// <summary>
                /// Built once and shared by every Load call, so the serializer for Configuration is
                /// not rebuilt per file.
                /// </summary>
                private static XmlSerializer serialiser = new XmlSerializer(typeof(Configuration));
        }

        [Serializable]
        public class LanguageProvider
        {
                /// <summary>
                /// Both attributes default to empty strings, so an element that omits them leaves
                /// "" rather than null.
                /// </summary>
                [XmlAttribute("type")]
                public string Type = string.Empty;

                [XmlAttribute("fileExtension")]
                public string FileExtension = string.Empty;
        }

        public class LanguageProviderCollection : CollectionBase
        {
                public void Add(LanguageProvider provider) { base.InnerList.Add(provider); }

                public LanguageProvider this[int index]
                {
                        get { return base.InnerList[index] as LanguageProvider; }
                        set { base.InnerList[index] = value; }
                }
        }
}
