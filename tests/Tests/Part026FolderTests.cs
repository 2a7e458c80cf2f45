using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VelmeTro.Framework;
using VelmeTro.GUI;
using Xunit;

namespace VelmeTro.Tests
{
    public class Part026FolderTests
    {
        [Fact]
        public void FolderTreeOpensTheDriveAndSelectsTheFolderItIsSentTo()
        {
            string desktop = Path.Combine(Path.GetTempPath(), "h026go" + Guid.NewGuid().ToString("N"));
            string target = Directory.CreateDirectory(Path.Combine(desktop, "Target")).FullName;
            string oldDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
            try
            {
                using (var form = new Form())
                {
                    var folders = new FolderViewControl { Dock = DockStyle.Fill };
                    form.Controls.Add(folders);
                    form.Show();
                    folders.InitialiseFolderTree();
                    var tree = (RALVONOTreeView)folders.Controls[0];
                    for (DateTime end = DateTime.Now.AddSeconds(20); !tree.Enabled && DateTime.Now < end; Thread.Sleep(20))
                        Application.DoEvents();

                    // My Computer's drive "/" lists its folders.
                    TreeNode drive = tree.Nodes[0].Nodes[1].Nodes.Cast<TreeNode>().First(n => (string)n.Tag == "/");
                    Assert.NotEmpty(drive.Nodes);

                    // The default / last folder, given as it is stored (no trailing separator), is selected.
                    folders.ExpandTofolder(target);
                    Assert.Equal(target + Path.DirectorySeparatorChar, folders.SelectedFolder);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", oldDesktop);
                Directory.Delete(desktop, true);
            }
        }
    }
}
