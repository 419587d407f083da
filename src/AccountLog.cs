namespace Velbeza.Shared {
    using System;
    using System.Xml;

    /// <summary>
    /// Keeps a newest-first history of backup and restore runs in the log XML file, filled from the
    /// shared AccountEvent instance.
    /// </summary>
    public class AccountLog {
        private Velbeza.Shared.AccountEvent logInfo = Velbeza.Shared.AccountEvent.Instance;
        private XmlDocument xmlDoc;

        public AccountLog()
        {
        }

        /// <summary>
        /// Adds the current AccountEvent as an 'event' node at the top of the log, first creating
        /// the file with an empty 'log' root if it is missing.
        /// </summary>
        public void WriteToXml()
        {
            this.xmlDoc = new XmlDocument();
            try
            {
                this.xmlDoc.Load(Config.LogXmlFilePath);
            }
            catch (System.IO.FileNotFoundException)
            {
                // Close ends the open 'log' element, so the new file holds only an empty root,
                // which is then loaded again.
                XmlTextWriter writer = new XmlTextWriter(Config.LogXmlFilePath, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                writer.WriteStartElement("log");
                writer.Close();
                this.xmlDoc.Load(Config.LogXmlFilePath);
            }

            XmlNode root = this.xmlDoc.DocumentElement;

            //Create new backup 'event' node for 'log' xml file.
            XmlElement eventElement = this.xmlDoc.CreateElement("event");

            // Remove last node if we have 50 or more nodes.
            if (root.ChildNodes.Count >= 50)
            {
                // Events are prepended, so the last child is the oldest; dropping it before adding
                // keeps the history at 50 events at most.
                root.RemoveChild(root.LastChild);
            }

            //Add a 'start' node with text set to the event start time.
            XmlElement startElement = this.xmlDoc.CreateElement("start");
            // 'start' must stay the first child, because GetFailedFileString finds an event by
            // comparing its first child's text.
            startElement.InnerText = this.logInfo.startTime.ToString();

            XmlElement finishElement = this.xmlDoc.CreateElement("finish");
            finishElement.InnerText = this.logInfo.finishTime.ToString();

            XmlElement typeElement = this.xmlDoc.CreateElement("type");
            typeElement.InnerText = logInfo.eventType;

            XmlElement errorCodeElement = this.xmlDoc.CreateElement("errorcode");
            errorCodeElement.InnerText = this.logInfo.errorCode;

            XmlElement changedFileCountElement = this.xmlDoc.CreateElement("changedfilecount");
            changedFileCountElement.InnerText = this.logInfo.changeCount;

            XmlElement totalFileCountElement = this.xmlDoc.CreateElement("totalfilecount");
            totalFileCountElement.InnerText = this.logInfo.totalCount;

            System.Collections.Generic.List<FailedFileInfo> failedFileInfo = this.logInfo.failedFileInfo;
            XmlElement failedFileCountElement = this.xmlDoc.CreateElement("failedcount");
            failedFileCountElement.InnerText = failedFileInfo.Count.ToString();

            XmlElement failedFilesElement = this.xmlDoc.CreateElement("failedfiles");

            failedFileInfo.ForEach(delegate(FailedFileInfo fileInfo) {
                XmlElement newFailedFilenameElement = this.xmlDoc.CreateElement("filename");
                newFailedFilenameElement.SetAttribute("errorcode", fileInfo.errorCode.ToString());

                newFailedFilenameElement.InnerText = fileInfo.path;
                failedFilesElement.AppendChild(newFailedFilenameElement);
            });
            //Add new 'event' node with all its subnodes.
            root.PrependChild(eventElement);
            eventElement.AppendChild(startElement);
            eventElement.AppendChild(finishElement);
            eventElement.AppendChild(typeElement);
            eventElement.AppendChild(errorCodeElement);
            eventElement.AppendChild(changedFileCountElement);
            eventElement.AppendChild(totalFileCountElement);
            eventElement.AppendChild(failedFileCountElement);
            eventElement.AppendChild(failedFilesElement);

            //Save changes
            try {
                this.xmlDoc.Save(Config.LogXmlFilePath);
            } catch {}
        }

        /// <summary>
        /// Matches startTime against the stored text exactly, so callers must pass the string
        /// WriteToXml wrote. Returns null when the file is missing or holds no event, the event
        /// has no failed files, or an error code cannot be parsed.
        /// </summary>
        public string GetFailedFileString(string startTime)
        {
            int failedCountIndex = 0;
            int failedFilesIndex = 0;

            // Open the Log.xml file for reading.
            this.xmlDoc = new XmlDocument();
            try
            {
                this.xmlDoc.Load(Config.LogXmlFilePath);
            }
            catch (System.IO.FileNotFoundException)
            {
                return null;
            }

            XmlNode root = this.xmlDoc.DocumentElement;
            if (!root.HasChildNodes)
            {
                return null;
            }
            XmlNodeList child = root.ChildNodes[0].ChildNodes;

            //Grab the near backup node using his index
            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                if(root.ChildNodes[i].ChildNodes[0].InnerText == startTime)
                {
                    // OK, we managed to find our error log node. Get a handle on sub nodes and break out of loop.
                    child = root.ChildNodes[i].ChildNodes;

                    //Check all subnodes
                    for (int x = 0; x < child.Count; x++)
                    {
                        string title = child[x].Name;
                        //Depending on subnode name keep index updated.
                        if (title == "failedcount")
                        {
                            failedCountIndex = x;
                        }
                        if (title == "failedfiles")
                        {
                            failedFilesIndex = x;
                        }
                    }
                    break;
                }
            }
            // failedcount is compared as text; "0" gives null rather than an empty string.
            if ( child[failedCountIndex].InnerText != "0")
            {
                // initialize our return string to be empty string.
                string str = "";

                foreach (System.Xml.XmlNode childNode in child[failedFilesIndex].ChildNodes)
                {
                    string filePath = "";
                    string fileName = "";
                    string fileError = "";

                    // Try to split the entry into file name and directory, else fall back to the inner text as it is.
                    try
                    {
                        // For C:\Data\a.txt this adds "File:  a.txt\nPath:  C:\Data\nError:
                        // <text>", with a blank line between entries and none after the last. str
                        // changes only after all three lookups succeed, so the fallback never
                        // repeats part of an entry.
                        filePath = System.IO.Path.GetDirectoryName(childNode.InnerText);
                        fileName = System.IO.Path.GetFileName(childNode.InnerText);
                        fileError = BuEngError.GetString(uint.Parse(childNode.Attributes["errorcode"].Value));
                        str += "File:  " + fileName + "\nPath:  " + filePath + "\nError:  " + fileError;
                        if (childNode != child[failedFilesIndex].LastChild)
                        {
                            str += "\n\n";
                        }
                    }
                    catch (System.Exception)
                    {
                        // Keeps the whole stored path on one line; a bad error code fails here too
                        // and ends the call with null.
                        try
                        {
                            fileError = BuEngError.GetString(uint.Parse(childNode.Attributes["errorcode"].Value));
                            str += "File: " + childNode.InnerText + "\nError: " + fileError;
                            if (childNode != child[failedFilesIndex].LastChild)
                            {
                                str += "\n\n";
                            }
                        }
                        catch (System.Exception)
                        {
                            // Should not happen; if it does we give up and return null.
                            return null;
                        }
                    }
                }
                return str;
            }
            else
            {
                return null;
            }
        }
    }
}
