/*
 * Builds an XML upload document in memory and writes it to MPI530_Upload.xml in the system temp
 * folder when disposed. Calls must follow tree order: CreateMeter creates the root meter element,
 * CreateClient nests a client under the current node, and CreateContainer and CreateTestPoint then
 * add objects, subobjects and points beneath it. currentNode is the insertion point, and
 * levelIndex counts the containers opened above it since the last client. CreateContainer climbs
 * back up when asked for a shallower level, while CloseAllContainer and CloaseCurrentSection move
 * up explicitly. Containers closed with no children by CreateContainer or CloseAllContainer get a
 * comment marking them empty.
 */
using System;
using static ReaderPlus.OdczytZMiernika.ClassManagerFietchera;
using System.Xml;
using System.IO;

namespace ReaderPlus.SendStructure
{
	/// <summary>
	/// Klasa służąca do tworzenia pliku conf.xml dla miernika
	/// </summary>
	/// Domyślny plik do wysyłki nie jest zapisywany obok konfiguracji ale w folderze TEMP systemu
    class mpi530UploadXMLStructureCreator : IDisposable
    {
        private string file;
        private XmlDocument xml;
        private XmlNode currentNode;
        /// <summary>
        /// Number of container levels currently open below the client. CreateClient resets it,
        /// CreateContainer raises it, and closing steps lower it.
        /// </summary>
        private int levelIndex = 0;

        internal string XMLFilePath
        {
            get { return file; }
        }

        public mpi530UploadXMLStructureCreator()
        {
            // GetTempPath ends with a directory separator, so plain concatenation forms the path.
            // Every instance targets the same file name, so each save overwrites the previous one.
            this.file = Path.GetTempPath() + "MPI530_Upload.xml";
            xml = new XmlDocument();
            // The declaration is the document's first child and is written as the first line on
            // save.
            XmlDeclaration declare = xml.CreateXmlDeclaration("1.0", "utf-8", null);
            xml.AppendChild(declare);
        }

        public void CreateMeter(MeterDevice meter)
        {
            // Made in the namespace that its xmlns attribute declares, so the two agree when saved.
            XmlElement meterElement = xml.CreateElement("meter", "http://www.telbetor.pl/TelbetorFetcher.xsd");

            meterElement.SetAttribute("model", meter.MeterName);
            meterElement.SetAttribute("SN", meter.serialNumber);
            meterElement.SetAttribute("xmlns", "http://www.telbetor.pl/TelbetorFetcher.xsd");

            // The meter becomes the document element. A second call throws, because an XmlDocument
            // allows only one root element.
            currentNode = xml.AppendChild(meterElement);
        }

        public void CreateClient(Klient klient)
        {
            XmlElement clientElement = xml.CreateElement("client");
            clientElement.SetAttribute("number", klient.Number);
            clientElement.SetAttribute("name", klient.Name);
            clientElement.SetAttribute("description", klient.Description);
            clientElement.SetAttribute("address", klient.Adress);
            clientElement.SetAttribute("city", klient.City);
            clientElement.SetAttribute("zipcode", klient.ZipCode);

            // The client becomes the insertion point, and the level count restarts so container
            // levels are measured from it.
            currentNode = currentNode.AppendChild(clientElement);
            levelIndex = 0;
        }

        public void CreateContainer(string text, int level)
        {
            // Worked case: after containers at levels 0, 1 and 2, levelIndex is 3.
            // CreateContainer(text, 1) climbs twice to the level-0 object, so the new subobject
            // becomes a sibling of the earlier level-1 one.
            while (level < levelIndex)
            {
                // Reaching the document top stops the climb and resets the count instead of moving
                // to a null parent.
                if (currentNode.ParentNode == null)
                {
                    levelIndex = 0;
                    break;
                }
                if (currentNode.ChildNodes.Count == 0)
                {
                    if (currentNode.Name == "measurementObject")
                    {
                        currentNode.AppendChild(xml.CreateComment("Empty object!"));
                    }
                    else if (currentNode.Name == "measurementSubObject")
                    {
                        currentNode.AppendChild(xml.CreateComment("Empty subobject!"));
                    }
                    else if (currentNode.Name == "measurementPoint")
                    {
                        currentNode.AppendChild(xml.CreateComment("Empty point!"));
                    }
                }
                currentNode = currentNode.ParentNode;
                levelIndex--;
            }

            string xmlNodeType = "";
            if (level == 0)
            {
                xmlNodeType = "measurementObject";
            }
            else
            {
                xmlNodeType = "measurementSubObject";
            }
            XmlElement xmlNode = xml.CreateElement(xmlNodeType);
            // Numbering is per parent and counts every child already there. For example, a client
            // holding two objects names the next one Object_002.
            int number = currentNode.ChildNodes.Count;
            switch (xmlNodeType)
            {
                case "measurementObject":
                    xmlNode.SetAttribute("path", "Object_" + number.ToString("000"));
                    xmlNode.SetAttribute("name", text);
                    break;
                case "measurementSubObject":
                    // The written level is one below the argument, so the first subobject level,
                    // 1, appears as level 0.
                    xmlNode.SetAttribute("level", (level - 1).ToString());
                    xmlNode.SetAttribute("path", "Subobject_" + number.ToString("000"));
                    xmlNode.SetAttribute("name", text);
                    break;
            }
            currentNode = currentNode.AppendChild(xmlNode);
            levelIndex++;
        }

        public void CreateTestPoint(string text)
        {
            string xmlNodeType = "measurementPoint";
            XmlElement xmlNode = xml.CreateElement(xmlNodeType);
            int number = currentNode.ChildNodes.Count;
            // A point is not made current, so points are leaves and several can share one
            // container. Their number counts subobjects too, so the first child gives
            // point_000.arch.
            xmlNode.SetAttribute("path", "point_" + number.ToString("000") + ".arch");
            xmlNode.SetAttribute("name", text);
            currentNode.AppendChild(xmlNode);
        }

        /// <summary>
        /// Climbs until levelIndex reaches 0, which normally returns to the client so a new client
        /// or a new top-level object can follow.
        /// </summary>
        public void CloseAllContainer()
        {
            int i = 0;
            while (i < levelIndex)
            {
                if (currentNode.ParentNode == null)
                {
                    levelIndex = 0;
                    break;
                }
                if (currentNode.ChildNodes.Count == 0)
                {
                    if (currentNode.Name == "measurementObject")
                    {
                        currentNode.AppendChild(xml.CreateComment("Empty object!"));
                    }
                    else if (currentNode.Name == "measurementSubObject")
                    {
                        currentNode.AppendChild(xml.CreateComment("Empty subobject!"));
                    }
                    else if (currentNode.Name == "measurementPoint")
                    {
                        currentNode.AppendChild(xml.CreateComment("Empty point!"));
                    }
                }
                currentNode = currentNode.ParentNode;
                levelIndex--;
            }
        }

        /// <summary>
        /// Moves up one level without adding an empty marker to the node it leaves.
        /// </summary>
        public void CloaseCurrentSection()
        {
            if (currentNode.ParentNode == null)
            {
                levelIndex = 0;
            }
            currentNode = currentNode.ParentNode;
            levelIndex--;
        }

        public void Dispose()
        {
            // The file is written only here, so nothing reaches disk unless the creator is
            // disposed. Save errors propagate, and the creator cannot build more after this.
            xml.Save(file);
            xml = null;
        }
    }
}
