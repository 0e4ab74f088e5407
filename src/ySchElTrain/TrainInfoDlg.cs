using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;

namespace ySchElTrain
{
	/// <summary>
	/// Предтавляет окно "Информация о поезде".
	/// </summary>
	public class TrainInfoDlg : Form
	{
		private yMixGrid LstGrid;
		private yTrain m_Train;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public TrainInfoDlg()
		{
			InitializeComponent();
			InitMainView();
		}

		/// <summary>
		/// Возвращает экземпляр yTrain, ассоциированный с окном.
		/// </summary>
		public yTrain Train
		{
			get
			{
				return m_Train;
			}
		}

		/// <summary>
		/// Инициализация основного окна.
		/// </summary>
		public void InitMainView()
		{
			// инициализация списка
			LstGrid = new yMixGrid();

			// разметка
			LstGrid.Location = new Point(2, 2);
			// The grid fills the form's client area less a two-pixel margin on each side, so it
			// depends on the form already having its size when this runs from the constructor.
			LstGrid.Size = new Size(this.ClientSize.Width - 4, this.ClientSize.Height - 4);

			// оформление
			LstGrid.LineColor = Color.Black;

			// добавление в основное окно
			this.Controls.Add(LstGrid);

			// отображение
			LstGrid.ShowLines = true;
			LstGrid.Focus();
		}

		/// <summary>
		/// Освобождает ресурсы окна.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.Text = "Информация";

			this.Load += new EventHandler(TrainInfo_Load);
		}

		private void TrainInfo_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Показывает данные yTrain.
		/// </summary>
		/// <param name="train">Экземпляр</param>
		/// <param name="strPointA">Пункт А</param>
		/// <param name="strPointB">Пункт В</param>
		public void SetTrain(yTrain train, string strPointA, string strPointB)
		{
			m_Train = train;
			yMixRowItem item;
			yMixCellItem cell;

			// One row per stop, in the order the stops were read from the file; each row keeps its
			// yTrainPoint in obj.
			foreach(yTrainPoint point in train.m_aPoints)
			{
				item = new yMixRowItem();
				item.obj = point;
				item.BackColor = Color.White;
				// A stop is highlighted in red when its name matches either chosen station
				// exactly, case-sensitive as CompareTo is used here.
				if(point.Name.CompareTo(strPointA)==0 || point.Name.CompareTo(strPointB)==0)
				{
					cell = item.CellItems.Add(point.StartTime.ToShortTimeString(), new Font("Tahoma", 8, FontStyle.Bold), Color.Red);
					// Cell widths are fixed shares of the grid width at fill time, 20% for the
					// time and 80% for the name; with a 236-pixel grid that gives 47 and 188
					// pixels.
					cell.width = LstGrid.Width * 20 / 100;
					cell.textAlign =HorizontalAlignment.Right;
					cell = item.CellItems.Add(point.Name, new Font("Tahoma", 8, FontStyle.Bold), Color.Red);
					cell.width = LstGrid.Width * 80 / 100;
					LstGrid.RowItems.Add(item);
				}
				else
				{
					cell = item.CellItems.Add(point.StartTime.ToShortTimeString(), new Font("Tahoma", 8, FontStyle.Bold));
					cell.width = LstGrid.Width * 20 / 100;
					cell.textAlign=HorizontalAlignment.Right;
					cell = item.CellItems.Add(point.Name, new Font("Tahoma", 8, FontStyle.Bold));
					cell.width = LstGrid.Width * 80 / 100;
					LstGrid.RowItems.Add(item);
				}
			}

		}
	}

}
