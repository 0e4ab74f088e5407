using System;
using System.Drawing;
using System.Windows.Forms;

namespace ySchElTrain
{
	/// <summary>
	/// Представляет окно настроек фильтра "В ближайшее время".
	/// </summary>
	public class ElTrSettingsForm : Form
	{
		private NumericUpDown m_numBefore;
		private NumericUpDown m_numAfter;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ElTrSettingsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Сколько минут до заданного времени показывать.
		/// </summary>
		public int BeforeMinute
		{
			get
			{
				return (int)m_numBefore.Value;
			}
			set
			{
				// The control accepts 0 to 1440 minutes, a full day; any other value throws
				// ArgumentOutOfRangeException.
				m_numBefore.Value = value;
			}
		}

		/// <summary>
		/// Сколько минут после заданного времени показывать.
		/// </summary>
		public int AfterMinute
		{
			get
			{
				return (int)m_numAfter.Value;
			}
			set
			{
				// Same 0 to 1440 range as BeforeMinute.
				m_numAfter.Value = value;
			}
		}

		private void InitializeComponent()
		{
			Label lblBefore = new Label();
			lblBefore.Text = "Минут до:";
			lblBefore.Location = new Point(8, 12);
			lblBefore.Size = new Size(120, 16);

			m_numBefore = new NumericUpDown();
			m_numBefore.Maximum = 1440;
			m_numBefore.Location = new Point(136, 8);
			m_numBefore.Size = new Size(92, 22);

			Label lblAfter = new Label();
			lblAfter.Text = "Минут после:";
			lblAfter.Location = new Point(8, 44);
			lblAfter.Size = new Size(120, 16);

			m_numAfter = new NumericUpDown();
			m_numAfter.Maximum = 1440;
			m_numAfter.Location = new Point(136, 40);
			m_numAfter.Size = new Size(92, 22);

			Button btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(72, 78);

			Button btnCancel = new Button();
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(153, 78);

			this.Controls.AddRange(new Control[] {lblBefore, m_numBefore, lblAfter, m_numAfter, btnOK, btnCancel});
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ClientSize = new Size(236, 110);
			this.Text = "Настройки \"ближайших\"";
		}
	}
}
