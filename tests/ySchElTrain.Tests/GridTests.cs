using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;
using Xunit;

namespace ySchElTrain.Tests
{
	public class GridTests
	{
		static yMixGrid NewGrid(int rows)
		{
			yMixGrid grid = new yMixGrid();
			grid.Size = new Size(240, 100);
			for (int i = 0; i < rows; i++)
			{
				yMixRowItem row = new yMixRowItem();
				row.CellItems.Add("row " + i).width = 100;
				grid.RowItems.Add(row);
			}
			return grid;
		}

		[Fact]
		public void LeftClickSelectsTheRowUnderThePointerAndRaisesClickRightClickDoesNot()
		{
			yMixGrid grid = NewGrid(3);
			int clicks = 0;
			grid.Click += delegate { clicks++; };
			Assert.Equal(-1, grid.SelectedIndex);

			// One pixel below the top of the third row, so index 2 is selected.
			Ui.MouseClick(grid, 10, grid.ItemHeight * 2 + 1);

			Assert.Equal(2, grid.SelectedIndex);
			Assert.Equal(1, clicks);

			// A right click changes neither the selection nor the click count.
			Ui.MouseClick(grid, 10, 1, true);
			Assert.Equal(2, grid.SelectedIndex);
			Assert.Equal(1, clicks);
		}

		[Fact]
		public void EveryCellIsDrawnInItsOwnColour()
		{
			yMixGrid grid = NewGrid(0);
			yMixRowItem row = new yMixRowItem();
			Color[] colours = { Color.Red, Color.Lime, Color.Blue };
			foreach (Color c in colours)
				row.CellItems.Add("WWWW", new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold), c).width = 70;
			grid.RowItems.Add(row);

			using (Bitmap bmp = Ui.Paint(grid))
			{
				for (int j = 0; j < colours.Length; j++)
				{
					bool found = false;
					// The scan takes cell j to start at 72*j (70 wide, 2 apart) and skips a
					// 2-pixel edge: for j = 1 it checks x from 74 to 141.
					for (int x = j * 72 + 2; x < j * 72 + 70 && !found; x++)
						for (int y = 0; y < grid.ItemHeight && !found; y++)
							found = bmp.GetPixel(x, y).ToArgb() == colours[j].ToArgb();
					Assert.True(found, "cell " + j + " not drawn");
				}
			}
		}

		[Fact]
		public void ScrollbarShowsOnlyWhenRowsOverflow()
		{
			yMixGrid grid = NewGrid(2);
			Ui.Paint(grid).Dispose();
			// Controls[0] is taken as the scrollbar; two rows in 100 pixels keep it hidden.
			Assert.False(grid.Controls[0].Visible);

			// The 22 rows added between BeginUpdate and EndUpdate overflow the 100-pixel height.
			grid.BeginUpdate();
			for (int i = 0; i < 20; i++)
				grid.RowItems.Add(new yMixRowItem());
			grid.EndUpdate();
			Ui.Paint(grid).Dispose();
			Assert.True(grid.Controls[0].Visible);
		}
	}
}
