using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;
using Xunit;

namespace ySchElTrain.Tests
{
	/// <summary>
	/// Работы из JOBS.md через MainForm, как его запускает Main.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// Rows are joined by newlines, cells by '|'. Each direction has an "от:" header, then per
		/// train a departure/mode row and an arrival row; "ост" is the number of hops from A to B
		/// (Москва to Тверь over Химки and Крюково is 3).
		/// </summary>
		const string AllTrains =
			"от: Москва\n23:00|ежедневно\nТверь|01:10|ост:3\n00:30|по будням\nТверь|02:00|ост:2\n06:15|по выходным\nТверь|08:40|ост:1\n" +
			"от: Тверь\n05:00|ежедневно\nМосква|06:30|ост:2";

		static string Line()
		{
			return Ui.WriteTimetable("line",
				"ежедневно|Москва=23:00|Химки=23:20|Крюково=23:40|Тверь=01:10",
				"по будням|Москва=00:30|Химки=00:50|Тверь=02:00",
				"по выходным|Москва=06:15|Тверь=08:40",
				"ежедневно|Тверь=05:00|Химки=06:00|Москва=06:30");
		}

		/// <summary>
		/// Запуск с запомненным файлом и пунктами Москва - Тверь для него.
		/// </summary>
		static MainForm StartOn(string file, string minutes)
		{
			// Stations are stored under a block named after the file without its extension.
			string block = System.IO.Path.GetFileNameWithoutExtension(file);
			Ui.WriteSettings("<settings><common><last_open_file value=\"" + file + "\"/>" + minutes + "</common><" + block +
				"><point_a value=\"Москва\"/><point_b value=\"Тверь\"/></" + block + "></settings>");
			return Ui.Start();
		}

		static MainForm StartOnLine(string minutes)
		{
			return StartOn(Line(), minutes);
		}

		static string Setting(string block, string name)
		{
			return new yXMLAppSettings(Ui.SettingsFile).GetNamedValue(block, name, false);
		}

		[Fact]
		public void StartShowsTheRememberedFileForTheSavedStations()
		{
			MainForm form = StartOnLine("");
			yMixGrid grid = Ui.Grid(form);

			Assert.Equal(AllTrains, Ui.Rows(grid));
			Assert.True(form.ClientRectangle.Contains(grid.Bounds));
			// Row 0 is the header; row 1 is the first train's departure.
			yMixCellItem departure = grid.RowItems[1].CellItems[0];
			Assert.Equal(Color.Red, departure.ForeColor);
			Assert.True(departure.Font.Bold);
		}

		[Fact]
		public void StartWithoutARememberedFileAsksAndShowsThePromptWithoutStations()
		{
			string file = Line();
			Ui.WriteSettings(null);
			MainForm form = null;
			bool opened = false;

			// With no remembered file, Start shows an open dialog; the chosen file has no stations
			// saved, so the prompt is shown.
			Assert.True(Ui.WithDialog<Form>(dlg => Ui.ChooseFile(dlg, file), () => form = Ui.Start(out opened)));

			Assert.True(opened);
			Assert.Equal("\nУстановите\nпункты А и Б", Ui.Rows(Ui.Grid(form)));
			Assert.Equal(file, Setting("common", "last_open_file"));
		}

		[Fact]
		public void CancelInTheOpenDialogEndsTheStart()
		{
			Ui.WriteSettings(null);
			bool opened = true;

			// Cancelling the open dialog leaves nothing opened.
			Assert.True(Ui.WithDialog<Form>(dlg => Ui.ChooseFile(dlg, null), () => Ui.Start(out opened)));

			Assert.False(opened);
		}

		[Fact]
		public void OpenReplacesWhatTheGridShowed()
		{
			MainForm form = StartOnLine("");
			string other = Ui.WriteTimetable("other", "m|Клин=10:00|Тверь=11:00");

			Assert.True(Ui.WithDialog<Form>(dlg => Ui.ChooseFile(dlg, other), () => Ui.Menu(form, "miOpen")));

			// The new file has no stations for its block, so the prompt replaces the old trains.
			Assert.Equal("\nУстановите\nпункты А и Б", Ui.Rows(Ui.Grid(form)));
			Assert.Equal(other, Setting("common", "last_open_file"));
			Ui.Menu(form, "miShowAll");
			Assert.DoesNotContain("Москва", Ui.Rows(Ui.Grid(form)));
		}

