/*
 * xUnit tests that build small DataNode trees, lay them out with TreeGenerator or
 * HorizontalBranchGenerator, and check the resulting coordinates, relative indexes, image sizes
 * and node lookups. Every node gets the same shared font and icon, so Measure can compute expected
 * text sizes with that same font. Ink draws into a white bitmap and counts changed pixels, which
 * tells whether anything was drawn at all. The layout tests call InitializeXYCoordinates before
 * reading positions, indexes or image sizes.
 */
using System;
using System.Drawing;
using JalvoLia.Drawing;
using Xunit;

namespace JalvoLia.Drawing.Tests
{
    public class DrawingTests
    {
        private static readonly Font TextFont = new Font(FontFamily.GenericSansSerif, 10);
        private static readonly Bitmap Icon = new Bitmap(8, 8);

        /// <summary>
        /// Defaults give every node a label, a name and the shared icon with DrawText on; tests
        /// change only the field they probe.
        /// </summary>
        private static DataNode Node(string id, string text = "label", string name = "name") =>
            new DataNode { UniqueID = id, Text = text, TextFont = TextFont, DrawText = true, Image = Icon, Name = name };

        // root(1) -> a(1.1) -> a1(1.1.1), a2(1.1.2); b(1.2)
        private static DataNode SampleTree()
        {
            var root = Node("root");
            var a = Node("a");
            root.Nodes.Add(a);
            a.Nodes.Add(Node("a1"));
            a.Nodes.Add(Node("a2"));
            root.Nodes.Add(Node("b"));
            return root;
        }

        private static SizeF Measure(string text)
        {
            // A throwaway bitmap supplies a Graphics, so expected sizes come from the same font
            // the nodes carry.
            using var bitmap = new Bitmap(5, 5, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using var g = Graphics.FromImage(bitmap);
            return g.MeasureString(text, TextFont);
        }

        // Draws onto a white bitmap and counts the pixels that are no longer white.
        private static int Ink(int width, int height, Action<Graphics> draw)
        {
            using var bitmap = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                draw(g);
            }
            // Pixels are compared as ARGB integers because Color equality also compares whether a
            // colour is named, and GetPixel never returns the named White.
            int ink = 0;
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) ink++;
            return ink;
        }

        [Fact]
        public void BuildingATreeSetsParentsAndKeepsOrder()
        {
            var root = Node("root");
            var a = Node("a");
            var b = Node("b");
            root.Nodes.Add(a);
            root.Nodes.Add(b);
            Assert.Same(root, a.Parent);
            Assert.Same(b, root.Nodes[1]);

            root.Nodes.Remove(a);
            Assert.Same(b, Assert.Single(root.Nodes));

            // A tree, its child collections included, can be stored and read back.
            var stream = new System.IO.MemoryStream();
#pragma warning disable SYSLIB0011
            // BinaryFormatter is marked obsolete, so its warning is switched off around this round
            // trip only.
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Serialize(stream, SampleTree());
            stream.Position = 0;
            var copy = (DataNode)formatter.Deserialize(stream);
#pragma warning restore SYSLIB0011
            // The copy's a2 must point back to the copy's own a, so the parent links survive
            // deserialisation.
            Assert.Same(copy.Nodes[0], copy.Nodes[0].Nodes[1].Parent);
            Assert.Equal("a2", copy.Nodes[0].Nodes[1].UniqueID);
        }

        [Fact]
        public void ReplacingAChildSetsItsParentSoTheTreeLaysOut()
        {
            var root = SampleTree();
            var replacement = Node("c");
            // Assigning through the indexer, not only Add, must set Parent; layout then gives the
            // replacement index 1.1 as the first child.
            root.Nodes[0] = replacement;
            Assert.Same(root, replacement.Parent);

            using var generator = new TreeGenerator(10, 10, 24, 24);
            generator.InitializeXYCoordinates(root);
            Assert.Equal("1.1", replacement.RelativeIndex);
        }

        [Fact]
        public void TreeLaysOutInPreOrderAndDraws()
        {
            var root = SampleTree();
            var a = root.Nodes[0];
            var a2 = a.Nodes[1];
            var b = root.Nodes[1];
            using var generator = new TreeGenerator(10, 10, 24, 24);
            generator.InitializeXYCoordinates(root);

            // Layout is expected in pre-order with one 24-pixel row per node: a at 24, a1 at 48,
            // a2 at 72, b at 96, while X grows 24 per level of depth.
            Assert.Equal((24, 24), (a.X, a.Y));
            Assert.Equal((48, 72), (a2.X, a2.Y));
            Assert.Equal((24, 96), (b.X, b.Y));
            Assert.Equal("1.1.2", a2.RelativeIndex);
            // The height is the last row's Y, 96, plus the 24 margin.
            Assert.Equal(96 + 24, generator.GetImageHeight());

            Assert.True(Ink(generator.GetImageWidth(), generator.GetImageHeight(), g => generator.DrawNodes(g, root)) > 0);
        }

