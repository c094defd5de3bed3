using System;
using System.Globalization;
using System.Resources;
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
                // the program's dictionary holding a translation of the main window's title
                OA_InterfaceOptions.ORIS_Interface Face = (OA_InterfaceOptions.ORIS_Interface)Window.Field("MyORIS_Interface");
                Face.GlobalRM[0] = new TitleDictionary(Window.Form.Tag.ToString());

                // the switch translates the main window, the open screens and activates the active one again
                Window.Call("englishToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.StartsWith("Translated title", Window.Form.Text);
                Assert.Equal("", new VELVETRO_Tools().GetSetting("Main form", "Current language", "ka-GE", Face, false));
                Assert.Equal(CultureInfo.InvariantCulture, Thread.CurrentThread.CurrentUICulture);
                Assert.DoesNotContain(Window.Messages, Message => Message.Contains("Hey programmer"));
            }
        }

        [Fact]
        public void TheAdministrationProgramsTitleIsTranslatedOnALanguageSwitch()
        {
            using (MainWindow Window = new MainWindow("BralaDex.exe"))
            {
                ((OA_InterfaceOptions.ORIS_Interface)Window.Field("MyDORVOTRO_Interface")).GlobalRM[0] = new TitleDictionary(Window.Form.Tag.ToString());
                Window.Call("englishToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.StartsWith("Translated title", Window.Form.Text);
            }
        }

        // JaldaDor.Dictionary with one text: Title, translated.
        sealed class TitleDictionary : ResourceManager
        {
            readonly string Title;
            public TitleDictionary(string Title) : base("JaldaDor.Dictionary", typeof(DictionaryTests).Assembly) { this.Title = Title; }
            public override string GetString(string Name) { return GetString(Name, null); }
            public override string GetString(string Name, CultureInfo Culture) { return Name == Title ? "Translated title" : null; }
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
