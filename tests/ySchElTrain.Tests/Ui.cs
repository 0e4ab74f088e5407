using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;
using ySchElTrain;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ySchElTrain.Tests
{
	/// <summary>
	/// Запуск MainForm как в Main, файлы тестов и работа с модальными окнами.
	/// </summary>
	static class Ui
	{
		public static readonly string Dir = Path.Combine(Path.GetTempPath(), "ySchElTrain.Tests");

		/// <summary>
		/// Файл настроек рядом с exe, как его читает MainForm.
		/// </summary>
		public static string SettingsFile
		{
			get { return typeof(MainForm).Assembly.Location + ".xml"; }
		}

		public static void WriteSettings(string xml)
		{
			File.Delete(SettingsFile);
			if (xml != null)
				File.WriteAllText(SettingsFile, xml);
		}

		/// <summary>
		/// Пишет расписание; каждый поезд: "режим|пункт=чч:мм|...", откуда и куда - первый и последний пункты.
		/// </summary>
		public static string WriteTimetable(string baseName, params string[] trains)
		{
			Directory.CreateDirectory(Dir);
			string xml = "<timetable><items>";
			for (int i = 0; i < trains.Length; i++)
			{
				string[] parts = trains[i].Split('|');
				string points = "";
				for (int j = 1; j < parts.Length; j++)
				{
					string[] p = parts[j].Split('=');
					points += string.Format("<point name=\"{0}\" start_time=\"{1}\"/>", p[0], p[1]);
				}
				xml += string.Format("<train id=\"{0}\" name=\"{0}\" mode=\"{1}\" from=\"{2}\" to=\"{3}\">{4}</train>",
					i + 1, parts[0], parts[1].Split('=')[0], parts[parts.Length - 1].Split('=')[0], points);
			}
			string file = Path.Combine(Dir, baseName + ".et1");
			File.WriteAllText(file, xml + "</items></timetable>");
			return file;
		}

		/// <summary>
		/// Создает MainForm и открывает файл, как Main: OpenFile(false).
		/// </summary>
		public static MainForm Start(out bool opened)
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
			MainForm form = new MainForm();
			opened = (bool)Call(form, "OpenFile", false);
			return form;
		}

		public static MainForm Start()
		{
			bool opened;
			MainForm form = Start(out opened);
			Assert.True(opened);
			return form;
		}

		public static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		public static yMixGrid Grid(MainForm form)
		{
			return Field<yMixGrid>(form, "LstGrid");
		}

		public static void Menu(MainForm form, string item)
		{
			Field<MenuItem>(form, item).PerformClick();
		}

		/// <summary>
		/// Тексты ячеек строки через "|".
		/// </summary>
		public static string Row(yMixGrid grid, int index)
		{
			yMixRowItem row = grid.RowItems[index];
			string s = "";
			for (int i = 0; i < row.CellItems.Count; i++)
				s += (i > 0 ? "|" : "") + row.CellItems[i].Text;
			return s;
		}

		/// <summary>
		/// Все строки списка через перевод строки.
		/// </summary>
		public static string Rows(yMixGrid grid)
		{
			string[] rows = new string[grid.RowItems.Count];
			for (int i = 0; i < rows.Length; i++)
				rows[i] = Row(grid, i);
			return string.Join("\n", rows);
		}

		/// <summary>
		/// Выполняет trigger; таймер в потоке окон ждет модальное окно типа T и передает его drive,
		/// которое заполняет его и закрывает. Ошибка в drive закрывает окно и выходит из метода.
		/// Возвращает, было ли такое окно.
		/// </summary>
		public static bool WithDialog<T>(Action<T> drive, Action trigger) where T : Form
		{
			bool seen = false;
			Exception error = null;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f is T && f.Modal && f.Visible)
					{
						timer.Stop();
						seen = true;
						try
						{
							drive((T)f);
						}
						catch (Exception e)
						{
							error = e;
							f.Close();
						}
						return;
					}
				}
			};
			timer.Start();
			try
			{
				trigger();
			}
			finally
			{
				timer.Dispose();
			}
			if (error != null)
				throw error;
			return seen;
		}

		/// <summary>
		/// Нажимает кнопку окна с указанным текстом.
		/// </summary>
		public static void Click(Control parent, string text)
		{
			Find<Button>(parent, b => b.Text == text).PerformClick();
		}

		public static T Find<T>(Control parent, Predicate<T> match) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T && match((T)c))
					return (T)c;
				T inner = Find<T>(c, match);
				if (inner != null)
					return inner;
			}
			return null;
		}

		/// <summary>
		/// Выбирает файл в окне открытия файла (или отменяет при null).
		/// </summary>
		public static void ChooseFile(Form dlg, string file)
		{
			if (file == null)
			{
				Click(dlg, "Cancel");
				return;
			}
			Find<ComboBox>(dlg, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
			Click(dlg, "Open");
		}

		/// <summary>
		/// Щелчок мышью (левой или правой кнопкой) в точке (x, y) через оконную процедуру.
		/// </summary>
		public static void MouseClick(Control control, int x, int y, bool right = false)
		{
			MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
			IntPtr pos = (IntPtr)((y << 16) | x);
			int down = right ? 0x0204 : 0x0201;
			wndProc.Invoke(control, new object[] { Message.Create(control.Handle, down, (IntPtr)(right ? 2 : 1), pos) });
			wndProc.Invoke(control, new object[] { Message.Create(control.Handle, down + 1, IntPtr.Zero, pos) });
		}

		/// <summary>
		/// Рисует элемент управления в картинку.
		/// </summary>
		public static Bitmap Paint(Control control)
		{
			Bitmap bmp = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
			return bmp;
		}
	}
}