        [Fact]
        public void TreeImageIsAsWideAsItsWidestLabel()
        {
            var root = Node("root", "A very long root label that is wide");
            root.Nodes.Add(Node("x", "x"));
            using var generator = new TreeGenerator(10, 10, 24, 24);
            generator.InitializeXYCoordinates(root);

            // The width is a 24 indent, plus the widest label measured with the same font, plus
            // the 24 margin; the short child label never decides it.
            Assert.Equal(24 + (int)Measure(root.Text).Width + 24, generator.GetImageWidth());
        }

        [Fact]
        public void BranchStacksChildrenBesideCentredParentAndDraws()
        {
            var root = SampleTree();
            var a = root.Nodes[0];
            var b = root.Nodes[1];
            using var generator = new HorizontalBranchGenerator(10, 10, 24, 24);
            generator.InitializeXYCoordinates(root);

            var size = Measure("label");
            // Both children share one X to the right of the root's label; the first sits at Y 25
            // and each next one a text height plus 25 lower. With a label height of 15, bottom is
            // 80 and the root's Y is 40.
            int childX = 10 + (int)size.Width + 8 + 50;
            int bottom = 25 + 2 * (int)size.Height + 25;
            Assert.Equal((childX, 25), (a.X, a.Y));
            Assert.Equal((childX, 25 + (int)size.Height + 25), (b.X, b.Y));
            Assert.Equal(bottom / 2, root.Y);
            Assert.Equal(childX + (int)size.Width + 24, generator.GetImageWidth());
            Assert.Equal(bottom + 24, generator.GetImageHeight());

            Assert.True(Ink(generator.GetImageWidth(), generator.GetImageHeight(), g => generator.DrawNodes(g, root, root)) > 0);
        }

        [Fact]
        public void FindsTheFirstNodeByUniqueIDInPreOrder()
        {
            var root = SampleTree();
            // With a2 duplicated on b, the pre-order search must reach a's child first; an ID that
            // is absent yields null.
            root.Nodes[1].UniqueID = "a2";

            Assert.Same(root.Nodes[0].Nodes[1], root.GetDataNodeByUniqueID(root, "a2"));
            Assert.Null(root.GetDataNodeByUniqueID(root, "missing"));
        }

        [Fact]
        public void FindsTheNodeWhoseBoxHoldsAPoint()
        {
            var root = SampleTree();
            var a1 = root.Nodes[0].Nodes[0];
            using var generator = new TreeGenerator(10, 10, 24, 24);
            generator.InitializeXYCoordinates(root);

            // The bottom-right corner of a1's text box still counts as a hit, so the box edges are
            // inclusive.
            Assert.Same(a1, root.GetDataNodeByPosition(root, a1.X + a1.TextWidth, a1.Y + a1.TextHeight));
            Assert.Null(root.GetDataNodeByPosition(root, 1000, 1000));
        }

        [Fact]
        public void ResetClearsPositionsAndParentFlags()
        {
            var root = SampleTree();
            var a2 = root.Nodes[0].Nodes[1];
            using var generator = new TreeGenerator(10, 10, 24, 24);
            generator.InitializeXYCoordinates(root);
            // IsParent is set by hand so the test can show that the reset clears it, as well as
            // zeroing positions deeper in the tree.
            root.IsParent = true;

            generator.ResetTreeXAndYPositions(root);

            Assert.False(root.IsParent);
            Assert.Equal((0, 0), (a2.X, a2.Y));
        }

        [Fact]
        public void SetTextSizeGivesNoSizeForBlankTextOrNoDrawText()
        {
            using var generator = new TreeGenerator(10, 10, 24, 24);
            var blank = Node("blank", "   ");
            var hidden = Node("hidden");
            hidden.DrawText = false;
            // A nonzero width is preset to show that SetTextSize overwrites it with zero rather
            // than leaving it unchanged.
            hidden.TextWidth = 5;
            foreach (var node in new[] { blank, hidden })
            {
                generator.SetTextSize(node);
                Assert.Equal((0, 0), (node.TextWidth, node.TextHeight));
            }
        }

        [Fact]
        public void NodeWithoutImageDrawsNoTextOrMarker()
        {
            var node = Node("plain");
            node.Image = null;
            using var generator = new TreeGenerator(10, 10, 24, 24);

            // Even with DrawText on, a node with no image is expected to leave the bitmap
            // untouched.
            Assert.Equal(0, Ink(100, 40, g => { generator.DrawText(g, node); generator.DrawMarker(g, node); }));
        }
    }
}
