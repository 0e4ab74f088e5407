using System;
using System.Collections;
using System.Xml;

namespace ySchElTrain
{
	/// <summary>
	/// Класс, представляющий xml-файл с данными об электропоездах.
	/// </summary>
	public class yETrDoc
	{
		private string m_strFileName;
		/// <summary>
		/// Список поездов.
		/// </summary>
		public ArrayList	m_aTrains;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public yETrDoc()
		{
			m_aTrains = new ArrayList();

		}

		/// <summary>
		/// Полное имя файла.
		/// </summary>
		public string FileName
		{
			get
			{
				return m_strFileName;
			}
		}

		/// <summary>
		/// Загружает содержимое из указанного файла.
		/// </summary>
		/// <param name="strFileName">Полное имя файла.</param>
		/// <returns>true - успеха, в противном случае false.</returns>
		public bool Load(string strFileName)
		{
			m_strFileName = strFileName;

			XmlDocument xmlDoc = new XmlDocument();
			// Setting the resolver to null keeps the loader from fetching any external DTD or
			// entity while reading the file.
			xmlDoc.XmlResolver = null;

			xmlDoc.Load(strFileName);

			// The list is cleared only after the file has loaded, so a load that throws leaves the
			// previous trains in place.
			m_aTrains.Clear();

			yTrain train;
		
			// Only children of the root named "items" are read; each of their children is one
			// train.
			foreach(XmlNode nodeBlock in xmlDoc.DocumentElement.ChildNodes)
			{
				if(nodeBlock.Name.CompareTo("items")==0)
				{
					foreach(XmlNode node in nodeBlock.ChildNodes)
					{
						// A missing id, name, mode, from or to attribute, or an id that is not an
						// integer, throws out of Load, and trains already added stay in the list.
						train = new yTrain(Int32.Parse(node.Attributes["id"].Value), 
							node.Attributes["name"].Value, node.Attributes["mode"].Value, node.Attributes["from"].Value, node.Attributes["to"].Value);
						m_aTrains.Add(train);
						foreach(XmlNode nodePoint in node.ChildNodes)
						{
							// A stop with a missing attribute or an unparsable time is skipped
							// silently, so a train may end up with fewer stops than the file
							// lists.
							try
							{
								train.m_aPoints.Add(new yTrainPoint(train,
									nodePoint.Attributes["name"].Value,
									DateTime.Parse(nodePoint.Attributes["start_time"].Value)));
							}
							catch
							{
							}
						}
					}
				}
			}

			// Load returns true whenever it does not throw; failures surface as exceptions, never
			// as false.
			return true;
		}

		/// <summary>
		/// Возвращает отсортированный список имен всех пунктов.
		/// </summary>
		public ArrayList GetAllPoints()
		{
			ArrayList a = new ArrayList();
			foreach(yTrain t in m_aTrains)
			{
				foreach(yTrainPoint p in t.m_aPoints)
				{
					// Duplicates are removed with a linear search, so building the list grows with
					// the square of the number of distinct names.
					if(a.IndexOf(p.Name)<0)
					{
						a.Add(p.Name);
					}
				}
			}

			a.Sort();

			return a;
		}

		/// <summary>
		/// Возвращает информацию о существовании указанного пункта.
		/// </summary>
		/// <param name="strPoint">Проверяемый пункт.</param>
		/// <returns>true - существует, false - не существует.</returns>
		public bool PointExists(string strPoint)
		{
			foreach(yTrain t in m_aTrains)
			{
				if(t.GetPointIndex(strPoint)>=0)
					return true;
			}

			return false;
		}
		
		/// <summary>
		/// Возвращает поезда, следующие из A в B.
		/// </summary>
		/// <param name="strPointA">Пункт А.</param>
		/// <param name="strPointB">Пункт В.</param>
		public ArrayList GetTrainByPointsAB(string strPointA, string strPointB)
		{
			ArrayList a = new ArrayList();

			foreach(yTrain t in m_aTrains)
			{
				yTrainPoint pA;
				yTrainPoint pB;
				// Only the match result is used here; the returned stops themselves are discarded.
				if(t.GetPointsAB(strPointA, strPointB, out pA, out pB))
				{
					a.Add(t);
				}
			}

			return a;
		}
	}
}
