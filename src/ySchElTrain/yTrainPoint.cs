using System;

namespace ySchElTrain
{
	/// <summary>
	/// Представляет станцию следования поезда.
	/// </summary>
	public class yTrainPoint
	{
		private string m_strName;
		private DateTime m_dtStartTime;
		private yTrain m_owner = null;

		private yTrainPoint()
		{
		}


		public yTrainPoint(yTrain owner, string strName, DateTime dtStartTime)
		{
			m_owner = owner;
			m_strName = strName;
			m_dtStartTime = dtStartTime;
		}

		/// <summary>
		/// Возвращает имя станции.
		/// </summary>
		public string Name
		{
			get
			{
				return m_strName;
			}
		}

		/// <summary>
		/// Возвращает время отправления или прибытия.
		/// </summary>
		public DateTime StartTime
		{
			get
			{
				return m_dtStartTime;
			}
		}

		/// <summary>
		/// Возвращает промежуток времени в минутах на 24 часа.
		/// При этом, dt2-dt больше не возвращает 180(360) минут,
		/// а 1260(1080).
		/// </summary>
		/// <param name="dt1">Началный срок</param>
		/// <param name="dt2">Конечный срок</param>
		/// <returns>Промежуток в минутах</returns>
		static public int GetMinuteMore(DateTime dt1, DateTime dt2)
		{
			// Counts forward from dt2 to dt1: dt1 23:00, dt2 22:00 gives 60; dt1 01:00, dt2 22:00
			// gives 60 + 1440 - 1320 = 180.
			if(dt1.TimeOfDay.TotalMinutes>=dt2.TimeOfDay.TotalMinutes)
			{
				return (int)dt1.TimeOfDay.TotalMinutes-(int)dt2.TimeOfDay.TotalMinutes;
			}
			else
			{
				return (int)dt1.TimeOfDay.TotalMinutes+60*24-(int)dt2.TimeOfDay.TotalMinutes;
			}
		}

		/// <summary>
		/// Возвращает промежуток времени в минутах на 24 часа.
		/// При этом, dt2-dt1 не возвращает 180(360) минут,
		/// а 1260(1080).
		/// </summary>
		/// <param name="dt1">Началный срок</param>
		/// <param name="dt2">Конечный срок</param>
		/// <returns>Промежуток в минутах</returns>
		static public int GetMinuteLess(DateTime dt1, DateTime dt2)
		{
			// Counts forward from dt1 to dt2: dt1 22:00, dt2 01:00 gives 60 + 1440 - 1320 = 180
			// rather than a negative value.
			if(dt2.TimeOfDay.TotalMinutes>=dt1.TimeOfDay.TotalMinutes)
			{
				return (int)dt2.TimeOfDay.TotalMinutes-(int)dt1.TimeOfDay.TotalMinutes;
			}
			else
			{
				return (int)dt2.TimeOfDay.TotalMinutes+60*24-(int)dt1.TimeOfDay.TotalMinutes;
			}
		}
	}

}
