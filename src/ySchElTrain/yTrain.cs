using System;
using System.Collections;

namespace ySchElTrain
{
	/// <summary>
	/// Представляет состав.
	/// </summary>
	public class yTrain
	{
		private int m_iID;
		private string m_strName;
		private string m_strMode;
		private string m_strFrom;
		private string m_strTo;
		
		/// <summary>
		/// Станции проследования.
		/// </summary>
		public ArrayList m_aPoints;

		private yTrain()
		{
		}


		public yTrain(int iID, string strName, string strMode, string strFrom, string strTo)
		{
			m_iID = iID;
			m_strName = strName;
			m_strMode = strMode;
			m_strFrom = strFrom;
			m_strTo = strTo;
			m_aPoints = new ArrayList();
		}

		/// <summary>
		/// Возвращает ID состава.
		/// </summary>
		public int ID
		{
			get
			{
				return m_iID;
			}
		}

		/// <summary>
		/// Возвращает имя состава.
		/// </summary>
		public string Name
		{
			get
			{
				return m_strName;
			}
		}

		/// <summary>
		/// Возвращает режим состава.
		/// </summary>
		public string Mode
		{
			get
			{
				return m_strMode;
			}
		}

		/// <summary>
		/// Возвращает начальный пункт.
		/// </summary>
		public string From
		{
			get
			{
				return m_strFrom;
			}
		}

		/// <summary>
		/// Возвращает конечный пункт.
		/// </summary>
		public string To
		{
			get
			{
				return m_strTo;
			}
		}

		/// <summary>
		/// Возвращает индекс пункта с указанным именем.
		/// </summary>
		/// <param name="strPoint">Имя пункта.</param>
		public int GetPointIndex(string strPoint)
		{
			// Returns the first stop with this exact name, so when a train passes a station twice,
			// later visits are never found.
			for(int i=0;i<m_aPoints.Count;i++)
			{
				yTrainPoint p = (yTrainPoint)m_aPoints[i];
				if(p.Name.CompareTo(strPoint)==0)
					return i;
			}
			
			return -1;
		}

		/// <summary>
		/// Возвращает true, если обнаружен пункт А и пункт В.
		/// </summary>
		/// <param name="strPointA">Пункт А.</param>
		/// <param name="strPointB">Пункт В.</param>
		/// <param name="pointA">Заполняется пунктом А.</param>
		/// <param name="pointB">Заполняется пунктом В.</param>
		public bool GetPointsAB(string strPointA, string strPointB, out yTrainPoint pointA, out yTrainPoint pointB)
		{
			pointA = null;
			pointB = null;
			int iA = GetPointIndex(strPointA);
			int iB = GetPointIndex(strPointB);
			// B must come strictly after A in the train's stop order, so trains running the other
			// way, and A equal to B, are rejected; both out values stay null on failure.
			if(iA>=0 && iB>iA)
			{
				pointA = (yTrainPoint)m_aPoints[iA];
				pointB = (yTrainPoint)m_aPoints[iB];
				return true;
			}
			return false;
		}
	
	}
}
