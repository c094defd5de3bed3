/*
 * Holds the state for copying data from an active database into a destination database: fill rules
 * and data tables for each side, plus the database version. Dispose follows the standard pattern,
 * dropping table references and disposing the helper tool objects when called explicitly.
 */
#region Import
using System;
using System.Data;
using System.IO.Compression;
using System.Windows.Forms;
using System.Security.Principal;
using System.Data.SqlClient;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using Microsoft.Win32;
using System.ServiceProcess;
using TreeGridViewLib;
using System.Security.AccessControl;
#endregion Import

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        #region Private Field

        #region DB
        //DataBase Active
        DataBase ActiveDatabase;
        
        //ORIS Interface
        DORVOTRO_Interface MyORIS_Interface;

        //Fill DataTable Rule
        //used in ORIS_Tools
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        DataTable[] WorkingDataTable;

        //Fill DestinationDataBase Rule
        //used in ORIS_Tools for upgrade
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseDest;
        DataTable[] WorkingDataTableDest;
        #endregion DB

        //ORIS Version DataBase
        System.Version DataBaseVersion;
        #endregion

        //Dispose everything that was created in this class
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to finalize this object, because cleanup has already run.
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup happens only on the explicit path; when disposing is false, nothing is
            // released.
            if (disposing)
            {
                //dispose datatables
                WorkingDataTable = null;
                WorkingDataTableDest = null;
                DBViewNames = null;
                FieldDescription = null;
                ViewRelated = null;
                ViewNamesForFinalUpdate = null;

                News = null;

                // Nothing guards these calls, so a second Dispose disposes each tool object again.
                BO_Tools.Dispose();
                MyVELVETRO_Tools.Dispose();
                MyORIS_Tools.Dispose();
                MyMelroRo_Tools.Dispose();
            }
        }
    }
}