		[Fact]
		public void ExitClosesTheProgram()
		{
			MainForm form = StartOnLine("");
			form.Show();

			Ui.Menu(form, "miExit");

			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void ChosenStationsAreSavedForTheFileAndShownAtTheNextStart()
		{
			MainForm form = StartOnLine("");
			// Cancel discards the change to PointA, so the grid stays as it was.
			Ui.WithDialog<SelectAB>(dlg =>
			{
				ComboBox points = Ui.Find<ComboBox>(dlg, c => true);
				// The list is every station of the file, sorted.
				Assert.Equal(new object[] { "Крюково", "Москва", "Тверь", "Химки" }, new System.Collections.ArrayList(points.Items).ToArray());
				Assert.Equal("Москва", dlg.PointA);
				dlg.PointA = "Химки";
				Ui.Click(dlg, "Отмена");
			}, () => Ui.Menu(form, "miAB"));
			Assert.Equal(AllTrains, Ui.Rows(Ui.Grid(form)));

			Ui.WithDialog<SelectAB>(dlg =>
			{
				dlg.PointA = "Тверь";
				dlg.PointB = "Химки";
				Ui.Click(dlg, "OK");
			}, () => Ui.Menu(form, "miAB"));

			// Тверь to Химки, then Химки to Тверь under its own header; the weekend train skips
			// Химки and is left out.
			string shown = "от: Тверь\n05:00|ежедневно\nХимки|06:00|ост:1\nот: Химки\n23:20|ежедневно\nТверь|01:10|ост:2\n00:50|по будням\nТверь|02:00|ост:1";
			Assert.Equal(shown, Ui.Rows(Ui.Grid(form)));
			Assert.Equal("Тверь", Setting("line", "point_a"));
			// A fresh start reads the stations saved under the block "line".
			Assert.Equal(shown, Ui.Rows(Ui.Grid(Ui.Start())));
		}

		[Fact]
		public void AllShowsTheUnfilteredList()
		{
			MainForm form = StartOnLine("<point_before value=\"0\"/><point_after value=\"0\"/>");
			Ui.Menu(form, "miNow");
			Assert.NotEqual(AllTrains, Ui.Rows(Ui.Grid(form)));

			Ui.Menu(form, "miShowAll");

			Assert.Equal(AllTrains, Ui.Rows(Ui.Grid(form)));
		}

		[Fact]
		public void TimeFilterKeepsTrainsAroundTheTimeAcrossMidnight()
		{
			MainForm form = StartOnLine("");
			Ui.WithDialog<EnterTimeDlg>(dlg =>
			{
				dlg.Time = DateTime.Parse("23:50");
				Ui.Click(dlg, "OK");
			}, () => Ui.Menu(form, "miTrainByTime"));

			// At 23:50 with the default 60 before and 120 after, only departures from 22:50 to
			// 01:50 stay: 23:00 and 00:30 across midnight. 05:00 and 06:15 drop out, yet the Тверь
			// header remains.
			Assert.Equal("от: Москва\n23:00|ежедневно\nТверь|01:10|ост:3\n00:30|по будням\nТверь|02:00|ост:2\nот: Тверь", Ui.Rows(Ui.Grid(form)));
			// The menu text holds the chosen time, and the dialog reopens with it.
			Assert.Equal("Время (23:50:00)...", Ui.Field<MenuItem>(form, "miTrainByTime").Text);
			Ui.WithDialog<EnterTimeDlg>(dlg =>
			{
				Assert.Equal(new TimeSpan(23, 50, 0), dlg.Time.TimeOfDay);
				Ui.Click(dlg, "Отмена");
			}, () => Ui.Menu(form, "miTrainByTime"));
		}

		[Fact]
		public void NearTimeFilterUsesTheSavedMinutes()
		{
			DateTime now = DateTime.Now;
			// Departures 30 minutes before, 30 after and 180 after now.
			string[] times = { now.AddMinutes(-30).ToString("HH:mm"), now.AddMinutes(30).ToString("HH:mm"), now.AddMinutes(180).ToString("HH:mm") };
			string file = Ui.WriteTimetable("near", "a|Москва=" + times[0] + "|Тверь=23:59", "b|Москва=" + times[1] + "|Тверь=23:59", "c|Москва=" + times[2] + "|Тверь=23:59");
			MainForm form = StartOn(file, "");
			Ui.WithDialog<ElTrSettingsForm>(dlg =>
			{
				Assert.Equal(60, dlg.BeforeMinute);
				Assert.Equal(120, dlg.AfterMinute);
				dlg.BeforeMinute = 0;
				dlg.AfterMinute = 200;
				Ui.Click(dlg, "OK");
			}, () => Ui.Menu(form, "miNow_Settings"));

			// With 0 before and 200 after, only the +30 and +180 trains remain.
			string near = "от: Москва\n" + times[1] + "|b\nТверь|23:59|ост:1\n" + times[2] + "|c\nТверь|23:59|ост:1\nот: Тверь";
			Ui.Menu(form, "miNow");
			Assert.Equal(near, Ui.Rows(Ui.Grid(form)));
			Ui.Menu(form, "miShowAll");
			// The grid's first context menu item applies the near filter again after Show All.
			Ui.Grid(form).ContextMenu.MenuItems[0].PerformClick();
			Assert.Equal(near, Ui.Rows(Ui.Grid(form)));

			MainForm next = Ui.Start();
			// The new minutes are saved and read back by the next start.
			Assert.Equal(0, next.MinuteBefore);
			Assert.Equal(200, next.MinuteAfter);
		}

		[Fact]
		public void MinutesThatAreNotNumbersLeaveBothDefaults()
		{
			// One value that is not a number resets both to 60 and 120, including the valid 30.
			MainForm form = StartOnLine("<point_before value=\"x\"/><point_after value=\"30\"/>");

			Assert.Equal(60, form.MinuteBefore);
			Assert.Equal(120, form.MinuteAfter);
		}

		[Fact]
		public void ClickOnATrainShowsItsStopsWithAAndBMarked()
		{
			MainForm form = StartOnLine("");
			yMixGrid grid = Ui.Grid(form);

			Assert.True(Ui.WithDialog<TrainInfoDlg>(dlg =>
			{
				yMixGrid stops = Ui.Field<yMixGrid>(dlg, "LstGrid");
				Assert.True(dlg.ClientRectangle.Contains(stops.Bounds));
				Assert.Equal("23:00|Москва\n23:20|Химки\n23:40|Крюково\n01:10|Тверь", Ui.Rows(stops));
				// Row 3, Тверь as point B, is red; Химки, neither A nor B, is not.
				Assert.Equal(Color.Red, stops.RowItems[3].CellItems[1].ForeColor);
				Assert.NotEqual(Color.Red, stops.RowItems[1].CellItems[1].ForeColor);
				dlg.Close();
			}, () => Ui.MouseClick(grid, 10, grid.ItemHeight * 2 + 1)));

			Assert.False(Ui.WithDialog<TrainInfoDlg>(dlg => dlg.Close(), () => Ui.MouseClick(grid, 10, 1)));
		}

		[Fact]
		public void UpdateViewListsEveryTrainWithItsStops()
		{
			MainForm form = StartOnLine("");

			form.UpdateView();

			yMixGrid grid = Ui.Grid(form);
			// Each train takes a title, a mode row, one row per stop and a blank row: 7 + 6 + 5 +
			// 6 = 24.
			Assert.Equal(24, grid.RowItems.Count);
			Assert.StartsWith("Москва - Тверь\nежедневно\n|23:00|Москва\n", Ui.Rows(grid));
			Assert.Equal("", Ui.Row(grid, 6));
			Assert.Equal("Тверь - Москва", Ui.Row(grid, 18));
		}
	}
}
