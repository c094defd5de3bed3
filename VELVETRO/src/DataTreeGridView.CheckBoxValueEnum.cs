/*
 * Adds to the partial DataTreeGridView control a private nested enum with the members
 * GetCheckBoxValueFromDatafield and ReverceCheckBoxValue. Being private and nested, it is usable
 * only inside DataTreeGridView's own partial parts.
 */
using System.Windows.Forms;
using DataProvider.DAL;
using OperationResult;
using ORIS_BusinessObject;
using ORIS_Tools;
using TreeGridViewLib;
using ExceptionTools;
using System.Data.SqlServerCe;
using ERLecturerTimeTableManager;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Reporting.WinForms;
using DevExpress.Utils;

namespace VELVETRO
{
    public partial class DataTreeGridView : UserControl
    {
        private enum CheckBoxValueENUM
        {
            /// <summary>
            /// Members without explicit values take their defaults, so
            /// GetCheckBoxValueFromDatafield is 0 and ReverceCheckBoxValue is 1. It follows that
            /// default(CheckBoxValueENUM) is GetCheckBoxValueFromDatafield.
            /// </summary>
            GetCheckBoxValueFromDatafield,
            ReverceCheckBoxValue
        }
    }

}
