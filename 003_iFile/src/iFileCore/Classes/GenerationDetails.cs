/*
 * Holds the prefix, namespace, scheme and schema file name used for generation. The constructor
 * loads them from the stored "PrefixNamespace" XML and fills any empty ones with derived defaults.
 * WriteGenerationDetails saves them back under the same key for the next construction to read.
 */
using System;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;

namespace iFile.iFileCore.Classes
{
    class GenerationDetails
    {
        private string _identifier;

        public string Prefix { get; set; }
        public string Namespace { get; set; }
        public string Scheme { get; set; }
        public string SchemaFileName { get; set; }


        public string Identifier
        {
            get => _identifier;
            set
            {
                var builder = new StringBuilder();
                for (int index = 0; index < value.Length; index++)
                {
                    int number = value[index];
                    // Keeps only ASCII A-Z, a-z, 0-9 and the hyphen (code 45), so "a b_c-1"
                    // becomes "abc-1".
                    if (!((number >= 65 && number <= 90) || (number >= 97 && number <= 122) || (number >= 48 && number <= 57)) && number != 45)
                        continue;

                    builder.Append(value[index]);

                }
                _identifier = builder.ToString();


            }
        }



        public GenerationDetails()
        {
            var data = CommonData.GetXml("PrefixNamespace");
            DateTime initSchemaFileName=new DateTime();

            if (data!=null)
            {
                

                // First throws if any of the four keys is missing from the stored document.
                Prefix = data.Root.Elements("add").First(p => p.Attribute("key").Value == "Prefix").Attribute("value").Value;
                Namespace = data.Root.Elements("add").First(p => p.Attribute("key").Value == "Namespace").Attribute("value").Value;
                Scheme = data.Root.Elements("add").First(p => p.Attribute("key").Value == "Scheme").Attribute("value").Value;
                SchemaFileName = data.Root.Elements("add").First(p => p.Attribute("key").Value == "SchemaFileName").Attribute("value").Value;
            }


            // Prefix is rebuilt here on every construction, so a stored Prefix never survives past
            // this line.
            Prefix = CommonData._APPCONFIG.DefaultPrefix + "_" + FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement) + "_" + GetPlaceholderValue.GetIdentifier();
            if (string.IsNullOrEmpty(Namespace))
            {
                Namespace = "http://www." + Prefix + ".com/" + Prefix + "-" + DateTime.Now.ToString("yyyy-MM-dd");
            }

            if (string.IsNullOrEmpty(Scheme))
            {
                Scheme = CommonData._APPCONFIG.DefaultScheme;
            }

            if (string.IsNullOrEmpty(SchemaFileName))
            {
                initSchemaFileName = GetPlaceholderValue.GlobalCurrentEndDate();
                // MinValue means no end date is available, so today's date is used in its place.
                if (initSchemaFileName==DateTime.MinValue)
                    SchemaFileName = Prefix + "_" + DateTime.Now.ToString("yyyyMMdd") + ".xsd";
                else
                     SchemaFileName = Prefix + "_" + initSchemaFileName.ToString("yyyyMMdd") + ".xsd";
            }

        }

        public void WriteGenerationDetails()
        {
            string xmlDataString;
            // Escaping keeps quotes, ampersands and angle brackets in the values from breaking the
            // single-quoted attributes before Parse.
            xmlDataString = @"<PrefixNamespace><add key='Prefix' value='" + SecurityElement.Escape(Prefix) + "' /><add key='Namespace' value='" + SecurityElement.Escape(Namespace) + "' /><add key='Scheme' value='" + SecurityElement.Escape(Scheme) + "' /><add key='SchemaFileName' value='" + SecurityElement.Escape(SchemaFileName) + "' /></PrefixNamespace>";
            var newXmlDocument = System.Xml.Linq.XDocument.Parse(xmlDataString);

            CommonData.SetXml("PrefixNamespace", newXmlDocument);
        }


    }
}
