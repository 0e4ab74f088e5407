// Stand-in for OpenNETCF.Windows.Forms.DrawItemEventArgs (OpenNETCF Smart Device Framework), which
// no package registry serves: what OwnerDrawnList hands to OnDrawItem, with the members yMixGrid
// uses. DrawItemState and DrawItemEventHandler are declared in MainForm.cs.
using System.Drawing;

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// Данные для отрисовки строки списка.
	/// </summary>
	public class DrawItemEventArgs : System.EventArgs
	{
		private Graphics m_graphics;
		private Rectangle m_bounds;
		private int m_index;
		private DrawItemState m_state;
		private Color m_backColor;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public DrawItemEventArgs(Graphics graphics, Rectangle bounds, int index, DrawItemState state, Color backColor)
		{
			m_graphics = graphics;
			m_bounds = bounds;
			m_index = index;
			m_state = state;
			m_backColor = backColor;
		}

		public Graphics Graphics
		{
			get { return m_graphics; }
		}

		public Rectangle Bounds
		{
			get { return m_bounds; }
		}

		public int Index
		{
			get { return m_index; }
		}

		public DrawItemState State
		{
			get { return m_state; }
		}

		/// <summary>
		/// Закрашивает строку цветом выделения или цветом фона списка.
		/// </summary>
		public void DrawBackground()
		{
			DrawBackground(m_state == DrawItemState.Selected ? SystemColors.Highlight : m_backColor);
		}

		/// <summary>
		/// Закрашивает строку указанным цветом.
		/// </summary>
		public void DrawBackground(Color color)
		{
			using(SolidBrush brush = new SolidBrush(color))
				m_graphics.FillRectangle(brush, m_bounds);
		}
	}
}
