using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // The grid tools of a screen opened in the main window through its own task menu call.
    [Collection("HASP_Tools")]
    public class ToolsTests
    {
        // Cost Unit's list holds one row; the group tool's dialog comes up on it.
        [Fact]
        public void TheGroupToolOpensOnAOneRowList()
        {
            using (MainWindow Window = new MainWindow())
            {
                VELVETRO.DataTreeGridView Grid = Window.Open("FormCostUnit").Controls.OfType<VELVETRO.DataTreeGridView>().First();
                Assert.Equal(1, Grid.SourceDataTable.Rows.Count);
                Grid.ShowFormGroup();
                Assert.Contains(Window.Messages, Message => Message.StartsWith("FormGroupTool"));
            }
        }
    }
}
