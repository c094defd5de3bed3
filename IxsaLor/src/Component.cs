/*
 * Maps a command string, trimmed and upper-cased, to a short action keyword, or to an empty string
 * when nothing matches.
 */
using System;
using System.Windows.Forms;

namespace IxsaLor
{
    public class Component
    {
        public string IsVBSCommand(string Command)
        {
            switch (Command.Trim().ToUpper())
            {
                case "REPORT.SHOWDESIGNER()":
                    {
                        return "ReportDesigner";
                    }
            }
            // This is a substring test, so text around the name still matches.
            if (Command.Trim().ToUpper().IndexOf("WIZARD.TABLEGRIDDEFAULTSTYLE") != -1)
            {
                return "TABLEGRIDDEFAULTSTYLE";
            }
            return "";
        }
    }
}
