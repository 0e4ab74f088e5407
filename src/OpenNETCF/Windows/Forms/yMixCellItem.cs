using System;
using System.Drawing;
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// Ячейка строки yMixGrid.
	/// </summary>
	public class yMixCellItem
	{
		/// <summary>
		/// Ширина ячейки в пикселях.
		/// </summary>
		public int width = 0;

		/// <summary>
		/// Выравнивание текста.
		/// </summary>
		public HorizontalAlignment textAlign = HorizontalAlignment.Left;

		/// <summary>
		/// Выравнивание изображения.
		/// </summary>
		public HorizontalAlignment imageAlign = HorizontalAlignment.Left;

		private string m_text;
		private Font m_font;
		private Color m_foreColor;
		private Color m_backColor = Color.Empty;
		private int m_imageIndex = -1;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="text">Текст.</param>
		/// <param name="font">Шрифт, null - шрифт строки.</param>
		/// <param name="foreColor">Цвет текста, Color.Empty - цвет строки.</param>
		public yMixCellItem(string text, Font font, Color foreColor)
		{
			m_text = text;
			m_font = font;
			m_foreColor = foreColor;
		}

		/// <summary>
		/// Текст ячейки.
		/// </summary>
		public string Text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		/// <summary>
		/// Шрифт ячейки, null - шрифт строки.
		/// </summary>
		public Font Font
		{
			get { return m_font; }
			set { m_font = value; }
		}

		/// <summary>
		/// Цвет текста, Color.Empty - цвет строки.
		/// </summary>
		public Color ForeColor
		{
			get { return m_foreColor; }
			set { m_foreColor = value; }
		}

		/// <summary>
		/// Цвет фона, Color.Empty - фон строки.
		/// </summary>
		public Color BackColor
		{
			get { return m_backColor; }
			set { m_backColor = value; }
		}

		/// <summary>
		/// Индекс изображения в ImageList, -1 - без изображения.
		/// </summary>
		public int ImageIndex
		{
			get { return m_imageIndex; }
			set { m_imageIndex = value; }
		}
	}
}
