using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace JalvoLia.Drawing
{
    /// <summary>
    /// This class contains methods that the TreeGenerator and the
    /// HorizontalBranchGenerator classes need to create .Net-drawn
    /// decision trees or flow-charts.
    /// </summary>
    public class Shared
    {
        #region Protected Member Variables

        protected int MaxCurrentX = 0;
        protected int MaxCurrentY = 0;
        protected int MarkerHeight = 10;
        protected int MarkerWidth = 10;
        protected int ConnectorWidth = 24;
        protected int ConnectorHeight = 24;
        protected Bitmap dummy;
        protected Graphics graphicFunctions;
        protected bool Disposed;

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the marker center X position.
        /// </summary>
        /// <param name="position">The initial position.</param>
        /// <returns>The X pixel position of the center of the node's marker</returns>
        public int GetMarkerCenterX(int position)
        {
            // Halves with truncation, so an odd width of 11 adds 5.
            return (position + (int)(MarkerWidth * .50));
        }
        /// <summary>
        /// Gets the marker center Y position.
        /// </summary>
        /// <param name="position">The initial position.</param>
        /// <returns>The Y pixel position of the center of the node's marker</returns>
        public int GetMarkerCenterY(int position)
        {
            return (position + (int)(MarkerHeight * .50));
        }
        /// <summary>
        /// Method that draws a line connector between a child node and its parent node.
        /// </summary>
        /// <param name="g">The Graphics object of the tree.</param>
        /// <param name="node">The node for which a line connection is going to be drawn.</param>
        /// <param name="parentPositionX">The x pixel position of the parent node's marker.</param>
        /// <param name="parentPositionY">The y pixel position of the parent node's marker.</param>
        public void DrawLineConnector(System.Drawing.Graphics g, DataNode node, int parentPositionX, int parentPositionY)
        {
            float x1;
            float y1;
            float x2 = 0;
            float y2 = 0;

            try
            {
                // Root nodes have no incoming connector.
                if (node.Parent == null) return;
                x1 = parentPositionX;
                y1 = parentPositionY;
                x2 = GetMarkerCenterX(node.X);
                y2 = GetMarkerCenterY(node.Y);
                // The start point is moved down by half a marker height from the given parent
                // marker centre.
                y1 = y1 + (float)(this.MarkerHeight * .50);
                PointF point1 = new PointF(x1, y1);
                PointF point2 = new PointF(x2, y2);
                PointF[] points = {point1, point2};
                Pen p = new Pen(node.LineColor, node.LineThickness);
                p.DashStyle = node.LineDashStyle;
                g.DrawLines(p, points);
                p.Dispose();
                points = null;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Method that draws an angle-shaped line connector between the child and parent nodes.
        /// </summary>
        /// <param name="g">The Graphics object of the tree</param>
        /// <param name="node">The child node of a xy pixel position of its parent.</param>
        public void DrawAngleConnector(System.Drawing.Graphics g, DataNode node)
        {
            float x1 = 0;
            float y1 = 0;
            float x2 = 0;
            float y2 = 0;
            float x3 = 0;
            float y3 = 0;

            try
            {
                if (node.Parent == null) return;
                x1 = GetMarkerCenterX(node.Parent.X);
                y1 = GetMarkerCenterY(node.Parent.Y);
                // The elbow shares the parent's marker X and the child's marker Y, giving a
                // vertical then horizontal line.
                x2 = GetMarkerCenterX(node.Parent.X);
                y2 = GetMarkerCenterY(node.Y);
                x3 = GetMarkerCenterX(node.X);
                y3 = GetMarkerCenterY(node.Y);
                // The vertical run starts half a marker height below the parent's marker centre.
                y1 = y1 + (float)(this.MarkerHeight * .50);

                PointF point1 = new PointF(x1, y1);
                PointF point2 = new PointF(x2, y2);
                PointF point3 = new PointF(x3, y3);
                PointF[] points = {point1, point2, point3};
                Pen p = new Pen(node.LineColor, node.LineThickness);
                p.DashStyle = node.LineDashStyle;
                g.DrawLines(p, points);
                p.Dispose();
                points = null;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Method that draws the marker for a tree node.  
        /// </summary>
        /// <param name="g">The Graphics object of the tree.</param>
        /// <param name="node">The tree node that contains the marker text and its x and y positions.</param>
        public void DrawMarker(System.Drawing.Graphics g, DataNode node)
        {
            float markerCenterX = 0;
            float markerCenterY = 0;
            try
            {
                // Nodes without an image draw no marker text at all.
                if (node.Image == null) return;

                SolidBrush textBrush = new SolidBrush(Color.DarkBlue);
                StringFormat textFormat = new StringFormat();

                textFormat.Alignment = StringAlignment.Near;
                textFormat.Trimming = StringTrimming.EllipsisCharacter;
                textFormat.LineAlignment = StringAlignment.Center;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                markerCenterX = GetMarkerCenterX(node.X);
                markerCenterY = GetMarkerCenterY(node.Y);
                markerCenterX = markerCenterX - 0.5f;
                g.DrawString(node.Text, node.TextFont, textBrush, markerCenterX, markerCenterY, textFormat);
                textBrush.Dispose();
                textFormat.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Method that draws the label text next to the counterpart tree node's marker.
        /// </summary>
        /// <param name="g">The Graphics object of the tree.</param>
        /// <param name="node">The tree node that contains the label text and its x and y positions.</param>
        public void DrawText(System.Drawing.Graphics g, DataNode node)
        {
            int markerCenterX = 0;
            int markerCenterY = 0;

            try
            {
                // Nodes without an image draw neither the image nor the name.
                if (node.Image == null) return;
                SolidBrush textBrush = new SolidBrush(node.TextColor);
                StringFormat textFormat = new StringFormat();
                textFormat.Alignment = StringAlignment.Near;
                textFormat.Trimming = StringTrimming.EllipsisCharacter;
                textFormat.LineAlignment = StringAlignment.Center;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                markerCenterX = GetMarkerCenterX(node.X);
                markerCenterY = GetMarkerCenterY(node.Y);
                // Nodes with text have their image or name pushed 37 pixels right of the marker
                // centre; nodes without text are pulled 20 pixels left.
                markerCenterX = node.Text.Length != 0
                     ? markerCenterX  + 37
                     : markerCenterX  - 20;
                markerCenterY = markerCenterY - 20;
                // A null Name means the image is drawn; any non-null Name, even empty, draws the
                // name instead.
                if (node.Name == null)
                {
                    g.DrawImage(node.Image, new Rectangle(markerCenterX, markerCenterY, node.imageSize, node.imageSize));
                }
                else
                {
                   
                    // Adding 20 back cancels the upward shift above, so the name stays centred on
                    // the marker's Y.
                    g.DrawString(node.Name, node.TextFont, textBrush, markerCenterX + 8, markerCenterY + 20, textFormat);
                }
                textBrush.Dispose();
                textFormat.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Method that draws a rounded rectangle with a shadow.
        /// </summary>
        /// <param name="g">The Graphics object of the tree.</param>
        /// <param name="node">The tree node that contains the label text and its x and y positions.</param>
        public void DrawRoundedRectangle(System.Drawing.Graphics g, DataNode node)
        {
            SolidBrush fillBrush;
            Size roundSize = new Size(10, 10);
            int x = node.X;
            int y = node.Y;
            int width = node.TextWidth;
            int height = node.TextHeight;
            // The right and bottom corner arcs start at the right and bottom edges.
            int right = x + width;
            int bottom = y + height;
            float sweepAngle = 90;

            try
            {
                // The back colour fills the exact text box before the white rounded shape is laid
                // over it.
                Rectangle bgRect = new Rectangle(x, y, width, height);
                SolidBrush bgBrush = new SolidBrush(node.BackColor);
                g.FillRectangle(bgBrush, bgRect);
                bgBrush.Dispose();

                Rectangle upperLeftCorner = new Rectangle(x, y, roundSize.Width, roundSize.Height);
                Rectangle upperRightCorner = new Rectangle(right, y, roundSize.Width, roundSize.Height);
                Rectangle bottomLeftCorner = new Rectangle(x, bottom, roundSize.Width, roundSize.Height);
                Rectangle bottomRightCorner = new Rectangle(right, bottom, roundSize.Width, roundSize.Height);
                // The middle rectangle starts half a corner down and is one corner wider than the
                // text, joining the four arcs into one outline.
                Rectangle secondRect = new Rectangle(x, y + roundSize.Height / 2, width + roundSize.Width, height);
                GraphicsPath gPath = new GraphicsPath();
                gPath.AddArc(upperLeftCorner, 180, sweepAngle);
                gPath.AddArc(upperRightCorner, 270, sweepAngle);
                gPath.AddRectangle(secondRect);
                gPath.AddArc(bottomLeftCorner, 90, sweepAngle);
                gPath.AddArc(bottomRightCorner, 360, sweepAngle);

                Color ShadowColor = Color.White;
                fillBrush = new SolidBrush(ShadowColor);

                gPath.CloseAllFigures();
                g.FillPath(fillBrush, gPath);
                fillBrush.Dispose();

                Pen borderPen = new Pen(node.BorderColor, 1);
               
                Pen ShadowPen = new Pen(ShadowColor, 1);
                g.DrawPath(borderPen, gPath);
                // White lines over the middle rectangle's top and bottom edges hide those edges,
                // leaving the arcs visible as rounded corners.
                g.DrawLine(ShadowPen, secondRect.Left + 1, secondRect.Top, (secondRect.Width + (x - 1)), secondRect.Top);
                g.DrawLine(ShadowPen, secondRect.Left + 1, secondRect.Bottom, (secondRect.Width + (x - 1)), secondRect.Bottom);
                ShadowPen.Dispose();
                borderPen.Dispose();
                gPath.Dispose();


                SolidBrush textBrush = new SolidBrush(node.TextColor);
                StringFormat textFormat = new StringFormat();
                textFormat.Alignment = StringAlignment.Center;
                textFormat.Trimming = StringTrimming.EllipsisCharacter;
                textFormat.LineAlignment = StringAlignment.Center;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
               
                // Text is centred in the middle rectangle, so it shifts down by half a corner size
                // from the node's Y.
                g.DrawString(node.Text, node.TextFont, textBrush, secondRect, textFormat);
                textBrush.Dispose();
                textFormat.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Recursive method that resets all the xy positions of the child
        /// nodes of root node being passed in.
        /// </summary>
        public void ResetTreeXAndYPositions(DataNode node)
        {
            try
            {
                node.X = 0;
                node.Y = 0;
                // Clearing IsParent as well lets a tree be laid out again from a clean state.
                node.IsParent = false;
                for (int i = 0; i < node.Nodes.Count; i++)
                    ResetTreeXAndYPositions(node.Nodes[i]);
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Method that sets the width and height variables of the
        /// tree node passed in proportional to the length and 
        /// the width of its text variable.
        /// </summary>
        /// <param name="node">The tree node.</param>
        public void SetTextSize(DataNode node)
        {
            try
            {
                node.TextWidth = 0;
                node.TextHeight = 0;
                // Nodes that do not draw text, or whose text is blank, keep a 0 by 0 size, which
                // layout and hit-testing both rely on.
                if (node.DrawText == true && node.Text.Trim().Length > 0)
                {
                    // Measures with the off-screen Graphics, so sizes come from this generator's
                    // dummy bitmap rather than the target image.
                    SizeF size = graphicFunctions.MeasureString(node.Text, node.TextFont);
                    // Truncates the measured float size, so a width of 52.9 becomes 52.
                    node.TextWidth = (int)size.Width;
                    node.TextHeight = (int)size.Height;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
