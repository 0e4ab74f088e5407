using System;
using System.Drawing;
using System.Windows.Forms;

namespace ySchElTrain
{
	/// <summary>
	/// Представляет окно ввода времени фильтра.
	/// </summary>
	public class EnterTimeDlg : Form
	{
		private NumericUpDown m_numHour;
		private NumericUpDown m_numMinute;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public EnterTimeDlg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Введенное время на сегодняшнюю дату; при установке показывается время суток.
		/// </summary>
		public DateTime Time
		{
			get
			{
				// Always dated today, whatever date was set; 23:50 reads back as today at 23:50.
				return DateTime.Today.AddHours((double)m_numHour.Value).AddMinutes((double)m_numMinute.Value);
			}
			set
			{
				// The date and seconds of the value are dropped; only hour and minute survive.
				m_numHour.Value = value.Hour;
				m_numMinute.Value = value.Minute;
			}
		}

		private void InitializeComponent()
		{
			Label lblTime = new Label();
			lblTime.Text = "Время (часы : минуты):";
			lblTime.Location = new Point(8, 8);
			lblTime.Size = new Size(220, 16);

			m_numHour = new NumericUpDown();
			m_numHour.Maximum = 23;
			m_numHour.Location = new Point(8, 28);
			m_numHour.Size = new Size(60, 22);

			m_numMinute = new NumericUpDown();
			m_numMinute.Maximum = 59;
			m_numMinute.Location = new Point(80, 28);
			m_numMinute.Size = new Size(60, 22);

			Button btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(72, 62);

			Button btnCancel = new Button();
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(153, 62);

			this.Controls.AddRange(new Control[] {lblTime, m_numHour, m_numMinute, btnOK, btnCancel});
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ClientSize = new Size(236, 94);
			this.Text = "Время";
		}
	}
}
