/*
 * Loads the rules XML file at the configured path and passes the pattern attribute of every rule
 * element to OlbEngine.RuleAdd, always with 0 as the first argument. A load failure shows a
 * message naming the path and stops, and a parse failure shows a generic message.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace Velbeza.Shared
{
    class OlbEngUtils
    {
        private void parseRulesXml()
        {
            XmlDocument xmlDoc = new XmlDocument();

            // Load
            try
            {
                xmlDoc.Load(Config.RuleXmlFilePath);
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to locate the rules file: " + Config.RuleXmlFilePath);
                return;
            }

            // parse
            try
            {
                XmlNodeList nodeLst = xmlDoc.GetElementsByTagName("rule");

                foreach (XmlNode xn in nodeLst)
                {
                    XmlAttribute patternAttr = xn.Attributes["pattern"];
                    // A rule without a pattern attribute makes this throw, so rules before it stay
                    // added and those after it are skipped.
                    String pattern = patternAttr.Value;

                    OlbEngine.RuleAdd(0, pattern);
                }
            }
            catch
            {
                MessageBox.Show("Error Rules File");
            }
        }
    }
}
