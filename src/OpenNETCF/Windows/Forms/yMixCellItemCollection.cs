using System;
using System.Collections;
using System.Drawing;

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// Ячейки строки yMixGrid.
	/// </summary>
	public class yMixCellItemCollection : CollectionBase
	{
		/// <summary>
		/// Добавляет ячейку со шрифтом и цветом строки.
		/// </summary>
		public yMixCellItem Add(string text)
		{
			return Add(text, null, Color.Empty);
		}

		/// <summary>
		/// Добавляет ячейку с указанным шрифтом и цветом строки.
		/// </summary>
		public yMixCellItem Add(string text, Font font)
		{
			return Add(text, font, Color.Empty);
		}

		/// <summary>
		/// Добавляет ячейку с указанным шрифтом и цветом текста.
		/// </summary>
		public yMixCellItem Add(string text, Font font, Color foreColor)
		{
			yMixCellItem cell = new yMixCellItem(text, font, foreColor);
			List.Add(cell);
			return cell;
		}

		public yMixCellItem this[int index]
		{
			get { return (yMixCellItem)List[index]; }
		}

		/// <summary>
		/// Есть ли ячейка с номером n, считая с 1.
		/// </summary>
		public bool Contains(int n)
		{
			return n >= 1 && n <= Count;
		}
	}
}
