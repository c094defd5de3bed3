/*
 * When the form is constructed, it shows a single notice that points the user to the menu where
 * consumption types are kept, then closes itself. The notice goes through a helper object and the
 * caller's interface object, and neither the database nor the show mode is read. The grid, buttons
 * and tool strips are declared as fields, and InitializeComponent creates them. Dispose follows
 * the usual Form pattern: it releases the components container when one exists and then the base
 * form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;

namespace JaldaDor
{
    /// <summary>
    /// Opening this screen only shows a notice pointing elsewhere and then closes the form.
    /// </summary>
    public class FormTypeOfConsumptions : Form
    {
        private DORVOTRO_Interface MyORIS_Interface;
        private IContainer components;
        /// <summary>
        /// The grid control comes from the VELVETRO library, not from Windows Forms.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// This strip holds the viewing tools, from toolStripButtonPrint through
        /// toolStripButtonDrillDown, with two separators among them.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripTools;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonFined;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStripButton toolStripButtonRecordLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        /// <summary>
        /// This second strip holds the record-editing buttons: add, add child, duplicate, update
        /// and delete, then a separator and copy and paste.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripAction;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddChild;
        private System.Windows.Forms.ToolStripButton toolStripButtonDuplicate;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private string TaskMenuGUID = "6F197471-E5EF-46CB-A333-84683C685D7A";
        /// <summary>
        /// Each form instance creates its own helper when its fields are initialized, and it is the
        /// only field the constructor reads.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        //--------------------------------------------------------------------------------------------------------------
        // Конструктор
        //--------------------------------------------------------------------------------------------------------------
        public FormTypeOfConsumptions(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // Field initializers run before the constructor body, so MyVELVETRO_Tools already
            // exists here. The message names the menu path where consumption types are maintained,
            // and its OK button is the only choice offered.
            MyVELVETRO_Tools.ShowMessageBox(pORIS_Interface, "Attention!", "<T>See type of consumption in menu</T> [<T>Administrate</T>]-[<T>System parameters</T>]-[<T>Other options</T>]-[<T>Employee and salary accrueds</T>]-[<T>Type of consumption</T>]!", "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            // Close is called from the constructor, so it runs before any caller receives the
            // form.
            Close();
        }



        //--------------------------------------------------------------------------------------------------------------
        // Освобождение
        //--------------------------------------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so it stays null and this check keeps
            // Dispose from calling a member on null.
            if (disposing && (components != null))
            {
                // Disposing the container also disposes every component that was added to it.
                components.Dispose();
            }
            // The base Form must still release its own resources even when there is no components
            // container.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The resource manager is built for this form type, and each declared control is then
        /// created in the same order as its field. SuspendLayout is called on both tool strips and
        /// on the form so that later property changes would not each start a layout pass. No
        /// properties, parents or event handlers are set here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormTypeOfConsumptions));
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRecordLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDuplicate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripTools.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.SuspendLayout();
        }

        #endregion
    }
}
