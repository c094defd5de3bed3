using System.Collections.Generic;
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

        // A user toolbar made as View > User tools makes it (FormUserTools.SetToolStrip) opens a second row of the
        // main window's top panel, below its four strips, and the panel takes that row's height.
        [Fact]
        public void AUserToolbarStandsOnItsOwnRowOfTheTopPanel()
        {
            using (MainWindow Window = new MainWindow())
            {
                ToolStripPanel Top = (ToolStripPanel)Window.Field("toolStripPanel1");
                List<ToolStrip> Strips = (List<ToolStrip>)Window.Field("CustomToolStrip");
                new VELVETRO.VELVETRO_Tools().SetToolStripByName(Window.Form, "ToolStrip1", "toolStripPanel1", Strips, (List<ToolStripButton>)Window.Field("CustomButtoms"),
                    Top, (ToolStripPanel)Window.Field("toolStripPanel2"), (ToolStripPanel)Window.Field("toolStripPanel3"), (ToolStripPanel)Window.Field("toolStripPanel4"), null, -1, -1, false);
                Strips.Last().Items.Add(new ToolStripButton("Banks"));
                Window.Form.PerformLayout();
                Application.DoEvents();
                Assert.Equal(Top.Rows[1].Bounds.Top, Strips.Last().Top);
                Assert.True(Top.Height >= Strips.Last().Bottom, "the panel is " + Top.Height + " high");
            }
        }
    }
}
