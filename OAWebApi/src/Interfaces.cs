/*
 * Builds the shared translation lookup once per process. Init scans the application's base
 * directory for DLLs whose file names start with DORVOTRO_ in any case. It sizes
 * GlobalData.GlobalRM to one slot per such file plus one, and puts JaldaDor.exe's dictionary in
 * slot 0. Each matching DLL's dictionary goes in the next slots. Once GlobalRM is set, Init does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;

namespace OAWebAPI
{
    public class Interfaces
    {
        public void Init()
        {
            if (GlobalData.GlobalRM == null)
            {
                string s = AppDomain.CurrentDomain.BaseDirectory;
                Assembly a;
                string[] Files = Directory.GetFiles(s, "*.dll");
                string m;
                // Starts at 1 so slot 0 stays for JaldaDor.exe; with two matching DLLs that both
                // load, the array gets 3 slots.
                int i = 1;
                for (int j = 0; j < Files.Length; j++)
                {
                    try
                    {
                        m = Path.GetFileNameWithoutExtension(Files[j]);
                        // The length check requires at least one character after the prefix; a
                        // file that fails to load throws before i++ and so is not counted.
                        if (m.Length > 9 && (m.Substring(0, 9).ToUpper() == "DORVOTRO_"))
                        {
                            a = Assembly.LoadFrom(s + m + ".dll");
                            i++;
                        }
                    }
                    catch
                    {

                    }
                }

                GlobalData.GlobalRM = new ResourceManager[i];

                // A missing or unloadable main program leaves slot 0 null, and the texts stay
                // untranslated.
                try
                {
                    a = Assembly.LoadFrom(s + "JaldaDor.exe");
                    GlobalData.GlobalRM[0] = new ResourceManager("JaldaDor.Dictionary", a);
                }
                catch
                {
                }

                // Restarts at 1 so the second pass fills slots from 1 in the order Files was
                // listed.
                i = 1;
                for (int j = 0; j < Files.Length; j++)
                {
                    try
                    {
                        m = Path.GetFileNameWithoutExtension(Files[j]);
                        if (m.Length > 9 && (m.Substring(0, 9).ToUpper() == "DORVOTRO_"))
                        {
                            // The paths rely on BaseDirectory ending with a separator.
                            a = Assembly.LoadFrom(s + m + ".dll");
                            // The resource base name is the file name plus .Dictionary, so
                            // DORVOTRO_X.dll yields DORVOTRO_X.Dictionary.
                            GlobalData.GlobalRM[i] = new ResourceManager(m + ".Dictionary", a);
                            i++;
                        }
                    } catch {
                    }
                }
            }
        }
    }
}
