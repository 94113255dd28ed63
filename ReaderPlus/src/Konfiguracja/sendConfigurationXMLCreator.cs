/*
 * Builds an XML upload file in memory and writes it to the temp folder. The constructor fixes the
 * path and adds the XML declaration. CreateMeter must run next: it makes the single root element
 * that both list methods append to through mainNode, and a list method called first fails on a
 * null mainNode. Each list method adds one settingSet, so both can be called in turn on the same
 * root, and Close writes the finished tree out.
 */
using System;
using ReaderPlus.DostawcaDanych;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using ReaderPlus.OdczytZMiernika;

namespace ReaderPlus.Konfiguracja {
	
	internal class sendConfigurationXMLCreator:IDisposable {
		/// <summary>
		/// Path of the output file, fixed at construction and exposed through XMLFilePath.
		/// </summary>
		string file;
		XmlDocument xml;
		
		/// <summary>
		/// Root meter element, null until CreateMeter runs.
		/// </summary>
		XmlNode mainNode;
		
		internal string XMLFilePath{
			get{return file;}
		}
		
		#region Constructor

		public sendConfigurationXMLCreator() {
			// GetTempPath ends with a directory separator, so plain concatenation puts the file
			// directly inside the temp folder; the name is fixed, so every instance writes to the
			// same file.
			file = Path.GetTempPath()+"TelbetorFietcherConfiguration_Upload.xml";
			xml=new XmlDocument();
			XmlDeclaration declaration = xml.CreateXmlDeclaration("1.0", "utf-8", null);
			xml.AppendChild(declaration);
		}
		
		#endregion
		
		public void CreateMeter(ClassManagerFietchera.MeterDevice meter){
			// The element is made in the namespace that its xmlns attribute declares, so the two
			// agree when the file is saved; its children stay unqualified.
			XmlElement meterElement = xml.CreateElement("meter", "http://www.meter-vendor.example/Fetcher.xsd");
			meterElement.SetAttribute("model", meter.MeterName);
			meterElement.SetAttribute("SN", meter.serialNumber);
			meterElement.SetAttribute("xmlns", "http://www.meter-vendor.example/Fetcher.xsd");
			// An XmlDocument holds only one document element, so a second CreateMeter call on the
			// same instance throws.
			mainNode=xml.AppendChild(meterElement);
		}
		
		public void SaveObiektList(List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList> lista){
			XmlNode root = xml.CreateElement("settingSet");
			mainNode.AppendChild(root);
			
			XmlNode tmp_name = xml.CreateElement("name");
			tmp_name.InnerText = (xmlTelbetorFietcherMPI530ConfigurationParser.typDanychObiekty);
			root.AppendChild(tmp_name);
			
			// Entries are numbered by list position: for a two-entry list the first textSetting
			// gets name and settingID 0 and the second gets 1, each with minLength, maxLength and
			// text copied from its entry.
			for(int i=0; i<lista.Count; i++){
				tmp_name = xml.CreateElement("textSetting");
				root.AppendChild(tmp_name);
				
				XmlNode tmp_nr=xml.CreateElement("name");
				tmp_nr.InnerText=i.ToString();
				
				XmlNode tmp_min = xml.CreateElement("minLength");
				tmp_min.InnerText = (lista[i].MinValue.ToString());
				
				XmlNode tmp_max = xml.CreateElement("maxLength");
				tmp_max.InnerText = (lista[i].MaxValue.ToString());
				
				XmlNode tmp_text_value = xml.CreateElement("text");
				tmp_text_value.InnerText = (lista[i].Text.ToString());
				
				XmlNode tmp_id=xml.CreateElement("settingID");
				tmp_id.InnerText=i.ToString();
				
				tmp_name.AppendChild(tmp_nr);
				tmp_name.AppendChild(tmp_min);
				tmp_name.AppendChild(tmp_max);
				tmp_name.AppendChild(tmp_text_value);
				tmp_name.AppendChild(tmp_id);
			}
		}
		
		/// <summary>
		/// Same layout as SaveObiektList; only the text of the set's name element differs.
		/// </summary>
		public void SavePointNameList(List<xmlTelbetorFietcherMPI530ConfigurationParser.NameList> lista){
			XmlNode root = xml.CreateElement("settingSet");
			mainNode.AppendChild(root);
			
			XmlNode tmp_name = xml.CreateElement("name");
			tmp_name.InnerText = (xmlTelbetorFietcherMPI530ConfigurationParser.typDanychPunktyPomiarowe);
			root.AppendChild(tmp_name);
			
			for(int i=0; i<lista.Count; i++){
				tmp_name = xml.CreateElement("textSetting");
				root.AppendChild(tmp_name);
				
				XmlNode tmp_nr=xml.CreateElement("name");
				tmp_nr.InnerText=i.ToString();
				
				XmlNode tmp_min = xml.CreateElement("minLength");
				tmp_min.InnerText = (lista[i].MinValue.ToString());
				
				XmlNode tmp_max = xml.CreateElement("maxLength");
				tmp_max.InnerText = (lista[i].MaxValue.ToString());
				
				XmlNode tmp_text_value = xml.CreateElement("text");
				tmp_text_value.InnerText = (lista[i].Text.ToString());
				
				XmlNode tmp_id=xml.CreateElement("settingID");
				tmp_id.InnerText=i.ToString();
				
				tmp_name.AppendChild(tmp_nr);
				tmp_name.AppendChild(tmp_min);
				tmp_name.AppendChild(tmp_max);
				tmp_name.AppendChild(tmp_text_value);
				tmp_name.AppendChild(tmp_id);
				
			}
			
			
		}
		
		public void Close(){
			// Overwrites any earlier file at this path.
			xml.Save(file);
		}


		public void Dispose()
		{
			
		}
	}
}
