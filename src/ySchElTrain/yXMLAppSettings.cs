using System;
using System.Xml;
using System.IO;

namespace ySchElTrain
{
	/// <summary>
	/// Предназначен для работы с xml-файлом настроек.
	/// </summary>
	public class yXMLAppSettings
	{
		private string m_strFileName;
		private XmlDocument m_XmlDoc = null;

		/// <summary>
		/// Запрет на создание без параметров.
		/// </summary>
		private yXMLAppSettings()
		{
		}


		/// <summary>
		/// Полное имя xml-файла с данными.
		/// Создает пустой xml-файл с настройками,
		/// если указанного файла не сущетсвует.
		/// </summary>
		/// <param name="strFileName">Полное имя xml-файла с настройками.</param>
		public yXMLAppSettings(string strFileName)
		{

			m_strFileName = strFileName;

			m_XmlDoc = new XmlDocument();
			m_XmlDoc.XmlResolver = null;
			// A missing or unreadable settings file falls back to an empty root, so the document
			// always has a DocumentElement afterwards.
			if(System.IO.File.Exists(strFileName))
			{
				try
				{
					m_XmlDoc.Load(strFileName);
				}
				catch
				{
					// The broken file is not overwritten here; it is replaced only when Save is
					// called.
					m_XmlDoc.LoadXml(STR_DEFAULT_XML);
				}
			}
			else
			{
				m_XmlDoc.LoadXml(STR_DEFAULT_XML);
			}

		}

		/// <summary>
		/// Возвращает значение ячейки по имени блока и имени знаечния.
		/// </summary>
		/// <param name="strBlock">Имя блока.</param>
		/// <param name="strName">Имя значения.</param>
		/// <param name="bAllowCreate">Создавать ли ячейки, если они отсутствуют.</param>
		/// <returns>Строковое значение элемента.</returns>
		public string GetNamedValue(string strBlock, string strName, bool bAllowCreate)
		{
			XmlNode blockNode=null;

			// When several blocks share a name, the last one wins, because the loop keeps
			// assigning without breaking.
			foreach(XmlNode node in m_XmlDoc.DocumentElement.ChildNodes)
				if(node.Name.CompareTo(strBlock)==0)
					blockNode = node;

			// With bAllowCreate false, a missing block or value yields an empty string and leaves
			// the document unchanged.
			if(bAllowCreate && blockNode==null)
			{
				blockNode = m_XmlDoc.CreateElement(strBlock);
				m_XmlDoc.DocumentElement.AppendChild(blockNode);
			}
		
			XmlNode paramNode = null;

			if(blockNode!=null)
			{
				foreach(XmlNode node in blockNode.ChildNodes)
					if(node.Name.CompareTo(strName)==0)
						paramNode = node;
			}

			if(bAllowCreate && blockNode!=null && paramNode==null)
			{
				paramNode = m_XmlDoc.CreateElement(strName);
				// A newly created element gets an empty value attribute, so the first read through
				// this path returns an empty string.
				paramNode.Attributes.Append(m_XmlDoc.CreateAttribute("value"));
				blockNode.AppendChild(paramNode);
			}

			if(paramNode!=null)
			{
				if(paramNode.Attributes["value"]!=null)
					return paramNode.Attributes["value"].Value;
				else
					paramNode.Attributes.Append(m_XmlDoc.CreateAttribute("value"));
			}
            
			return "";
		}

		/// <summary>
		/// Устанваливает значение
		/// </summary>
		/// <param name="strBlock">Имя блока,</param>
		/// <param name="strName">Имя параметра,</param>
		/// <param name="strValue">его значение.</param>
		public void SetNamedValue(string strBlock, string strName, string strValue)
		{
			// Поиск или создание блока
			XmlNode blockNode=null;

			foreach(XmlNode node in m_XmlDoc.DocumentElement.ChildNodes)
				if(node.Name.CompareTo(strBlock)==0)
					blockNode = node;

			// Unlike GetNamedValue, setting always creates the missing block and element; nothing
			// is written to disk until Save.
			if(blockNode==null)
			{
				blockNode = m_XmlDoc.CreateElement(strBlock);
				m_XmlDoc.DocumentElement.AppendChild(blockNode);
			}
		
			XmlNode paramNode = null;

			if(blockNode!=null)
			{
				foreach(XmlNode node in blockNode.ChildNodes)
					if(node.Name.CompareTo(strName)==0)
						paramNode = node;
			}

			if(blockNode!=null && paramNode==null)
			{
				paramNode = m_XmlDoc.CreateElement(strName);
				paramNode.Attributes.Append(m_XmlDoc.CreateAttribute("value"));
				blockNode.AppendChild(paramNode);
			}

			if(paramNode!=null)
			{
				if(paramNode.Attributes["value"]==null)
				{
					paramNode.Attributes.Append(m_XmlDoc.CreateAttribute("value"));
				}

				paramNode.Attributes["value"].Value = strValue;
			}
		}

		/// <summary>
		/// Сохраняет файл с данными. Перезаписывает его.
		/// </summary>
		public void Save()
		{
			// Save writes to the name given at construction, creating the file if it did not
			// exist.
			m_XmlDoc.Save(m_strFileName);
		}

		/// <summary>
		/// Строка с содержимым XML-настроек по умолчанию.
		/// </summary>
		static protected string STR_DEFAULT_XML = "<?xml version=\"1.0\" encoding=\"windows-1251\"?><settings></settings>";
	}
}
