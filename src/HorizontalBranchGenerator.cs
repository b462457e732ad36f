using System;
using System.Drawing;

namespace JalvoLia.Drawing
{
    /// <summary>
    /// Horizontal Branch Generator class.  Used to generate a decision tree or flow-chart
    /// branch that is horizontally aligned in the center of the tree's image.
    /// </summary>
    public class HorizontalBranchGenerator : Shared, IDisposable
    {

        public HorizontalBranchGenerator(int markerHeight, int markerWidth, int connectorWidth, int connectorHeight)
        {
            MarkerHeight = markerHeight;
            MarkerWidth = markerWidth;
            ConnectorHeight = connectorHeight;
            ConnectorWidth = connectorWidth;
            // A tiny off-screen bitmap gives a Graphics used only to measure strings before the
            // real image size is known.
            dummy = new System.Drawing.Bitmap(5, 5, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            graphicFunctions = System.Drawing.Graphics.FromImage(dummy);
        }

        public void Dispose()
        {
            if (Disposed == true) return;
            graphicFunctions.Dispose();
            dummy.Dispose();
            Disposed = true;
        }

        /// <summary>
        /// Method that returns the necessary width of the image.  The width is determined
        /// by the maximum child node X position and the width of its text.
        /// </summary>
        /// <returns>The image width.</returns>
        public int GetImageWidth()
        {
            // Right edge of the widest child plus one connector width as margin.
            return (MaxCurrentX + ConnectorWidth);
        }
        /// <summary>
        /// Method that returns the necessary height of the image.  The height is determined
        /// by the maximum child node Y position plus its height.
        /// </summary>
        /// <returns>The image height.</returns>
        public int GetImageHeight()
        {
            // Bottom of the last child plus one connector height as margin.
            return (MaxCurrentY + ConnectorHeight);
        }
        /// <summary>
        /// Method that generates the X and Y variables for each of the nodes in the horizontal branch.
        /// </summary>
        /// <param name="parentNode">The parent node that is the root of the horizontal branch.</param>
        public void InitializeXYCoordinates(DataNode parentNode)
        {
            int currentX = 0;
            int yPixelSpace = 25;
            DataNode node = null;

            try
            {
                /*
                 * 1. Initialize the MaxCurrentY variable to be a pixel space value.  
                 * 2. Set the parent node X variable.
                 * 3. Set the parent node text width and height variables to be proportional to 
                 *    the width and height of the text string that it holds.
                 * 4. Re-adjust the parent node X position based on the parent node's text width plus a space value.
                 * 5. Loop through the child nodes of this node.
                 * 5.a) Set the X and Y variables of the child node.
                 * 5.b) Set the text height and width of the node.
                 * 5.c) Increment the MaxCurrentY pixel counter by the height of the child node and the yPixelSpace.
                 * 5.d) Determine the current child node's X position pixel space.
                 * 5.e) Re-adjust the MaxCurrentX pixel counter to make sure we have the maximum
                 *      width in pixels that are going to be drawn in the image.
                 * 6. Re-adjust the MaxCurrentY pixel count to subtract away the last Y pixelspace.
                 * 7. Set the parent node's Y pixel position.
                 
                 */

                MaxCurrentY = yPixelSpace;
                // MaxCurrentX starts at the left margin so an image is still sized when there are
                // no children.
                MaxCurrentX = 10;
                parentNode.X = 10;
                SetTextSize(parentNode);
                // The parent's X is moved past its own text plus 8 pixels; children are placed
                // from this moved value.
                parentNode.X = parentNode.X + parentNode.TextWidth + 8;
                for (int i = 0; i < parentNode.Nodes.Count; i++)
                {
                    node = parentNode.Nodes[i];
                    // Every child is indented 50 pixels past the parent's adjusted X, so all
                    // children share one column.
                    node.X = parentNode.X + 50;
                    node.Y = MaxCurrentY;
                    SetTextSize(node);
                    // Children are stacked top to bottom, each taking its text height plus 25
                    // pixels of gap; e.g. two 16-pixel children from Y 25 land at 25 and 66,
                    // ending at 107.
                    MaxCurrentY = node.TextHeight + MaxCurrentY + yPixelSpace;
                    currentX = node.X + node.TextWidth;
                    if (currentX > MaxCurrentX) MaxCurrentX = currentX;
                }
                // Removes the trailing gap added after the last child, so the example ends at 82.
                MaxCurrentY = MaxCurrentY - yPixelSpace;
                // The parent sits halfway down the stack of children, which centres the branch
                // vertically.
                parentNode.Y = MaxCurrentY / 2;

            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Method that draws the horizontal tree branch.  It calls several of the 
        /// methods located in the Shared base class to draw the nodes.
        /// </summary>
        /// <param name="g">The Graphics object that is being drawn to.</param>
        /// <param name="rootNode">The root node of the tree.</param>
        /// <param name="parentNode">The parent node of this branch.</param>
        public void DrawNodes(System.Drawing.Graphics g, DataNode rootNode, DataNode parentNode)
        {
            int parentMarkerCenterX = 0;
            int parentMarkerCenterY = 0;

            try
            {

                /*
                 * 1. Set the parent node X variable to be the X coordinate pixel
                 *    where we want to start drawing.
                 * 2. Set the IsParent flag to true.
                 * 3. Call the DrawText method to draw the parent node next to its marker.
                 * 4. Calculate the marker center position from which the line connectors start.
                 * 5. Loop through the child nodes of the parent and draw each one of its 
                 *    line connectors and its rounded rectangle.
                 */

                parentNode.X = 5;
                parentNode.IsParent = true;
                this.DrawText(g, parentNode);
                parentMarkerCenterX = parentNode.X + parentNode.TextWidth + 8;
                // The marker is centred on the parent's Y by starting half a marker height above
                // it.
                parentMarkerCenterY = parentNode.Y - (MarkerHeight / 2);
                parentMarkerCenterX = GetMarkerCenterX(parentMarkerCenterX);
                parentMarkerCenterY = GetMarkerCenterY(parentMarkerCenterY);
                for (int i = 0; i < parentNode.Nodes.Count; i++)
                {
                    DrawLineConnector(g, parentNode.Nodes[i], parentMarkerCenterX, parentMarkerCenterY);
                    DrawRoundedRectangle(g, parentNode.Nodes[i]);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
