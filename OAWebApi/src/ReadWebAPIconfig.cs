/*
 * Loads service settings into public fields from an XML file named OAWebAPI.config in the
 * application's base directory. Get must be called after construction. Until then, and for any
 * setting that is missing or fails to parse, a field keeps its initializer, such as PortNumber
 * 5501 or false for the flags. Each element is read in its own try block, so one bad value does
 * not stop the rest. Elements are found by tag name anywhere in the document, and the first match
 * is used.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace OAWebAPI
{
    public class ReadWebAPIconfig
    {
        DataSet ds = new DataSet();
        public bool UseIIS = false;
        public bool HASP_IsLocal;
        public string HASP_IPAddress = "";
        public string CertificateFile = "";
        public string CertificatePassword = "";
        public int PortNumber = 5501;
        public bool DatabaseIsLocal;
        public string LocalDatabasePath = "";
        public string SQLServer = "";
        public string DatabaseName = "";
        public string SQLServerConnectionString = "";
        public bool UseWindowsAuthentication = false;
        public string DatabaseUserName = "";
        public string DatabaseUserPassword = "";
        public string Language = "";
        /// <summary>
        /// No initializer, so it stays 0 unless the file supplies a number.
        /// </summary>
        public int TokenTimOutLimitInMinutes;
        public bool UseSwagger = false;
        public string RevenueServiceURL = "";


        public void Get()
        {
            XmlDocument appdoc = new XmlDocument();

            try
            {
                string aPath = AppDomain.CurrentDomain.BaseDirectory;

                // Plain concatenation, so the path relies on BaseDirectory ending in a separator.
                string filename = aPath +"OAWebAPI.config";
                string txtConnectionInfo = File.ReadAllText(filename);
                appdoc.LoadXml(txtConnectionInfo);
            }
            catch
            {
                // A missing, unreadable or non-XML file ends Get with every field at its default.
                return;
            }

            try
            {
               // Item(0) is null when the tag is absent, and the resulting NullReferenceException
               // is swallowed like a parse error. bool.Parse accepts True or false in any letter
               // case but throws on 1 or yes.
               UseIIS = bool.Parse( appdoc.GetElementsByTagName("UseIIS").Item(0).InnerText.ToString());
            }
            catch
            { }

            try
            {
                HASP_IsLocal = bool.Parse(appdoc.GetElementsByTagName("HASP_IsLocal").Item(0).InnerText.ToString());
            }
            catch
            { }
            try
            {
                HASP_IPAddress = appdoc.GetElementsByTagName("HASP_IPAddress").Item(0).InnerText.ToString();
            }
            catch
            { }
            try
            {
                CertificateFile = appdoc.GetElementsByTagName("CertificateFile").Item(0).InnerText.ToString();
            }
            catch
            { }
            try
            {
                CertificatePassword = appdoc.GetElementsByTagName("CertificatePassword").Item(0).InnerText.ToString();
            }
            catch
            { }

            try
            {
                // Non-numeric text keeps 5501.
                PortNumber = int.Parse(appdoc.GetElementsByTagName("PortNumber").Item(0).InnerText.ToString());
            }
            catch
            { }

            try
            {
                UseSwagger = bool.Parse(appdoc.GetElementsByTagName("UseSwagger").Item(0).InnerText.ToString());
            }
            catch
            { }

            try
            {
                DatabaseIsLocal = bool.Parse(appdoc.GetElementsByTagName("DatabaseIsLocal").Item(0).InnerText.ToString());
            }
            catch
            { }




            try
            {
                LocalDatabasePath = appdoc.GetElementsByTagName("LocalDatabasePath").Item(0).InnerText.ToString();
            }
            catch
            { }

            try
            {
                SQLServer = appdoc.GetElementsByTagName("SQLServer").Item(0).InnerText.ToString();
            }
            catch
            { }
            try
            {
                DatabaseName = appdoc.GetElementsByTagName("DatabaseName").Item(0).InnerText.ToString();
            }
            catch
            { }

            try
            {
                XmlNode node = appdoc.SelectSingleNode("//SQLServerConnectionString");
                if (node != null)
                {
                    // The SelectSingleNode check leaves the field unchanged when the element is
                    // absent, without relying on the catch.
                    SQLServerConnectionString = appdoc.GetElementsByTagName("SQLServerConnectionString").Item(0).InnerText.ToString();
                }
                
            }
            catch
            { }

            try
            {
                UseWindowsAuthentication = bool.Parse(appdoc.GetElementsByTagName("UseWindowsAuthentication").Item(0).InnerText.ToString());
            }
            catch
            { }
            try
            {
                // Read from the UserName tag; the password below comes from a Password tag.
                DatabaseUserName = appdoc.GetElementsByTagName("UserName").Item(0).InnerText.ToString();
            }
            catch
            { }

            try
            {
                DatabaseUserPassword = appdoc.GetElementsByTagName("Password").Item(0).InnerText.ToString();

            }
            catch
            { }

            try
            {
                Language = appdoc.GetElementsByTagName("Language").Item(0).InnerText.ToString();
            }
            catch
            { }

            try
            {
                // Text that is not a number leaves the timeout at 0.
                TokenTimOutLimitInMinutes = int.Parse(appdoc.GetElementsByTagName("TokenTimOutLimitInMinutes").Item(0).InnerText.ToString());
            }
            catch
            { }
            try
            {
                RevenueServiceURL = appdoc.GetElementsByTagName("RevenueServiceURL").Item(0).InnerText.ToString();
            }
            catch
            { }






        }






    }
}
