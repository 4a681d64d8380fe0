/*
 * Holds the prefix, namespace, scheme and schema file name read from the "PrefixNamespace" XML
 * held by CommonData, fills absent values with defaults, and writes them back under the same name.
 * Identifier is never loaded or saved here, and its setter filters the text it is given.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace iFile.Classes
{
    class GenerationDetails
    {
        /// <summary>
        /// Holds only filtered text, and stays null until Identifier is first set.
        /// </summary>
        private string _identifier;

        #region Properties
        public string Prefix { get; set; }
        public string Namespace { get; set; }
        public string Scheme { get; set; }
        public string SchemaFileName { get; set; }
        public string Identifier
        {
            get
            {
                return _identifier;
            }
            set
            {
                StringBuilder result = new StringBuilder();

            // Keeps only ASCII letters, digits and '-': setting "AB_12 x-9" stores "AB12x-9". A
            // null value throws at value.Length.
            for (int i = 0; i < value.Length; i++)
            {
                int c = (int)value[i];
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || (c == '-'))
                {
                    result.Append(value[i]);
                }
            }
            _identifier = result.ToString();
            }
        }
        #endregion

        /// <summary>
        /// There is no catch, so a document lacking any of the four keys makes construction throw.
        /// </summary>
        public GenerationDetails()
        {
            XDocument configXDoc = CommonData.GetXml("PrefixNamespace");
            if (configXDoc != null)
            {
                Prefix = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "Prefix").Attribute("value").Value;
                Namespace = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "Namespace").Attribute("value").Value;
                Scheme = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "Scheme").Attribute("value").Value;
                SchemaFileName = configXDoc.Root.Elements("add").First(p => p.Attribute("key").Value == "SchemaFileName").Attribute("value").Value;
            }

            // Prefix falls back only when it is null, so an empty stored Prefix stays empty; the
            // other three also replace an empty string.
            if (Prefix == null)
                Prefix = "cmp";
            // Built from Prefix and today's date in yyyy-MM-dd form, so the default differs from
            // day to day until it is saved.
            if (Namespace == null || Namespace == "")
                Namespace = "http://www." + Prefix + ".com/" + Prefix + "-" + DateTime.Now.ToString("yyyy-MM-dd");
            if (Scheme == null || Scheme == "")
                Scheme = @"http://www.bradeno.mu/";
            if (SchemaFileName == null || SchemaFileName == "")
            {
                SchemaFileName = CommonData.GenerateInstanceFileName("xsd");
            }
        }
        public void WriteGenerationDetails()
        {
            // Values are inserted unescaped, so a ', < or & in any of them makes XDocument.Parse
            // throw to the caller; a null property is written as an empty value.
            string configXmlString = "<PrefixNamespace>" +
                    "<add key='Prefix' value='" + Prefix + "' />" +
                    "<add key='Namespace' value='" + Namespace + "' />" +
                    "<add key='Scheme' value='" + Scheme + "' />" +
                    "<add key='SchemaFileName' value='" + SchemaFileName + "' />" +
                    "</PrefixNamespace>";

            XDocument root = XDocument.Parse(configXmlString);
            CommonData.SetXml("PrefixNamespace", root);
        }
    }
}
