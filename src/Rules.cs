using System;
using System.Collections.Generic;
using System.Xml;

namespace Velbeza.Shared
{
    /// <summary>
    /// The file types of each backup category, and the user's choice of categories and single
    /// files, saved as the rules.xml that the engine's rules are loaded from.
    /// </summary>
    public class Rules
    {
        // Extensions without the dot.
        public static string[] PictureFiles = { "jpg", "jpeg", "gif", "png", "bmp", "tif", "tiff" };
        public static string[] DocumentFiles = { "doc", "docx", "xls", "xlsx", "ppt", "pptx", "pdf", "rtf", "txt" };
        public static string[] VideoFiles = { "avi", "mpg", "mpeg", "mp4", "mov", "wmv" };
        public static string[] MusicFiles = { "mp3", "wma", "wav", "m4a", "aac" };
        public static string[] EmailFiles = { "pst", "dbx", "eml", "msg", "wab", "ics" };
        public static string[] FinancialFiles = { "qdf", "qbw", "mny", "tax" };

        private List<string> categories = new List<string>();
        private List<string> files = new List<string>();

        private static string[] CategoryFiles(string category)
        {
            switch (category)
            {
                case "Pictures":
                    return PictureFiles;
                case "Documents":
                    return DocumentFiles;
                case "Video":
                    return VideoFiles;
                case "Music":
                    return MusicFiles;
                case "Email":
                    return EmailFiles;
                case "Financial":
                    return FinancialFiles;
                default:
                    return new string[0];
            }
        }

        /// <summary>
        /// Chooses the category for backup, or takes it out.
        /// </summary>
        public void CheckCategory(string category, bool check)
        {
            this.categories.Remove(category);
            if (check)
            {
                this.categories.Add(category);
            }
        }

        /// <summary>
        /// Chooses a single file or folder for backup, or takes it out.
        /// </summary>
        public void CheckFile(string path, bool check)
        {
            this.files.Remove(path);
            if (check)
            {
                this.files.Add(path);
            }
        }

        /// <summary>
        /// Writes a 'rule' element with a 'pattern' attribute for each chosen file, and one for
        /// each extension of each chosen category, under the user's home folder.
        /// </summary>
        public void Save(string path)
        {
            XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("rules");
            foreach (string category in this.categories)
            {
                foreach (string ext in CategoryFiles(category))
                {
                    WriteRule(writer, SysUtils.UserHomePath + "\\*." + ext);
                }
            }
            foreach (string file in this.files)
            {
                WriteRule(writer, file);
            }
            writer.WriteEndElement();
            writer.Close();
        }

        private static void WriteRule(XmlTextWriter writer, string pattern)
        {
            writer.WriteStartElement("rule");
            writer.WriteAttributeString("pattern", pattern);
            writer.WriteEndElement();
        }
    }
}
