using System;
using System.Drawing;
using System.Drawing.Imaging;
using JalvoLia.Drawing;

// Builds a small decision tree, draws it whole into tree.png and the root's branch into
// branch.png, then finds one node by its unique ID and one by a point on the image.
var font = new Font(FontFamily.GenericSansSerif, 10);
var icon = new Bitmap(16, 16);
using (var g = Graphics.FromImage(icon)) g.Clear(Color.SteelBlue);

DataNode MakeNode(string id, string text, string name) =>
    new DataNode { UniqueID = id, Text = text, TextFont = font, DrawText = true, Image = icon, Name = name };

// A node with no Name draws its image beside its text instead.
var root = MakeNode("root", "Q1", "House?");
var yes = MakeNode("yes", "Yes", null);
var no = MakeNode("no", "No", null);
var bank = MakeNode("bank", "Bank", null);
yes.imageSize = no.imageSize = bank.imageSize = 16;
root.Nodes.Add(yes);
root.Nodes.Add(no);
yes.Nodes.Add(bank);

var tree = new TreeGenerator(10, 10, 24, 24);
tree.InitializeXYCoordinates(root);
Draw("tree.png", tree.GetImageWidth(), tree.GetImageHeight(), g => tree.DrawNodes(g, root));

var branch = new HorizontalBranchGenerator(10, 10, 24, 24);
branch.InitializeXYCoordinates(root);
Draw("branch.png", branch.GetImageWidth(), branch.GetImageHeight(), g => branch.DrawNodes(g, root, root));

DataNode byID = root.GetDataNodeByUniqueID(root, "bank");
Console.WriteLine($"By unique ID 'bank': {byID.Text} ({byID.RelativeIndex})");
DataNode byPosition = root.GetDataNodeByPosition(root, no.X + 2, no.Y + 2);
Console.WriteLine($"At ({no.X + 2}, {no.Y + 2}): {byPosition.Text}");

tree.Dispose();
branch.Dispose();

static void Draw(string file, int width, int height, Action<Graphics> draw)
{
    using var bitmap = new Bitmap(width, height);
    using (var g = Graphics.FromImage(bitmap))
    {
        g.Clear(Color.White);
        draw(g);
    }
    bitmap.Save(file, ImageFormat.Png);
    Console.WriteLine($"Wrote {file} ({width} x {height})");
}
