using System;
using System.Globalization;
using System.Threading;
using VELVETRO;
using Xunit;

namespace Tests
{
    // The dictionaries as the programs load them from their folder (JaldaDor.Dictionary in the program,
    // DORVOTRO_<Name>.Dictionary in DORVOTRO_<Name>.dll), empty: no "Hey programmer" box for a library's texts.
    [Collection("HASP_Tools")]
    public class DictionaryTests
    {
        [Fact]
        public void TheMainWindowSwitchesLanguageAndOpensTaskMenuScreensWithoutADictionaryError()
        {
            using (MainWindow Window = new MainWindow())
            {
                Assert.Equal("ka-GE", Thread.CurrentThread.CurrentUICulture.Name);
                foreach (string FormName in new[] { "FormAccounts", "FormDictionary", "FormMacros" })
                    Window.Open(FormName);

                // the switch translates the open screens and activates the active one again
                Window.Call("englishToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("", new VELVETRO_Tools().GetSetting("Main form", "Current language", "ka-GE", (OA_InterfaceOptions.ORIS_Interface)Window.Field("MyORIS_Interface"), false));
                Assert.Equal(CultureInfo.InvariantCulture, Thread.CurrentThread.CurrentUICulture);
                Assert.DoesNotContain(Window.Messages, Message => Message.Contains("Hey programmer"));
            }
        }

        // BralaDex holds JaldaDor's dictionary in DORVOTRO_JaldaDor.dll: an error of JaldaDor's shows with its tags resolved.
        [Fact]
        public void TheErrorWindowResolvesTheTagsOfALibrarysError()
        {
            using (MainWindow Window = new MainWindow("BralaDex.exe"))
            {
                string Comment = null;
                Window.Answer = Dialog => { if (Dialog is FormErrorMessage) Comment = Window.ActiveDatabase.ErrorComment(0); return false; };
                Window.ActiveDatabase.ErrorAdd(51129, "", "<T>Currency</T> [GEL]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, "", "", "", "JaldaDor");
                new VELVETRO_Tools().ShowErrorMessage((OA_InterfaceOptions.ORIS_Interface)Window.Field("MyDORVOTRO_Interface"), Window.ActiveDatabase);
                Assert.Equal("Currency [GEL]", Comment);
            }
        }
    }
}
