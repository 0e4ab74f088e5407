using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ySchElTrain
{
	/// <summary>
	/// Представляет окно выбора пунктов А и Б.
	/// </summary>
	public class SelectAB : Form
	{
		private ComboBox m_cbPointA;
		private ComboBox m_cbPointB;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public SelectAB()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Заполняет списки пунктов.
		/// </summary>
		/// <param name="aPoints">Имена пунктов.</param>
		public void FillPoints(ArrayList aPoints)
		{
			// Items are appended, so a second call lists every name twice. Both lists keep the
			// order of aPoints.
			m_cbPointA.Items.AddRange(aPoints.ToArray());
			m_cbPointB.Items.AddRange(aPoints.ToArray());
		}

		/// <summary>
		/// Пункт А; "" - не выбран.
		/// </summary>
		public string PointA
		{
			get
			{
				return GetPoint(m_cbPointA);
			}
			set
			{
				SetPoint(m_cbPointA, value);
			}
		}

		/// <summary>
		/// Пункт Б; "" - не выбран.
		/// </summary>
		public string PointB
		{
			get
			{
				return GetPoint(m_cbPointB);
			}
			set
			{
				SetPoint(m_cbPointB, value);
			}
		}

		private static string GetPoint(ComboBox cb)
		{
			return (cb.SelectedItem == null) ? "" : cb.SelectedItem.ToString();
		}

		private static void SetPoint(ComboBox cb, string strPoint)
		{
			// A name missing from the list gives IndexOf -1, so both null and unknown names clear
			// the selection and the property then reads "".
			cb.SelectedIndex = (strPoint == null) ? -1 : cb.Items.IndexOf(strPoint);
		}

		private void InitializeComponent()
		{
			Label lblA = new Label();
			lblA.Text = "Пункт А";
			lblA.Location = new Point(8, 8);
			lblA.Size = new Size(220, 16);

			m_cbPointA = new ComboBox();
			m_cbPointA.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cbPointA.Location = new Point(8, 26);
			m_cbPointA.Size = new Size(220, 22);

			Label lblB = new Label();
			lblB.Text = "Пункт Б";
			lblB.Location = new Point(8, 56);
			lblB.Size = new Size(220, 16);

			m_cbPointB = new ComboBox();
			m_cbPointB.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cbPointB.Location = new Point(8, 74);
			m_cbPointB.Size = new Size(220, 22);

			Button btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(72, 110);

			Button btnCancel = new Button();
			btnCancel.Text = "Отмена";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(153, 110);

			this.Controls.AddRange(new Control[] {lblA, m_cbPointA, lblB, m_cbPointB, btnOK, btnCancel});
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ClientSize = new Size(236, 142);
			this.Text = "Пункты А и Б";
		}
	}
}
