using System;
using System.Drawing;
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// Строка yMixGrid: ячейки, цвета и шрифт строки.
	/// </summary>
	public class yMixRowItem
	{
		/// <summary>
		/// Объект, который представляет строка.
		/// </summary>
		public object obj = null;

		/// <summary>
		/// Изображения для ячеек строки.
		/// </summary>
		public ImageList imageList = null;

		private yMixCellItemCollection m_cellItems = new yMixCellItemCollection();
		private Color m_backColor = SystemColors.Window;
		private Color m_foreColor = SystemColors.ControlText;
		private Font m_font = Control.DefaultFont;
		private bool m_useItemBackColor = false;

		/// <summary>
		/// Ячейки строки.
		/// </summary>
		public yMixCellItemCollection CellItems
		{
			get { return m_cellItems; }
		}

		/// <summary>
		/// Цвет фона строки; заданный цвет заменяет чередование цветов строк.
		/// </summary>
		public Color BackColor
		{
			get { return m_backColor; }
			set
			{
				m_backColor = value;
				m_useItemBackColor = true;
			}
		}

		/// <summary>
		/// Задан ли собственный цвет фона строки.
		/// </summary>
		public bool UseItemBackColor
		{
			get { return m_useItemBackColor; }
		}

		/// <summary>
		/// Цвет текста ячеек без своего цвета.
		/// </summary>
		public Color ForeColor
		{
			get { return m_foreColor; }
			set { m_foreColor = value; }
		}

		/// <summary>
		/// Шрифт ячеек без своего шрифта.
		/// </summary>
		public Font Font
		{
			get { return m_font; }
			set { m_font = value; }
		}
	}
}
