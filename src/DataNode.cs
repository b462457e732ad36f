using System;
using System.Drawing.Drawing2D;
using System.Drawing;



namespace JalvoLia.Drawing
{
    /// <summary>
    /// Class used as a node in the TreeGenerator class.
    /// It holds all the pieces of information needed to
    /// create a .Net-drawn decision tree or flow-chart in a C# web application.
    /// </summary>
    [Serializable()]
    public class DataNode
    {
        public string Name;
        private DataNode ReturnNode;
        private bool StopRecursion;

        /// <summary>
        /// Constructor to initalize the collection of child nodes.
        /// </summary>
        public DataNode()
        {
            // The collection is created with this node as owner, so it is never null on a new
            // node.
            mNodes = new DataNodeCollection(this);

        }
        private string mRelativeIndex = "";
        public string RelativeIndex
        {
            get { return mRelativeIndex; }
            set { mRelativeIndex = value; }
        }

        private DataNodeCollection mNodes;
        public DataNodeCollection Nodes
        {
            get { return mNodes; }
            set { mNodes = value; }
        }

        private DataNode mParent;
        public DataNode Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }
        private Color mBackColor = Color.Black;
        public Color BackColor
        {
            get { return mBackColor; }
            set { mBackColor = value; }
        }
        private Color mBorderColor = Color.Black;
        public Color BorderColor
        {

            get { return mBorderColor; }
            set { mBorderColor = value; }
        }
        private Color mTextColor = Color.Black;
        public Color TextColor
        {

            get { return mTextColor; }
            set { mTextColor = value; }
        }
        private Color mMarkerColor = Color.Black;
        public Color MarkerColor
        {

            get { return mMarkerColor; }
            set { mMarkerColor = value; }
        }
        private Color mLineColor = Color.Black;
        public Color LineColor
        {

            get { return mLineColor; }
            set { mLineColor = value; }
        }
        private int mLineThickness = 1;
        public int LineThickness
        {

            get { return mLineThickness; }
            set { mLineThickness = value; }
        }
        private DashStyle mLineDashStyle = DashStyle.DashDot;
        public DashStyle LineDashStyle
        {

            get { return mLineDashStyle; }
            set { mLineDashStyle = value; }
        }
        private Font mTextFont;
        public Font TextFont
        {
            get { return mTextFont; }
            set { mTextFont = value; }
        }
        private bool mDrawText;
        public bool DrawText
        {
            get { return mDrawText; }
            set { mDrawText = value; }
        }
        private bool mIsParent;
        public bool IsParent
        {
            get { return mIsParent; }
            set { mIsParent = value; }
        }
        private string mUniqueID = "";
        public string UniqueID
        {

            get { return mUniqueID; }
            set { mUniqueID = value; }
        }
        private string mText = "";
        public string Text
        {

            get { return mText; }
            set { mText = value; }
        }
        /// <summary>
        /// Side length in pixels used when DrawText paints the node's image instead of its name.
        /// </summary>
        public int imageSize = 80;
        private System.Drawing.Image mImage;
        public System.Drawing.Image Image
        {
            get { return mImage; }
            set { mImage = value; }
        }
        private int mX;
        public int X
        {
            get { return mX; }
            set { mX = value; }
        }
        private int mY;
        public int Y
        {
            get { return mY; }
            set { mY = value; }
        }
        private int mTextWidth;
        public int TextWidth
        {
            get { return mTextWidth; }
            set { mTextWidth = value; }
        }
        private int mTextHeight;
        public int TextHeight
        {
            get { return mTextHeight; }
            set { mTextHeight = value; }
        }
        private int mConnectorAngle = 90;
        public int ConnectorAngle
        {
            get { return mConnectorAngle; }
            set { mConnectorAngle = value; }
        }
        /// <summary>
        /// Recursive method that gets the first DataNode in the tree
        /// that has the specified unique ID.
        /// </summary>
        /// <param name="node">The tree node to begin searching.</param>
        /// <param name="uniqueID">The unique ID of the node to search for.</param>
        /// <returns>The node in the tree that contains the unique ID.</returns>
        public DataNode GetDataNodeByUniqueID(DataNode node, string uniqueID)
        {
            try
            {
               
                // The search state lives in fields on this instance, not on the node passed in, so
                // two searches must not run on the same instance at once.
                StopRecursion = false;
                ReturnNode = null;
                // The recursion leaves its result in ReturnNode; null here means no node in the
                // subtree had the ID.
                GetDataNodeByKey(node, uniqueID);
                if (ReturnNode != null)
                    return ReturnNode;
                return null;
               
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Cleared again in finally so a search that throws does not leave later searches
                // stopped before they begin.
                StopRecursion = false;
            }

        }
        /// <summary>
        /// Recursive method that gets the first DataNode in the tree
        /// that has the specified x and y coordinates in the image.
        /// </summary>
        /// <param name="node">The tree node to begin searching.</param>
        /// <param name="x">x coordinate.</param>
        /// <param name="y">y coordinate.</param>
        /// <returns>The node in the tree that contains the xy coordinates in the image.</returns>
        public DataNode GetDataNodeByPosition(DataNode node, int x, int y)
        {
            try
            {
                // Cleared first because a previous hit leaves StopRecursion true, which would end
                // this search at once.
                StopRecursion = false;
                ReturnNode = null;
                GetDataNodeByXAndY(node, x, y);
                if (ReturnNode != null)
                    return ReturnNode;
                return null;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                StopRecursion = false;
            }
        }

        /// <summary>
        /// Recursive method that searches the tree to get the first node
        /// that contains the unique ID.  This method sets the ReturnNode
        /// privated member in order to return back the found node.
        /// </summary>
        /// <param name="node">The tree node to begin searching.</param>
        /// <param name="uniqueID">The unique ID of the node that is being searched for.</param>
        private void GetDataNodeByKey(DataNode node, string uniqueID)
        {
            try
            {
                // Once a match is found, every pending sibling and ancestor call returns here, so
                // the first match in depth-first, pre-order order wins.
                if (StopRecursion == true) return;

                // Plain string comparison, case-sensitive; a node with an empty UniqueID matches
                // an empty search ID.
                if (node.UniqueID == uniqueID)
                {
                    this.ReturnNode = node;
                    this.StopRecursion = true;
                    return;
                }
                // Children are searched in collection order, so a parent is always tested before
                // its descendants.
                for (int i = 0; i < node.Nodes.Count; i++)
                GetDataNodeByKey(node.Nodes[i], uniqueID);

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Recursive method that searches the tree to get the first node
        /// that contains the x and y coordinates.  This method sets the ReturnNode
        /// privated member in order to return back the found node.
        /// </summary>
        /// <param name="node">The tree node to begin searching.</param>
        /// <param name="x">x coordinate.</param>
        /// <param name="y">y coordinate.</param>
        private void GetDataNodeByXAndY(DataNode node, int x, int y)
        {
            try
            {
                // Same early exit as the ID search: the first node in pre-order whose box holds
                // the point is kept.
                if (StopRecursion == true) return;
                // The hit box is the measured text box from X,Y, with both edges inclusive; a node
                // with no drawn text has zero width and height and only matches its exact corner
                // point.
                int right = node.X + node.TextWidth;
                int bottom = node.Y + node.TextHeight;
                if (x >= node.X && x <= right && y >= node.Y && y <= bottom)
                {
                    this.ReturnNode = node;
                    this.StopRecursion = true;
                    return;
                }


                for (int i = 0; i < node.Nodes.Count; i++)
                GetDataNodeByXAndY(node.Nodes[i], x, y);
                
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
