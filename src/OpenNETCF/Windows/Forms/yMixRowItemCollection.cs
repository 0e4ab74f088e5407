using System;
using System.Collections;

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// Строки yMixGrid; изменение перерисовывает список.
	/// </summary>
	public class yMixRowItemCollection : CollectionBase
	{
		private yMixGrid m_owner;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="owner">Список, который показывает строки.</param>
		public yMixRowItemCollection(yMixGrid owner)
		{
			m_owner = owner;
		}

		/// <summary>
		/// Добавляет строку.
		/// </summary>
		public yMixRowItem Add(yMixRowItem item)
		{
			List.Add(item);
			return item;
		}

		public yMixRowItem this[int index]
		{
			get { return (yMixRowItem)List[index]; }
		}

		protected override void OnInsertComplete(int index, object value)
		{
			m_owner.Invalidate();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			m_owner.Invalidate();
		}

		protected override void OnClearComplete()
		{
			m_owner.Invalidate();
		}
	}
}
