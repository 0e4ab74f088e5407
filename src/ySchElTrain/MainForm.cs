/*
 * Shows an electric-train timetable from a schedule file in a grid, listing trains between two
 * chosen stations in both directions, optionally narrowed to a time window. Main builds the form
 * first: the constructor lays out the grid and reads the minute window from an XML settings file.
 * Then OpenFile must load a document before Application.Run starts the form; if it fails, the
 * application exits. The menu handlers share the loaded document, the current station pair and the
 * last reference time, and redraw the grid through UpdateView. A second namespace declares a
 * delegate and a state enum for drawing items.
 */
namespace ySchElTrain
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using System.IO;

	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Limits in minutes for the time filter in UpdateView; these defaults stay when the stored
		/// values are missing or fail to parse.
		/// </summary>
		private int			m_MinuteBefore		= 60;
		private int			m_MinuteAfter		= 120;

		/// <summary>
		/// Current station pair and last reference time, written by UpdateView and read by the menu
		/// handlers; m_dtSelTime seeds the time dialog.
		/// </summary>
		private string		m_strPointA;
		private string		m_strPointB;
		private DateTime	m_dtSelTime;

		private System.Windows.Forms.OpenFileDialog openFileDlg;
        private OpenNETCF.Windows.Forms.yMixGrid	LstGrid;
		private System.Windows.Forms.ImageList imgLstToolBar20;
		private System.Windows.Forms.ContextMenu mnSelectTime;
		private System.Windows.Forms.MenuItem miNeighb;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem miSettings;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem miAB;
		private System.Windows.Forms.MenuItem miFile;
		private System.Windows.Forms.MenuItem miOpen;
		private System.Windows.Forms.MenuItem miFilter;
		private System.Windows.Forms.MenuItem miNow;

		/// <summary>
		/// Stays null until OpenFile loads a file; every view and dialog method dereferences it.
		/// </summary>
		private yETrDoc				m_eTrDoc;
		public  Font				m_defaultGridFont;
		private yXMLAppSettings		m_AppSettings;
		private System.Windows.Forms.MenuItem miNow_Settings;
		private System.Windows.Forms.MenuItem miSeparator;
		private System.Windows.Forms.MenuItem miShowAll;
		private System.Windows.Forms.MenuItem miTrainByTime;


		/// <summary>
		/// Конструктор.
		/// </summary>
		public MainForm()
		{
			// InitializeComponent must run first, because InitMainView hands mnSelectTime to the
			// grid as its context menu.
			InitializeComponent();
			InitMainView();
		}

		public void InitMainView()
		{
			LstGrid					= new OpenNETCF.Windows.Forms.yMixGrid();
			LstGrid.Location		= new System.Drawing.Point(2, 2);
			// Fills the client area, leaving a 2-pixel margin on every side.
			LstGrid.Size			= new System.Drawing.Size(ClientSize.Width-4, ClientSize.Height-4);
			LstGrid.LineColor		= System.Drawing.Color.Black;
			Controls.Add(LstGrid);
			LstGrid.ShowLines = true;
			LstGrid.Click				+= new EventHandler(ItemClick);
			LstGrid.ContextMenu			= mnSelectTime;
			LstGrid.Focus();

			// The settings file sits next to the executable with ".xml" appended, for example
			// "ySchElTrain.exe" gives "ySchElTrain.exe.xml".
			m_AppSettings					= new yXMLAppSettings(System.Reflection.Assembly.GetExecutingAssembly().Location + ".xml");
			string strPointMinuteBefore		= m_AppSettings.GetNamedValue("common", "point_before",	true);
			string strPointMinuteAfter		= m_AppSettings.GetNamedValue("common", "point_after",	true);
			// Both values are parsed before either is assigned, so one bad value leaves both
			// defaults in place; the empty catch also absorbs a null string. A successful read
			// goes through the setters, which save the same values back.
			try
			{
				int iBefore		= int.Parse(strPointMinuteBefore);
				int iAfter		= int.Parse(strPointMinuteAfter);
				MinuteBefore	= iBefore;
				MinuteAfter		= iAfter;
			}
			catch{};
		}

		public int MinuteBefore
		{
			get
			{
				return m_MinuteBefore;
			}
			set
			{
				// Writes through to the settings file at once, so m_AppSettings must already exist
				// when this setter runs.
				m_MinuteBefore = value;
				m_AppSettings.SetNamedValue("common", "point_before",	string.Format("{0}", m_MinuteBefore));
				m_AppSettings.Save();
			}
		}

		public int MinuteAfter
		{
			get
			{
				return m_MinuteAfter;
			}
			set
			{
				m_MinuteAfter = value;
				m_AppSettings.SetNamedValue("common", "point_after",	string.Format("{0}", m_MinuteAfter));
				m_AppSettings.Save();
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.imgLstToolBar20 = new System.Windows.Forms.ImageList();
			this.mnSelectTime = new System.Windows.Forms.ContextMenu();
			this.miNeighb = new System.Windows.Forms.MenuItem();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.miFile = new System.Windows.Forms.MenuItem();
			this.miOpen = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.miSettings = new System.Windows.Forms.MenuItem();
			this.miAB = new System.Windows.Forms.MenuItem();
			this.miFilter = new System.Windows.Forms.MenuItem();
			this.miShowAll = new System.Windows.Forms.MenuItem();
			this.miTrainByTime = new System.Windows.Forms.MenuItem();
			this.miNow = new System.Windows.Forms.MenuItem();
			this.miSeparator = new System.Windows.Forms.MenuItem();
			this.miNow_Settings = new System.Windows.Forms.MenuItem();
			// 
			// openFileDlg
			// 
			this.openFileDlg.Filter = "Расписание (ver. 1.0 *.et1)|*.et1|Все файлы (*.*)|*.*";
			// 
			// imgLstToolBar20
			// 
			this.imgLstToolBar20.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imgLstToolBar20.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imgLstToolBar20.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.imgLstToolBar20.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.imgLstToolBar20.ImageSize = new System.Drawing.Size(20, 20);
			// 
			// mnSelectTime
			// 
			this.mnSelectTime.MenuItems.Add(this.miNeighb);
			// 
			// miNeighb
			// 
			this.miNeighb.Text = "В ближайшее время";
			this.miNeighb.Click += new System.EventHandler(this.miNeighb_Click);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.miFile);
			this.mainMenu.MenuItems.Add(this.miSettings);
			// 
			// miFile
			// 
			this.miFile.MenuItems.Add(this.miOpen);
			this.miFile.MenuItems.Add(this.miExit);
			this.miFile.Text = "Файл";
			// 
			// miOpen
			// 
			this.miOpen.Text = "Открыть...";
			this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
			// 
			// miExit
			// 
			this.miExit.Text = "Выход";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// miSettings
			// 
			this.miSettings.MenuItems.Add(this.miAB);
			this.miSettings.MenuItems.Add(this.miFilter);
			this.miSettings.Text = "Настройка";
			// 
			// miAB
			// 
			this.miAB.Text = "А -> Б";
			this.miAB.Click += new System.EventHandler(this.miAB_Click);
			// 
			// miFilter
			// 
			this.miFilter.MenuItems.Add(this.miShowAll);
			this.miFilter.MenuItems.Add(this.miTrainByTime);
			this.miFilter.MenuItems.Add(this.miNow);
			this.miFilter.MenuItems.Add(this.miSeparator);
			this.miFilter.MenuItems.Add(this.miNow_Settings);
			this.miFilter.Text = "Фильтр";
			// 
			// miShowAll
			// 
			this.miShowAll.Text = "Все";
			this.miShowAll.Click += new System.EventHandler(this.miShowAll_Click);
			// 
			// miTrainByTime
			// 
			this.miTrainByTime.Text = "Время...";
			this.miTrainByTime.Click += new System.EventHandler(this.miTrainByTime_Click);
			// 
			// miNow
			// 
			this.miNow.Text = "В ближайшее время";
			this.miNow.Click += new System.EventHandler(this.miNow_Click);
			// 
			// miSeparator
			// 
			this.miSeparator.Text = "-";
			// 
			// miNow_Settings
			// 
			this.miNow_Settings.Text = "Настройки \"ближайших\"...";
			this.miNow_Settings.Click += new System.EventHandler(this.miNow_Settings_Click);
			// 
			// MainForm
			// 
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Text = "Расписание эл-поездов";

		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// The form is built before any file is chosen, so settings are available to OpenFile;
			// a cancelled dialog or a failed load ends the program without showing the form.
			MainForm frmMain		= new MainForm();
			if (frmMain.OpenFile(false))
			{
				Application.Run(frmMain);
			}
			else
			{
				Application.Exit();
			}
		}

		/// <summary>
		/// Returns true only when a file is loaded and shown. bChangeFile forces the file dialog;
		/// otherwise the dialog appears only if the remembered file no longer exists.
		/// </summary>
		private bool OpenFile(bool bChangeFile)
		{
			bool bRet = false;
			string strFileName		= m_AppSettings.GetNamedValue("common", "last_open_file", true);
			openFileDlg.FileName	= strFileName;
			if ((!File.Exists(strFileName)) || (bChangeFile))
			{
				if (openFileDlg.ShowDialog() != DialogResult.OK)
				{
					// On cancel the current document and view are left untouched.
					return bRet;
				}

			}
			// The file is read into a new document, which replaces the current one only after a
			// successful load.
			yETrDoc eTrDoc		= new yETrDoc();
			try
			{
				strFileName			= openFileDlg.FileName;
				if (eTrDoc.Load(strFileName))
				{
					m_eTrDoc		= eTrDoc;
					// Station choices are stored per file, in a settings block named by the file
					// name without extension, so "line1.et1" uses block "line1".
					string strBlock	= Path.GetFileNameWithoutExtension(strFileName);
					string strA		= m_AppSettings.GetNamedValue(strBlock, "point_a", true);
					string strB		= m_AppSettings.GetNamedValue(strBlock, "point_b", true);
					// If either saved station is absent from this file, a prompt to set A and B is
					// shown instead of trains and the file's own saved pair becomes current. The load
					// still counts as a success, so the file is remembered.
					if (!m_eTrDoc.PointExists(strA) || !m_eTrDoc.PointExists(strB))
					{
						AddRowEmpty();
						m_strPointA		= strA;
						m_strPointB		= strB;
						bRet			= true;
					}
					else
					{
						UpdateView(strA, strB, DateTime.Now, false);
						bRet				= true;
					}

				}
				// When Load returns false, nothing is saved and false is returned without a
				// message.
				if (bRet)
				{
					m_AppSettings.SetNamedValue("common", "last_open_file", strFileName);
					m_AppSettings.Save();
				}
			}
			catch 
			{
				MessageBox.Show(string.Format("003 Неизвестный формат файла [{0}]", openFileDlg.FileName));
			}
			return bRet;
		}


		/// <summary>
		/// The ref arguments change only when the dialog closes with OK; the dialog is disposed on
		/// both paths.
		/// </summary>
		public bool ShowPointDlg(ref string strPointA, ref string strPointB)
		{
			SelectAB selAB = new SelectAB();
			ArrayList aPoints = m_eTrDoc.GetAllPoints();
			selAB.FillPoints(aPoints);
			selAB.PointA = strPointA;
			selAB.PointB = strPointB;
			if (selAB.ShowDialog() == DialogResult.OK)
			{
				strPointA = selAB.PointA;
				strPointB = selAB.PointB;
				selAB.Dispose();
				return true;
			}
			selAB.Dispose();
			return false;
		}


		/// <summary>
		/// The train is shown relative to the current station pair.
		/// </summary>
		public void ShowTrainInfo(yTrain train)
		{
			TrainInfoDlg dlg = new TrainInfoDlg();
			dlg.SetTrain(train, m_strPointA, m_strPointB);
			dlg.ShowDialog();
			dlg.Dispose();
		}

		private void ItemClick(object sender, EventArgs e)
			{
			// Only rows carrying a yTrain open the info dialog. Header and prompt rows have no
			// object, and point rows from the full listing carry yTrainPoint, so clicks on them
			// are ignored.
			if ((LstGrid.SelectedIndex > -1)&&
				(LstGrid.RowItems.Count > LstGrid.SelectedIndex)&&
				(LstGrid.RowItems[LstGrid.SelectedIndex].obj != null)&&
				(LstGrid.RowItems[LstGrid.SelectedIndex].obj is yTrain))
			{
				ShowTrainInfo(LstGrid.RowItems[LstGrid.SelectedIndex].obj as yTrain);
			}
			}

		/// <summary>
		/// Replaces the grid contents with a red, centred prompt: a blank spacer row, then two text
		/// rows, each spanning the full grid width.
		/// </summary>
		protected void AddRowEmpty()
			{
			LstGrid.RowItems.Clear();
			OpenNETCF.Windows.Forms.yMixRowItem rowItem = new OpenNETCF.Windows.Forms.yMixRowItem();
            OpenNETCF.Windows.Forms.yMixCellItem li = rowItem.CellItems.Add("", new Font("Tahoma", 8, FontStyle.Bold), Color.Red);
			li.textAlign		= HorizontalAlignment.Center;
			li.width			= LstGrid.Width;
			LstGrid.RowItems.Add(rowItem);
			rowItem				= new OpenNETCF.Windows.Forms.yMixRowItem();
			li					= rowItem.CellItems.Add("Установите", new Font("Tahoma", 8, FontStyle.Bold), Color.Red);
			li.textAlign		= HorizontalAlignment.Center;
			li.width			= LstGrid.Width;
			LstGrid.RowItems.Add(rowItem);
			rowItem				= new OpenNETCF.Windows.Forms.yMixRowItem();
			li					= rowItem.CellItems.Add("пункты А и Б", new Font("Tahoma", 8, FontStyle.Bold), Color.Red);
			li.textAlign		= HorizontalAlignment.Center;
			li.width			= LstGrid.Width;
			LstGrid.RowItems.Add(rowItem);
			}

		/// <summary>
		/// Header rows carry no object, so clicking them does nothing.
		/// </summary>
		protected void AddRowHeader(string strTxt)
			{
			OpenNETCF.Windows.Forms.yMixRowItem rowItem = new OpenNETCF.Windows.Forms.yMixRowItem();
			rowItem.BackColor		= Color.CornflowerBlue;
            OpenNETCF.Windows.Forms.yMixCellItem li = rowItem.CellItems.Add(strTxt, new Font("Tahoma", 8, FontStyle.Bold), Color.White);
			li.width			= LstGrid.Width;
			LstGrid.RowItems.Add(rowItem);
			}

		/// <summary>
		/// Skips the train when GetPointsAB fails for this pair. The row background ends up white
		/// and the given colour goes on the cells: departure time at A in 20% of the width, the
		/// train's Mode in 80%. With a 236-pixel grid these are 47 and 188 pixels after integer
		/// division.
		/// </summary>
		protected void AddRowTrainDeparture(yTrain train, string strPointA, string strPointB, Color backColor)
			{
			yTrainPoint ptA, ptB;
			if (!train.GetPointsAB(strPointA, strPointB, out ptA, out ptB))
				return;
			OpenNETCF.Windows.Forms.yMixRowItem rowItem		= new OpenNETCF.Windows.Forms.yMixRowItem();
			rowItem.BackColor		= backColor;
			rowItem.obj				= train;
			rowItem.BackColor		= Color.White;
            OpenNETCF.Windows.Forms.yMixCellItem li			= rowItem.CellItems.Add(ptA.StartTime.ToShortTimeString(), new Font("Tahoma", 8, FontStyle.Bold), Color.Red);
			li.BackColor		= backColor;
			li.width			= LstGrid.Width * 20 / 100;
			li.textAlign		= HorizontalAlignment.Right;
			li					= rowItem.CellItems.Add(train.Mode, new Font("Tahoma", 8, FontStyle.Regular));
			li.BackColor		= backColor;
			li.width			= LstGrid.Width * 80 / 100;
			LstGrid.RowItems.Add(rowItem);
			}

		/// <summary>
		/// Adds station B's name (50%), the time at B (20%) and "ост:" with the index difference of
		/// B and A (20%), so indices 2 and 7 give "ост:5". Together the cells cover 90% of the
		/// width.
		/// </summary>
		protected void AddRowTrainArrival(yTrain train, string strPointA, string strPointB, Color backColor)
			{
			yTrainPoint ptA, ptB;
			if (!train.GetPointsAB(strPointA, strPointB, out ptA, out ptB))
				return;
			OpenNETCF.Windows.Forms.yMixRowItem rowItem		= new OpenNETCF.Windows.Forms.yMixRowItem();
			rowItem.BackColor		= backColor;
			rowItem.obj				= train;
			rowItem.BackColor		= Color.White;
            OpenNETCF.Windows.Forms.yMixCellItem li			= rowItem.CellItems.Add(strPointB, new Font("Tahoma", 8, FontStyle.Regular));
			li.BackColor		= backColor;
			li.width			= LstGrid.Width * 50 / 100;
			li.textAlign		= HorizontalAlignment.Left;
			li					= rowItem.CellItems.Add((train.m_aPoints[train.GetPointIndex(strPointB)] as yTrainPoint).StartTime.ToShortTimeString(), new Font("Tahoma", 8, FontStyle.Regular));
			li.BackColor		= backColor;
			li.textAlign		= HorizontalAlignment.Right;
			li.width			= LstGrid.Width * 20 / 100;
			li					= rowItem.CellItems.Add(string.Format("ост:{0}", train.GetPointIndex(strPointB) - train.GetPointIndex(strPointA)), new Font("Tahoma", 8, FontStyle.Regular));
			li.BackColor		= backColor;
			li.textAlign		= HorizontalAlignment.Right;
			li.width			= LstGrid.Width * 20 / 100;
			LstGrid.RowItems.Add(rowItem);
			}

		/// <summary>
		/// Rebuilds the grid in two passes: trains from A to B, then from B to A with the arguments
		/// swapped. Each pass starts with a header, and each kept train adds a departure row and an
		/// arrival row, both carrying the train. When bFilterNeigb is false, every train is kept.
		/// When it is true, a train is kept if either minute measure from its start time to dtTime
		/// is within the matching limit.
		/// </summary>
		public void UpdateView(string strPointA, string strPointB, DateTime dtTime, bool bFilterNeigb)
			{
			LstGrid.BeginUpdate();
			try
			{
				LstGrid.RowItems.Clear();
				ArrayList aTrains	= m_eTrDoc.GetTrainByPointsAB(strPointA, strPointB);
				AddRowHeader("от: " + strPointA);
				foreach(yTrain train in aTrains)
				{
					if (!bFilterNeigb)
					{
						AddRowTrainDeparture(train, strPointA, strPointB, Color.Yellow);
						AddRowTrainArrival(train, strPointA, strPointB, LstGrid.BackColor);
					}
					else
					{
						yTrainPoint ptStart		= train.m_aPoints[train.GetPointIndex(strPointA)] as yTrainPoint;
						int iMinBefore			= yTrainPoint.GetMinuteLess(ptStart.StartTime, dtTime);
						int iMinAfter			= yTrainPoint.GetMinuteMore(ptStart.StartTime, dtTime);
						if (iMinBefore <= m_MinuteBefore)
						{
							AddRowTrainDeparture(train, strPointA, strPointB, Color.Yellow);
							AddRowTrainArrival(train, strPointA, strPointB, LstGrid.BackColor);
						}
						else if (iMinAfter <= m_MinuteAfter)
						{
							AddRowTrainDeparture(train, strPointA, strPointB, Color.Yellow);
							AddRowTrainArrival(train, strPointA, strPointB, LstGrid.BackColor);
						}
					}
				}
				aTrains				= m_eTrDoc.GetTrainByPointsAB(strPointB, strPointA);
				AddRowHeader("от: " + strPointB);
				foreach(yTrain train in aTrains)
					{
					if (!bFilterNeigb)
					{
						AddRowTrainDeparture(train, strPointB, strPointA, Color.Yellow);
						AddRowTrainArrival(train, strPointB, strPointA, LstGrid.BackColor);
					}
					else
					{
						yTrainPoint ptStart		= train.m_aPoints[train.GetPointIndex(strPointB)] as yTrainPoint;
						int iMinBefore			= yTrainPoint.GetMinuteLess(ptStart.StartTime, dtTime);
						int iMinAfter			= yTrainPoint.GetMinuteMore(ptStart.StartTime, dtTime);
						if (iMinBefore <= m_MinuteBefore)
						{
							AddRowTrainDeparture(train, strPointB, strPointA, Color.Yellow);
							AddRowTrainArrival(train, strPointB, strPointA, LstGrid.BackColor);
						}
						else if (iMinAfter <= m_MinuteAfter)
						{
							AddRowTrainDeparture(train, strPointB, strPointA, Color.Yellow);
							AddRowTrainArrival(train, strPointB, strPointA, LstGrid.BackColor);
						}
					}
					}
				m_strPointA	= strPointA;
				m_strPointB	= strPointB;
				}
			finally {LstGrid.EndUpdate();}
			m_dtSelTime = dtTime;
			}

		/// <summary>
		/// Lists every train in the document: a blue "From - To" row and a Mode row, both carrying
		/// the train. Then comes one row per stop, holding the yTrainPoint, with 5% indent, 20%
		/// time and 70% name. A blank row separates each train from the next.
		/// </summary>
		public void UpdateView()
		{
			LstGrid.BeginUpdate();
			try
			{
				LstGrid.RowItems.Clear();
				foreach (yTrain train in m_eTrDoc.m_aTrains)
				{
					OpenNETCF.Windows.Forms.yMixRowItem rowItem = new OpenNETCF.Windows.Forms.yMixRowItem();
					rowItem.obj			= train;
					rowItem.BackColor	= Color.CornflowerBlue;
					OpenNETCF.Windows.Forms.yMixCellItem li = rowItem.CellItems.Add(train.From + " - " + train.To, new Font("Tahoma", 8, FontStyle.Bold), Color.White);
					li.width			= LstGrid.Width;
					LstGrid.RowItems.Add(rowItem);
					rowItem				= new OpenNETCF.Windows.Forms.yMixRowItem();
					rowItem.obj			= train;
					li					= rowItem.CellItems.Add(train.Mode, m_defaultGridFont);
					li.width			= LstGrid.Width;
					LstGrid.RowItems.Add(rowItem);
					foreach (yTrainPoint point in train.m_aPoints)
					{
						rowItem				= new OpenNETCF.Windows.Forms.yMixRowItem();
						rowItem.obj			= point;
						li					= rowItem.CellItems.Add("");
						li.width			= LstGrid.Width * 5 / 100;
						li					= rowItem.CellItems.Add(point.StartTime.ToShortTimeString());
						li.width			= LstGrid.Width * 20 / 100;
						li.BackColor		= Color.LightSkyBlue;
						li.textAlign		= HorizontalAlignment.Right;
						li					= rowItem.CellItems.Add(point.Name);
						li.width			= LstGrid.Width * 70 / 100;
						li.BackColor		= Color.LightSkyBlue;
						LstGrid.RowItems.Add(rowItem);
					}
					rowItem				= new OpenNETCF.Windows.Forms.yMixRowItem();
					LstGrid.RowItems.Add(rowItem);
				}
			}
			finally {LstGrid.EndUpdate();}
		}

		private void mainToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
		}

		/// <summary>
		/// The context menu item and miNow behave alike: a filtered view of the current pair around
		/// the present time.
		/// </summary>
		private void miNeighb_Click(object sender, System.EventArgs e)
		{
        	UpdateView(m_strPointA, m_strPointB, DateTime.Now, true);
		}

		private void miOpen_Click(object sender, System.EventArgs e)
		{
			OpenFile(true);
		}

		private void miExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Starts the dialog from the current pair. On OK the new pair is saved under the current
		/// file's block and shown unfiltered, and miNow is unchecked; on cancel nothing changes.
		/// </summary>
		private void miAB_Click(object sender, System.EventArgs e)
		{
			string strA = m_strPointA;
			string strB = m_strPointB;
			if (ShowPointDlg(ref strA, ref strB))
			{
				string strBlock		= Path.GetFileNameWithoutExtension(m_eTrDoc.FileName);
				m_AppSettings.SetNamedValue(strBlock,	"point_a",			strA);
				m_AppSettings.SetNamedValue(strBlock,	"point_b",			strB);
				m_AppSettings.Save();

				UpdateView(strA, strB, DateTime.Now, false);
				miNow.Checked = false;
			}
		}


		/// <summary>
		/// On OK both properties are assigned, and each assignment saves the settings file, even if
		/// its value is unchanged.
		/// </summary>
		private void miNow_Settings_Click(object sender, System.EventArgs e)
		{
			ElTrSettingsForm frm = new ElTrSettingsForm();
			frm.BeforeMinute		= MinuteBefore;
			frm.AfterMinute		= MinuteAfter;
			if (frm.ShowDialog() == DialogResult.OK)
			{
				MinuteBefore	= frm.BeforeMinute;
				MinuteAfter		= frm.AfterMinute;
			}
			frm.Dispose();
		}

		private void miNow_Click(object sender, System.EventArgs e)
		{
			UpdateView(m_strPointA, m_strPointB, DateTime.Now, true);
		}

		private void miShowAll_Click(object sender, System.EventArgs e)
		{
			UpdateView(m_strPointA, m_strPointB, DateTime.Now, false);
		}

		/// <summary>
		/// The dialog opens at the last reference time. On OK the view is filtered around the
		/// chosen time, and the menu caption shows its time of day, for example "Время
		/// (17:30:00)...".
		/// </summary>
		private void miTrainByTime_Click(object sender, System.EventArgs e)
		{
			EnterTimeDlg dlg = new EnterTimeDlg();
			dlg.Time = m_dtSelTime;
			if (dlg.ShowDialog()==DialogResult.OK)
			{
				UpdateView(m_strPointA, m_strPointB, dlg.Time, true);
				miTrainByTime.Text	= "Время (" + dlg.Time.TimeOfDay.ToString() + ")...";
			}
			dlg.Dispose();
		}

	}

}

namespace OpenNETCF.Windows.Forms
{
	public delegate void DrawItemEventHandler(object sender, DrawItemEventArgs e);

	/// <summary>
	/// The nonzero values are distinct powers of two, so states can be combined with bitwise OR,
	/// for example Selected | Focus gives 17.
	/// </summary>
	public enum DrawItemState
	{
		None = 0,
		Selected = 1,
		Disabled = 4,
		Focus = 16
	}
}
