using System;
using System.Drawing;
namespace JalvoLia.Drawing
{
    /// <summary>
    /// Tree Generator class.  Used to generate an entire decision tree
    /// or flow-chart that can be drawn in a .Net web application
    /// </summary>
    public class TreeGenerator : Shared, IDisposable
    {

        public TreeGenerator(int markerHeight, int markerWidth, int connectorWidth, int connectorHeight)
        {
            MarkerHeight = markerHeight;
            MarkerWidth = markerWidth;
            ConnectorHeight = connectorHeight;
            ConnectorWidth = connectorWidth;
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
            return (MaxCurrentX + ConnectorWidth);
        }
        /// <summary>
        /// Method that returns the necessary height of the image.  The height is determined
        /// by the maximum child node Y position plus its height.
        /// </summary>
        /// <returns>The image height.</returns>
        public int GetImageHeight()
        {
            return (MaxCurrentY + ConnectorHeight);
        }
        /// <summary>
        /// Method that generates the X and Y variables for each of the nodes in the tree.
        /// </summary>
        /// <param name="parentNode">The root node of the tree.</param>
        public void InitializeXYCoordinates(DataNode parentNode)
        {
            DataNode child;
            int j = 0;
            int valueX = 0;
            try
            {

                /*
                 * 1. Check if the parent node is the root.
                 * 1.a) Initialize the root node relative index.
                 * 1.b) Set the MaxCurrentY to 0.
                 * 1.c) Set the MaxCurrentX to 0.
                 * 2. Calculate the value of the X position of the parent node plus its connector width.
                 * 3. Determine if we have initialized the MaxCurrentX and the MaxCurrentY.
                 * 4. Check if the parent node draws a label.
                 * 4.a) Set the text size.
                 * 4.b) Reassign the MaxCurrentX position by adding the parent's X position to the
                 *      width of its text.
                 * 5. Loop through the parent node's child collections
                 * 5.a) Increment the MaxCurrentY position counter by the connector height.
                 * 5.b) Set the child variable to = to the indexed child node.
                 * 5.c) Compute the one-based position of the child node.
                 * 5.d) Assign the child node relative index.
                 * 5.e) Assign the child node X position to the parent's X position plus the connector width.
                 * 5.f) Assign the child node Y position to the MaxCurrentY position.
                 * 5.g) Recursively call this method again to traverse through the child node collection.
                 */
                if (parentNode.Parent == null)
                {
                    parentNode.RelativeIndex = "1";
                    this.MaxCurrentY = 0;
                    this.MaxCurrentX = 0;
                }
                valueX = parentNode.X + this.ConnectorWidth;
                // A zero counter is taken as unset, so a root with Y 0 leaves it at 0 and the
                // first child goes one connector height below.
                if (this.MaxCurrentY == 0) this.MaxCurrentY = parentNode.Y;
                if (this.MaxCurrentX == 0) this.MaxCurrentX = valueX;
                // Each level sits one connector width right of its parent; e.g. with width 24 a
                // grandchild of a root at X 0 sits at 48.
                if (valueX > this.MaxCurrentX) this.MaxCurrentX = valueX;
                if (parentNode.DrawText == true && parentNode.Text.Trim().Length > 0)
                {
                    this.SetTextSize(parentNode);
                    // Keeps the larger value, so a shorter node visited later cannot lower the
                    // recorded width.
                    this.MaxCurrentX = Math.Max(this.MaxCurrentX, valueX + parentNode.TextWidth);
                }
                for (int i = 0; i < parentNode.Nodes.Count; i++)
                {
                    // Every node in the tree takes one connector height of its own row, counted in
                    // pre-order, so descendants are placed before the next sibling.
                    this.MaxCurrentY = this.MaxCurrentY + this.ConnectorHeight;
                    child = parentNode.Nodes[i];
                    j = i + 1;
                    // Builds dotted one-based paths such as 1.2.3; the child's Parent must already
                    // be set or this throws.
                    child.RelativeIndex = child.Parent.RelativeIndex + "." + j.ToString();
                    child.X = valueX;
                    child.Y = this.MaxCurrentY;
                    this.InitializeXYCoordinates(child);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Method that draws the decision tree.  It calls several of the 
        /// methods located in the Shared base class to draw the nodes.
        /// </summary>
        /// <param name="g">The Graphics object that is being drawn to.</param>
        /// <param name="parentNode">The parent node of the tree.</param>
        public void DrawNodes(System.Drawing.Graphics g, DataNode parentNode)
        {
            try
            {

                /*
                 * 1. Call the DrawAngleConnector method passing in the Graphics object
                 *    and the parent node object.
                 * 2. Call the DrawMarker method passing in the Graphics object
                 *    and the parent node object.
                 * 3. Call the DrawText method passing in the Graphics object
                 *    and the parent node object.
                 * 4. Loop through the child collection of the parent and all of its children
                 *    by recursively calling this method again.
                 * 
                 */

                this.DrawAngleConnector(g, parentNode);
                this.DrawMarker(g, parentNode);
                this.DrawText(g, parentNode);
                for (int i = 0; i < parentNode.Nodes.Count; i++)
                {
                    this.DrawNodes(g, parentNode.Nodes[i]);
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}
