/*
 * Draws an owner-drawn list whose rows are split into side-by-side cells, each with its own text,
 * font, colours, optional image and alignment. Rows live in a yMixRowItemCollection. Either
 * BaseItems or the constructor creates it, whichever runs first. OnDrawItem paints each row in
 * this order: the row background, a slice of any background image, each cell from left to right,
 * then the grid lines. The EvenItemColor and LineColor setters replace the shared brush or pen and
 * repaint. The ImageList setter hands the list to every row and can raise the row height.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// Список-таблица с ячейками, изображениями и линиями сетки.
	/// </summary>
	public class yMixGrid: OwnerDrawnList
	{
		private yMixRowItemCollection itemList;

		/// <summary>
		/// Pixel gap before the first cell and before each later cell. It is also taken off twice
		/// when a wide image is shrunk to fit its cell.
		/// </summary>
		private const int DRAW_OFFSET = 2;

		// Multicolumn properties
		private Color colorEvenItem;
		private Brush evenItemBrush;

		private Color lineColor;
		private Pen penLine;
		private bool showLines;
		private bool wrapText = false;

		private ImageList imageList = null;
		private ImageAttributes imageAttr = new ImageAttributes();
		private int selectedColumn=-1;

		private Color m_HighlightTextColor=SystemColors.HighlightText;

		public int SelectedColumn
		{
			get
			{
				return selectedColumn;
			}
		}

		/// <summary>
		/// Перцвет активного текста.
		/// </summary>
		public Color HighlightTextColor
		{
			get
			{
				return m_HighlightTextColor;
			}
			set
			{
				m_HighlightTextColor = value;
			}
		}

		public yMixRowItemCollection RowItems
		{
			get{return itemList;}
		}

		/// <summary>
		/// The collection is built on first access here, and the constructor builds it only if it
		/// is still null, so every path sees one shared instance.
		/// </summary>
		protected override IList BaseItems
		{
			get
			{
				if(itemList == null)
					itemList = new yMixRowItemCollection(this);
				return itemList;
			}
		}

		public Color EvenItemColor
		{
			get
			{
				return colorEvenItem;
			}
			set
			{
				// When the value is unchanged, the old brush is kept and no repaint is made. The
				// constructor's first call always differs from the empty default colour, so it
				// always creates the brush.
				if(colorEvenItem != value)
				{
					colorEvenItem = value;
					if(evenItemBrush != null)
						evenItemBrush.Dispose();
					evenItemBrush = new SolidBrush(value);
					this.Invalidate();
				}
			}
		}

		public Color LineColor
		{
			get{ return lineColor;}
			set
			{
				if(lineColor != value)
				{
					lineColor = value;
					if(penLine != null)
						penLine.Dispose();
					penLine = new Pen(value);
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// This hides the base property. OnDrawItem reads it, but setting it does not invalidate
		/// the control.
		/// </summary>
		public new bool ShowLines
		{
			get{ return showLines;}
			set{ showLines = value;}
		}

		public bool WrapText
		{
			get{ return wrapText;}
			set{ wrapText = value;}
		}

		/// <summary>
		/// Установить ImageList.
		/// </summary>
		public ImageList ImageList
		{
			get
			{
				return this.imageList;
			}
			set
			{
				this.imageList = value;

				for(int i=0;i<RowItems.Count;i++)
				{
					RowItems[i].imageList = imageList;
				}

				if(imageList!=null)
				{
					// Row height only grows here, to the image height plus 2. For example,
					// 16-pixel images with an ItemHeight of 13 give 18, while an ItemHeight of 20
					// stays 20.
					this.ItemHeight = Math.Max(imageList.ImageSize.Height+2, ItemHeight);
				}
				else
				{
					// With no image list, the height is at least one text line, or two lines when
					// WrapText is on.
					this.ItemHeight = Math.Max(this.GetItemHeight(), ItemHeight);					
				}
			}
		}

		public yMixGrid()
		{
			this.ShowScrollbar = true;

			ForeColor = SystemColors.ControlText;
			EvenItemColor = SystemColors.Control;
			LineColor = SystemColors.ControlText;
			BackColor = SystemColors.Window;
			this.showLines = true;

			this.Width = 100;
			this.Height = 100;

			using(Graphics g = CreateGraphics())
			{
				// Sets the starting row height to at least the height of one line of text in the
				// control font.
				ItemHeight = Math.Max((int)g.MeasureString("A", Font).Height, ItemHeight);
			}

			if(itemList == null)
				itemList = new yMixRowItemCollection(this);	
		}

		internal yMixRowItem AddItem(yMixRowItem item)
		{
			itemList.Add(item);
			Invalidate();
			return item;
		}

		protected override void PaintItem(Graphics graphics, int Index)
		{
			base.PaintItem(graphics, Index);
		}

		public override int ItemHeight
		{
			get
			{
				return base.ItemHeight;
			}
			set
			{
				base.ItemHeight = value;
			}
		}

		protected override void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			Brush itemTextBrush;
			Font currentFont;
			yMixRowItem item;

			// Indexes outside the collection are skipped and nothing is drawn for them.
			if (e.Index > -1 && e.Index < itemList.Count) 
				item = itemList[e.Index];
			else
				return;

			Rectangle drawRect = e.Bounds;

			// This is an exact comparison, so a state that combines Selected with other flags is
			// painted as an unselected row.
			if (e.State == DrawItemState.Selected)
			{
				e.DrawBackground();
				itemTextBrush = new SolidBrush (HighlightTextColor);
			}
			else
			{
				if(item.UseItemBackColor)
				{
					e.DrawBackground(item.BackColor);
				}
				else
				{
					// Rows 0, 2, 4 and so on get EvenItemColor, and odd rows get BackColor.
					if (e.Index % 2 == 0) e.DrawBackground(this.EvenItemColor);
					else e.DrawBackground(this.BackColor);
				}

				if(this.BackgroundImage != null)
				{
					Rectangle image_rect = Rectangle.Empty;
					if(showLines)
					{
						image_rect = new Rectangle(0, drawRect.Y + 1, this.Width, drawRect.Height - 1);
					}
					else
					{
						image_rect = new Rectangle(0, drawRect.Y, this.Width, drawRect.Height);					
					}

					// Copies the strip of the background image that lies at the row's own vertical
					// position, so the image appears continuous behind the rows.
					e.Graphics.DrawImage(this.BackgroundImage, 0, drawRect.Y + 1, image_rect, GraphicsUnit.Pixel);
				}

				itemTextBrush = new SolidBrush(item.ForeColor);
			}	

			currentFont = item.Font;

			int width_offset=0;

			// Keeps the row brush so per-cell brushes can replace it and be disposed; the row
			// brush itself is disposed after the loop.
			Brush rowTextBrush = itemTextBrush;

			for(int j= 0; j<item.CellItems.Count; j++)
			{
				yMixCellItem cell = item.CellItems[j];

				itemTextBrush = rowTextBrush;
				if(cell!=null)
				{
					if(cell.Font!=null)currentFont = cell.Font;
					if(cell.ForeColor != Color.Empty) {itemTextBrush = new SolidBrush(cell.ForeColor);}

					drawRect = e.Bounds;
					// Cell positions add up the earlier cell widths. With widths 40 and 60 and a
					// row X of 0, cell 0 starts at 2 and cell 1 starts at 2 + 40 + 2 = 44.
					if(j>0)
					{
						drawRect.Width = item.CellItems[j].width;
						width_offset += item.CellItems[j-1].width;
						drawRect.X += width_offset + DRAW_OFFSET;
					}
					else
					{
						drawRect.Width = item.CellItems[j].width;
						width_offset += DRAW_OFFSET;
						drawRect.X += DRAW_OFFSET;
					}

					if(cell.BackColor != Color.Empty && e.State!=DrawItemState.Selected)
					{
						Brush cellBackBrush = new SolidBrush(cell.BackColor);
						Rectangle rcb = new Rectangle(drawRect.X-1, drawRect.Y + 1, 
							drawRect.Width+1, drawRect.Height - 1);
						e.Graphics.FillRectangle(cellBackBrush, rcb);
						cellBackBrush.Dispose();
					}

					if(item.CellItems.Contains(j+1))
					{
						if(cell.ImageIndex > -1 && imageList != null)
						{
							Image bmp = imageList.Images[cell.ImageIndex];
							if(bmp != null)
							{
								// A new ImageAttributes is made for each image. Its colour key is
								// the image's top-left pixel, so that colour is drawn transparent.
								imageAttr.Dispose();
								imageAttr = new ImageAttributes();
								Color colorKey = this.BackgroundImageColor(bmp);
								imageAttr.SetColorKey(colorKey, colorKey);

								int image_width = bmp.Width;
								int image_height = bmp.Height;

								if(bmp.Width > drawRect.Width) image_width = drawRect.Width - DRAW_OFFSET - DRAW_OFFSET;
								if(bmp.Height > drawRect.Height) image_height = drawRect.Height;

								// A cell narrower than twice DRAW_OFFSET would give a negative
								// size, so the size is clamped to zero.
								image_width = image_width < 0? 0 : image_width;
								image_height = image_height < 0? 0 : image_height;

								Rectangle image_rect;

								if(cell.imageAlign == HorizontalAlignment.Center)
									image_rect = new Rectangle(drawRect.X+(drawRect.Width-image_width)/2, drawRect.Y+(drawRect.Height-image_height)/2, image_width, image_height);
								else
									image_rect = new Rectangle(drawRect.X, drawRect.Y+(drawRect.Height-image_height)/2, image_width, image_height);

								e.Graphics.DrawImage(bmp, image_rect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, imageAttr);

								// Text starts after the image's full width, even when the image
								// was drawn smaller.
								drawRect.X += bmp.Width + DRAW_OFFSET;
								drawRect.Width -= bmp.Width + DRAW_OFFSET;
							}
						}
					
						SizeF size = e.Graphics.MeasureString(cell.Text, currentFont);
					
						if(size.Height > this.ItemHeight && item.Font.Size != this.ItemHeight - 5)
						{
							// When text is taller than the row, the row font is rebuilt once at
							// ItemHeight minus 5 points, and this takes effect on the next paint.
							item.Font = new Font(currentFont.Name, this.ItemHeight - 5, item.Font.Style);
						}

						string drawString = cell.Text;

						// TruncateString returns the text unchanged when it already fits the given
						// width.
						if(drawRect.Width < size.Width + drawRect.X)
						{
							if(j == item.CellItems.Count-1)
							{
								// The last cell may use the rest of the row width, so it is cut
								// only at the right edge of the row, left of the scroll bar.
								drawString = this.TruncateString(e.Graphics, currentFont, drawString, e.Bounds.Right - drawRect.X, "...");
							}
							else
							{
								drawString = this.TruncateString(e.Graphics, currentFont, drawString, drawRect.Width, "...");
							}
						}

						if(this.wrapText)
						{
							e.Graphics.DrawString(drawString, currentFont, itemTextBrush, drawRect);
						}
						else
						{
							int iWidth = 0;
							if(j==item.CellItems.Count-1)
							{
								// The last cell's text rectangle reaches from its start toward the
								// control's right edge instead of using the cell width.
								iWidth = this.Width - width_offset + DRAW_OFFSET;
							}
							else
							{
								iWidth = drawRect.Width;
							}
							if(cell.textAlign==HorizontalAlignment.Center)
								e.Graphics.DrawString(drawString, currentFont, itemTextBrush, new Rectangle(drawRect.X+(drawRect.Width-(int)size.Width)/2, drawRect.Y+(drawRect.Height-(int)size.Height)/2, iWidth, (int)size.Height));
							else if(cell.textAlign==HorizontalAlignment.Right && drawRect.Width>(int)size.Width)
								e.Graphics.DrawString(drawString, currentFont, itemTextBrush, new Rectangle(drawRect.X+drawRect.Width-(int)size.Width-6, drawRect.Y+(drawRect.Height-(int)size.Height)/2, iWidth, (int)size.Height));
							else
								e.Graphics.DrawString(drawString, currentFont, itemTextBrush, new Rectangle(drawRect.X, drawRect.Y+(drawRect.Height-(int)size.Height)/2, iWidth, (int)size.Height));
						}

					}
					// Only a brush created for this cell's own colour is disposed here.
					if(itemTextBrush != rowTextBrush) itemTextBrush.Dispose();
				}

				// A separator goes after every cell but the last, at the same running offset. With
				// widths 40 and 60 it is drawn at x = 42.
				if(this.showLines && j != item.CellItems.Count -1)
				{
					e.Graphics.DrawLine(this.penLine, 
						item.CellItems[j].width + width_offset, e.Bounds.Top,  
						item.CellItems[j].width + width_offset, e.Bounds.Bottom);
				}
			}
			rowTextBrush.Dispose();

			if(showLines)
			{
				e.Graphics.DrawLine(this.penLine, 0, e.Bounds.Bottom, e.Bounds.Width, e.Bounds.Bottom);
			}

			base.OnDrawItem(sender, e);
		}

		/// <summary>
		/// Drops characters from the end, trims, and appends the suffix until the text fits. If no
		/// length fits, it retries with a shorter suffix ("..." becomes ".." and then "."), and
		/// after "." fails it returns an empty string. An empty prefix is never tried.
		/// </summary>
		private string TruncateString(Graphics g, Font font, String stringText, int maxLength, string appendString)
		{
			string truncatedString = stringText;

			if (g.MeasureString(stringText, font).Width > maxLength) 
			{
				for (int i = stringText.Length ; i != 0; i--) 
				{
					if (g.MeasureString (stringText.Substring(0, i).Trim() + appendString, font).Width <= maxLength) 
					{
						truncatedString = stringText.Substring(0,i).Trim() + appendString;
						break;
					}
				}

				if (truncatedString.Equals(stringText)) 
				{
					if (appendString.Length-1 != 0)
						truncatedString = this.TruncateString(g, font, stringText, maxLength, appendString.Substring(0, appendString.Length-1));
					else
						truncatedString = "";
				}
			}

			return truncatedString;
		}

		/// <summary>
		/// Reads the pixel at (0, 0) from a Bitmap copy of the image, which is disposed afterward.
		/// </summary>
		private Color BackgroundImageColor(Image image)
		{
			using(Bitmap bitmap = new Bitmap(image))
			{
				return bitmap.GetPixel(0, 0);
			}
		}

		private int GetItemHeight()
		{
			using(Graphics g = CreateGraphics())
			{
				if(!wrapText)
					return Math.Max((int)g.MeasureString("A", Font).Height, ItemHeight);
				else
					return Math.Max(2 * (int)g.MeasureString("A", Font).Height, ItemHeight);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(BaseItems.Count == 0) 
			{
				return;
			}			
		}

		/// <summary>
		/// Wraps a data-bound object in a one-cell row. The cell text is the DisplayMember property
		/// value when one is set, otherwise ToString. The row keeps the object in obj.
		/// </summary>
		protected override object BuildItemForRow(object row)
		{
			string text;
			if(DisplayMember != null && DisplayMember != "")
				text = m_properties[DisplayMember].GetValue(row).ToString();
			else
				text = row.ToString();

			yMixRowItem item = new yMixRowItem();
			item.obj = row;
			item.CellItems.Add(text);
			return itemList.Add(item);
		}
	}
}
