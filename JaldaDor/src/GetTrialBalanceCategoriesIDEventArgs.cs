/*
 * Defines a delegate and an EventArgs subclass that carry a string ID and a bool OKClicked flag,
 * both set once in the constructor and then readable only.
 */
using System;
using System.Windows.Forms;
using GalmeBex;
using OA_InterfaceTools;
using OA_BusinessObject;
using System.Data.SqlServerCe;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Xml.XPath;
using TreeGridViewLib;
using DevExpress.XtraPdfViewer;
using System.Windows.Forms.DataVisualization.Charting;
namespace JaldaDor
{
    public delegate void GetTrialBalanceCategoriesIDEventHandler(object sender, GetTrialBalanceCategoriesIDEventArgs e);
    public class GetTrialBalanceCategoriesIDEventArgs : EventArgs
    {
        string _ID;
        bool _OKClicked;


        public GetTrialBalanceCategoriesIDEventArgs(string ID, bool OKClicked)
        {
            // The values are fixed at construction, and neither property has a setter, so a
            // handler cannot change what it receives.
            _ID = ID; _OKClicked = OKClicked;

        }
        /// <summary>
        /// Returns the ID exactly as it was passed in, null included.
        /// </summary>
        public string IDValue { get { return _ID; } }
        public bool OKClicked { get { return _OKClicked; } }


    }

}
