using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // Screens opened in the main window through its own task menu call, under Mono.
    [Collection("HASP_Tools")]
    public class MdiTests
    {
        // Cost Centre has a sorted tree grid with rows, so its sorted headers are painted with the sort image.
        [Fact]
        public void ATaskMenuRowOpensItsScreenAsAnMdiChildWithItsStripsMerged()
        {
            using (MainWindow Window = new MainWindow())
            {
                Window.Open("FormCostCentre");
                Window.Form.Refresh();
                Assert.Empty(Window.Messages.Where(Message => Message.StartsWith("MessageBoxForm") && !Message.Contains("Hey programmer!")));
                Form Child = Window.Form.ActiveMdiChild;
                Assert.Equal("FormCostCentre", Child.Name);
                object[] ChildItems = Child.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Select(Field => Field.GetValue(Child)).ToArray();
                foreach (string Strip in new[] { "toolStripAction", "toolStripTools", "toolStripMiscellaneous" })
                    Assert.Contains(((ToolStrip)Window.Field(Strip)).Items.Cast<object>(), ChildItems.Contains);
            }
        }
    }
}
