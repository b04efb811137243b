/*
 * Lays out and draws one level of a treemap over a size tree, wrapping each entry in a holder that
 * keeps its cell rectangles. calculateChildren builds, filters and sorts the child holders once.
 * It scales each child's size to an area, then places the children with the squarified layout
 * (Squarify, Worst, ComputeTreeMaps), which cuts rows off this holder's TotalArea until it is used
 * up. Each child gets SelfArea as its whole cell and TotalArea as the inset region below its
 * header, ready for its own calculateChildren call. drawChildren and the hit tests then read those
 * rectangles.
 */
namespace meldanix.apps.diskutilityapp.TreeMap
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Drawing;
	using System.Drawing.Drawing2D;
    using meldanix.models.properties;
    using meldanix.views.custom.utilities;
    using meldanix.helpers.Utilities;
    using PelviMex.Utilities.Numeric;

	public class TreemapHolder : IComparable
	{
		private readonly TreemapEntry node;

		/// <summary>
		/// Space for the children; ComputeTreeMaps shrinks it row by row, so after layout it holds
		/// only the unused remainder.
		/// </summary>
		private RectangleF totalArea;
		private RectangleF selfArea;
		/// <summary>
		/// The child's share of its parent's area in square pixels, set by calculateChildren before
		/// layout.
		/// </summary>
		private double realAreaSize;

		/// <summary>
		/// IsValidSize requires an inner region wider than 40 and taller than 20.
		/// </summary>
		private const float cutofflength = 20f;
		private const float cutofflengthTimesTwo = cutofflength * 2;
		private const float labelHeight = 14.0f;
		private const float margin = 3.0f;

		private static readonly Font displayFont = new SmartFont(SmartFontSize.Small_2).Font;

		private static readonly Pen border = new Pen(Color.Black);
		private static readonly Pen highlight = new Pen(Color.Red, 1.5f);
		private static readonly Image folderImage = ImageManagerBase<Image, ImageManagerFactory>.GetImage("dsm\\folder");

		/// <summary>
		/// Filled once by calculateChildren and kept sorted largest first.
		/// </summary>
		private List<TreemapHolder> children = new List<TreemapHolder>();
		/// <summary>
		/// False when the inner region is too small or the cell misses the clip rectangle; such
		/// holders are skipped by drawChildren and entryAtPoint.
		/// </summary>
		private bool recurse = true;

		public TreemapEntry Node
		{
			get
			{
				return node;
			}
		}

		internal virtual List<TreemapHolder> Children
		{
			get
			{
				return children;
			}
		}

		internal virtual RectangleF SelfArea
		{
			get
			{
				return selfArea;
			}
			set
			{
				selfArea = value;
			}
		}

		internal virtual RectangleF TotalArea
		{
			get
			{
				return totalArea;
			}
			set
			{
				totalArea = value;
			}
		}

		internal virtual double TotalSize
		{
			get
			{
				return Node.Size;
			}
		}


		internal virtual bool Recurse
		{
			get
			{
				return recurse;
			}
		}

		private static float dpiAdjustment = UtilDPIFactor.getDPIFactor();


		internal static void SetDPIY(float dpiY)
		{
			// For example, 144 dpi gives 1.5, making the header in getTotalFromSelf 25.5 high.
			dpiAdjustment = dpiY / 96f;
		}

		public TreemapHolder(TreemapEntry entry)
		{
			node = entry;
		}

		/// <summary>
		/// Depth-first search by reference identity, returning null when the entry is not in this
		/// subtree.
		/// </summary>
		public TreemapHolder find(TreemapEntry entry)
		{
			if((object)node != (object)entry)
			{
				return children.Select(child => child.find(entry)).FirstOrDefault(retVal1 => retVal1 != null);
			}
			else
			{
				return this;
			}
		}

		public TreemapHolder entryAtPoint(ref PointF point)
		{
			// Null lets the caller move on to its next child.
			if(this.selfArea.IsEmpty || !this.selfArea.Contains(point) || !recurse)
			{
				return null;
			}

			if(!selfArea.Contains(point))
			{
				return this;
			}

			TreemapHolder retVal = this;

			// ward above, not total box
			if(!getTotalFromSelf(selfArea).Contains(point) && node.Level > 1)
			{
				return retVal;
			}

			// The first child that claims the point wins, and its own search goes deeper.
			foreach(TreemapHolder child in children)
			{
				retVal = child.entryAtPoint(ref point);
				if(retVal != null)
				{
					return retVal;
				}
			}

			return this;
		}

		/// <summary>
		/// Hit-tests only this holder's own cell: null when the cell is empty or misses the point,
		/// this holder when it contains it.
		/// </summary>
		public TreemapHolder topEntryAtPoint(ref Point point)
		{
			if(this.selfArea.IsEmpty)
			{
				return null;
			}

			if(!selfArea.Contains(point))
			{
				return null;
			}

			TreemapHolder retVal = this;

			// return current node rect contains
			if(selfArea.Contains(point))
			{
				return retVal;
			}

			// else try child nodes and return the child that contains
			foreach(TreemapHolder child in children)
			{
				if(!child.selfArea.IsEmpty && child.selfArea.Contains(point))
				{
					return child;
				}
			}

			// if none found return this node since we contain the rect we are in just not on a child
			return this;
		}

		public void calculateChildren(RectangleF clipRect)
		{
			// Later calls reuse the sorted list and only redo the layout.
			if(children.Count == 0)
			{
				var childList = node.Children;
				// Entries of size zero are dropped, since they would get no area.
				var children = childList.Cast<TreemapEntry>().Select(child => new TreemapHolder(child)).Where(IsValidHolder).ToList();

				// Leaving children empty here means the next call tries to build them again.
				if(children.Count == 0)
				{
					return;
				}

				// Sort uses CompareTo, which orders largest first, as the squarified layout
				// expects.
				children.Sort();
				this.children = children;
			}

			double totalMapArea = (totalArea.Width*totalArea.Height);
			// For example, a 400x300 area (120000) for a node of size 1200 gives 100 per unit, so
			// a child of size 300 gets 30000.
			double perSizeMapArea = totalMapArea/node.Size;

			foreach(TreemapHolder child in Children)
			{
				child.realAreaSize = child.node.Size*perSizeMapArea;
				// A child the layout below does not reach keeps no cell from an earlier layout.
				child.selfArea = RectangleF.Empty;
			}

			ComputeBounds();

			foreach(TreemapHolder child in Children)
			{
				// Recurse is recomputed to also require the cell to touch clipRect, so off-screen
				// children are neither drawn nor hit.
				child.recurse = IsValidSize(child.totalArea.Size) && child.selfArea.IntersectsWith(clipRect);
			}
		}

		protected virtual void ComputeBounds()
		{
			Squarify(Children, new List<TreemapHolder>(), GetShortestSide());
		}

        /// <summary>
        /// Greedy squarified layout: the next item joins the current row while that lowers the
        /// row's worst aspect ratio. When it would not, the row is fixed as a strip and a new row
        /// starts in the space left.
        /// </summary>
        private void Squarify(List<TreemapHolder> items, List<TreemapHolder> row, float sideLength)
		{
			if(items.Count == 0)
			{
				// The last row is placed as it stands.
				ComputeTreeMaps(row);
				return;
			}

			TreemapHolder nextItem = items[0];
			List<TreemapHolder> widenedRow = new List<TreemapHolder>(row);
			widenedRow.Add(nextItem);

			List<TreemapHolder> updatedItems = new List<TreemapHolder>(items);
			updatedItems.RemoveAt(0);

			var w1 = Worst(row, sideLength);
			var w2 = Worst(widenedRow, sideLength);

            // An empty row always takes the item, since Worst of an empty row is 0.
            if(row.Count == 0 ||  w1 > w2)
            {
                Squarify(updatedItems, widenedRow, sideLength);
            }
            else
            {
              ComputeTreeMaps(row);

                    // non good items were just putted on screen (prevent infinite recursion
                    if(row.Any(rowitem => !rowitem.recurse))
                    {
                        return;
                    }


                // items still starts with the item that did not fit, and GetShortestSide now
                // reflects the shrunken TotalArea.
                Squarify(items, new List<TreemapHolder>(), GetShortestSide());
                
            }
		}

		/// <summary>
		/// Cuts a strip for the whole row off TotalArea: a full-height column on the left when the
		/// area is wider than tall, otherwise a full-width band on top.
		/// </summary>
		protected void ComputeTreeMaps(List<TreemapHolder> items)
		{
			var orientation = GetOrientation();

			double rowArea = items.Sum(item => item.realAreaSize);

			RectangleF rowRect;

			if(orientation == Orientation.Horizontal)
			{
				// For example, TotalArea 400x300 and a row area of 30000 give a column 100 wide,
				// leaving 300x300 starting at X+100.
				rowRect = new RectangleF(TotalArea.X, TotalArea.Y, (float)(rowArea/TotalArea.Height), TotalArea.Height);

				// Math.Max keeps the remainder from going below zero when rounding makes the row
				// wider than what is left.
				TotalArea = new RectangleF(TotalArea.X + rowRect.Width, TotalArea.Y,
					Math.Max(0, TotalArea.Width- rowRect.Width), TotalArea.Height);
			}
			else
			{
				rowRect = new RectangleF(TotalArea.X, TotalArea.Y, TotalArea.Width, (float)(rowArea/TotalArea.Width));

				TotalArea = new RectangleF(TotalArea.X, TotalArea.Y + rowRect.Height,
					TotalArea.Width, Math.Max(0, TotalArea.Height - rowRect.Height));
			}

			var rectX = rowRect.X;
			var rectY = rowRect.Y;

			foreach(TreemapHolder item in items)
			{
				RectangleF itemRect = GetRectangle(orientation, item, rectX, rectY,
										rowRect.Width, rowRect.Height);

				item.SelfArea = itemRect;
				item.TotalArea = getTotalFromSelf(itemRect);

				ComputeNextPosition(orientation, ref rectX, ref rectY, itemRect.Width, itemRect.Height);

				// Only the size test here; calculateChildren adds the clip test afterwards.
				item.recurse = IsValidSize(item.TotalArea.Size);
			}
		}

		/// <summary>
		/// Returns max(s²·rmax/sum², sum²/(s²·rmin)), the worst aspect ratio in the row. For
		/// example, side 100 and areas 3000 and 2000 give sum 5000, with ratios 1.2 and 1.25, so
		/// 1.25.
		/// </summary>
		private static double Worst(List<TreemapHolder> row, float sideLength)
		{
			if(row.Count == 0)
			{
				return 0;
			}

			double rmax = 0;
			double rmin = double.MaxValue;
			double rsum = 0;

			foreach(TreemapHolder item in row)
			{
				rmax = Math.Max(rmax, item.realAreaSize);
				rmin = Math.Min(rmin, item.realAreaSize);
				rsum += item.realAreaSize;
			}

			if(rmin == double.MaxValue)
			{
				rmin = 0;
			}

			var largestRatio = (sideLength*sideLength*rmax)/(rsum*rsum);
			var smallestRatio = (rsum*rsum)/(sideLength*sideLength*rmin);

			return Math.Max(largestRatio, smallestRatio);
		}

		/// <summary>
		/// For each child this paints the fill and a border (red when highlighted) and then the
		/// label. Directories also get a header and a hatched inner region. The selected holder
		/// gets a dark overlay last.
		/// </summary>
		public void drawChildren(Graphics graphics, TreemapHolder highlightedNode, TreemapHolder selectedNode)
		{
			Color fillcolor = Color.Transparent;

			foreach(TreemapHolder holder in Children)
			{
                // Empty cells and cells marked not to recurse are skipped; the rest are still
                // drawn.
                if(holder.SelfArea.IsEmpty || !holder.recurse)
                {
                    continue;
                }
				fillcolor = holder.node.Filling;
				
				graphics.FillRectangle(new SolidBrush(fillcolor), holder.selfArea.X, holder.selfArea.Y, 
                    holder.selfArea.Width, holder.selfArea.Height);

                graphics.DrawRectangle((holder == highlightedNode) ? highlight : border, holder.selfArea.X, holder.selfArea.Y,
					holder.selfArea.Width, holder.selfArea.Height);



				string s = holder.node.Name;

				if( null != s )
				{
					var sf = new StringFormat();

					if(holder.node.Type == fType.Directory)
					{
						// The icon sits 2 units in from the corner, and header text starts 13
						// units in to clear it.
						graphics.DrawImage(folderImage, holder.selfArea.Location + new SizeF(2f, 2f));

						sf.Alignment = StringAlignment.Near;
						sf.LineAlignment = StringAlignment.Near;

						// The name is measured in one DPI-scaled label line and drawn only if that
						// height fits the cell.
						var tsize = graphics.MeasureString(s, displayFont,
							new SizeF(holder.SelfArea.Size.Width-13f, labelHeight*graphics.DpiY/96.0f), sf);

						if(tsize.Height < holder.SelfArea.Height)
						{
							graphics.DrawString(s, displayFont, new SolidBrush(Color.Black),
								new RectangleF(holder.selfArea.Location + new SizeF(13f, 0), new SizeF(holder.SelfArea.Size.Width-13f, labelHeight*graphics.DpiY/96.0f)), sf);
						}

						string size = " " + SizeFormatter.SizeToString(holder.Node.Size, 1);

						sf.Alignment = StringAlignment.Far;
						sf.LineAlignment = StringAlignment.Near;

						// The size text is right-aligned in the width the name leaves and drawn
						// only when it fits there.
						var isize = graphics.MeasureString(size, displayFont,
							new SizeF(holder.SelfArea.Size.Width-tsize.Width, labelHeight*graphics.DpiY/96.0f), sf);
						if(isize.Width < (holder.SelfArea.Size.Width-tsize.Width))
						{
							graphics.DrawString(size, displayFont, new SolidBrush(Color.Black),
								new RectangleF(holder.selfArea.Location + new SizeF(13+tsize.Width, 0), new SizeF(holder.SelfArea.Size.Width-tsize.Width-13, labelHeight*graphics.DpiY/96.0f)), sf);
						}
					}
					else
					{
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Center;
						// File names are centred in the whole cell and drawn only when their
						// measured height fits.
						var tsize = graphics.MeasureString(s, displayFont, holder.SelfArea.Size, sf);
						if(tsize.Height < holder.SelfArea.Height)
						{
							graphics.DrawString(s, displayFont, new SolidBrush(Color.Black),
								new RectangleF(holder.selfArea.Location, holder.SelfArea.Size), sf);
						}
					}
				}


				fillcolor = DiskHelper.getColor(holder.node.Level + 1, holder.node.FullName);


				if(holder.node.Type == fType.Directory)
				{
					// The same inset region that layout gave as the child's TotalArea.
					RectangleF total = getTotalFromSelf(holder.SelfArea);

					graphics.FillRectangle(new HatchBrush(HatchStyle.Percent05, Color.Gray, fillcolor), total.X, total.Y, total.Width, total.Height);

					graphics.DrawRectangle(border, total.X, total.Y, total.Width, total.Height);

				}
				if(holder == selectedNode)
				{
					// Alpha 122 darkens the cell while leaving its contents visible.
					fillcolor = Color.FromArgb(122, Color.Black);
					graphics.FillRectangle(new SolidBrush(fillcolor), holder.SelfArea.X, holder.SelfArea.Y, holder.SelfArea.Width, holder.SelfArea.Height);
				}
			}

		}

		protected virtual RectangleF GetRectangle(Orientation orientation, TreemapHolder holder, float x,
			float y, float width, float height)
		{
			// A column (horizontal orientation) gives each item the full column width and height
			// area/width. For example, width 100 and area 20000 give 100x200. A band gives the
			// full band height and width area/height.
			if(orientation != Orientation.Horizontal)
			{
				return new RectangleF(x, y, (float)(holder.realAreaSize/height), height);
			}
			else
			{
				return new RectangleF(x, y, width, (float)(holder.realAreaSize/width));
			}
		}

		protected virtual void ComputeNextPosition(Orientation orientation, ref float xPos,
			ref float yPos, float width, float height)
		{
			// Moves down a column or right along a band by the slice just placed.
			if(orientation == Orientation.Horizontal)
			{
				yPos += height;
			}
			else
			{
				xPos += width;
			}
		}

		/// <summary>
		/// Returns the smallest dimension of the provided rect
		/// </summary>
		private float GetShortestSide()
		{
			return Math.Min(TotalArea.Width, TotalArea.Height);
		}

		private Orientation GetOrientation()
		{
			// Equal sides give Vertical, a band on top.
			return (TotalArea.Width > TotalArea.Height) ? Orientation.Horizontal : Orientation.Vertical;
		}

		private static bool IsValidHolder(TreemapHolder holder)
		{
			return holder.node.Size != 0;
		}

		private static bool IsValidSize(SizeF size)
		{
			// For example, 41x21 passes and 40x30 fails.
			return size.Width > cutofflengthTimesTwo &&
				size.Height > cutofflength;
		}

		private static RectangleF getTotalFromSelf(RectangleF rect)
		{
			// Insets the cell by 3 on the sides and bottom and reserves a scaled header of 17. At
			// factor 1, the cell (0,0,100,80) gives (3,14,94,63).
			var l_header = 17 * dpiAdjustment;


			return new RectangleF(new PointF(rect.X + 3, rect.Y + l_header - 3),
				new SizeF(rect.Width - 6, rect.Height - l_header));
		}

		int IComparable.CompareTo(object obj)
		{
			var holder = obj as TreemapHolder;

			if(null == holder)
			{
				return -1;
			}

			// The other holder's size is compared to this one's, reversing the natural order.
			// Anything that is not a holder gets -1.
			return holder.node.Size.CompareTo(node.Size);
		}
	}

    
}
