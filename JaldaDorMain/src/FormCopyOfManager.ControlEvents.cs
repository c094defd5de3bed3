using System;
using System.Windows.Forms;
using System.Resources;

using OA_InterfaceOptions;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceTools;
using MelroRo;

namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
    {
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // With the auth checkbox checked, user and password are disabled and CheckFieldsValues
            // skips their checks.
            textPassword_OM.Enabled = !checkBoxAuth_OM.Checked;
            textUser_OM.Enabled = !checkBoxAuth_OM.Checked;
        }

        private void BTNConnect_Click(object sender, EventArgs e)
        {
            // The validation result is discarded; the click only shows messages for invalid
            // fields.
            CheckFieldsValues(comboSQLServers_OM, comboDataBaseName_OM, textUser_OM, textPassword_OM);
        }

        /// <summary>
        /// Валидация полей формы соединения.
        /// </summary>
        /// <param name="SQlServer"> Комбобокс выбор сервера. </param>
        /// <param name="DatabaseName"> Комбобокс выбор базы данных. </param>
        /// <param name="User"> Имя пользователя. </param>
        /// <param name="Password"> Пароль пользователя. </param>
        /// <returns></returns>
        private bool CheckFieldsValues(ComboBox SQlServer, ComboBox DatabaseName, TextBox User, TextBox Password)
        {
            // Filled by the out parameter with the offending characters, which are appended to the
            // warning text.
            string FORBIDDEN_SYMBOLS = "";
            // Если в названии Базы данных содержаться недопустимые символы.
            if (MelroRo_Tools.ContainsForbiddenSymbols(DatabaseName.Text, out FORBIDDEN_SYMBOLS))
            {
                System.Windows.Forms.MessageBox.Show(MyVELVETRO_Tools.TranslateString("Database name contains forbidden symbols:", LocRM, "", "") + " " + FORBIDDEN_SYMBOLS,
                                   MyVELVETRO_Tools.TranslateString("Attention!", LocRM, "", ""), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                // The forbidden-symbol check runs before the required-field checks, so a bad name
                // is reported even when other fields are empty.
                return false;
            }

            // Валидация выбора сервера.
            if (MyVELVETRO_Tools.FormFiledValueRequired(SQlServer, MyORIS_Interface, "JaldaDor")) { return false; }
            // Валидация выбора базы данных.
            if (MyVELVETRO_Tools.FormFiledValueRequired(DatabaseName, MyORIS_Interface, "JaldaDor")) { return false; }

            // Проверка подлинности, относящаяся к проверяемым полям.
            CheckBox authCheckBox = User == textUser_OA ? checkBoxAuth_OA : checkBoxAuth_OM;

            // Если не выбрана проверка подлинности.
            if (!authCheckBox.Checked)
            {
                // Валидация ввода имени пользователя.
                if (MyVELVETRO_Tools.FormFiledValueRequired(User, MyORIS_Interface, "JaldaDor")) { return false; }
                // Ввалидация ввода пароля пользователя.
                if (MyVELVETRO_Tools.FormFiledValueRequired(Password, MyORIS_Interface, "JaldaDor")) { return false; }
            }
            return true;
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            textPassword_OA.Enabled = !checkBoxAuth_OA.Checked;
            textUser_OA.Enabled = !checkBoxAuth_OA.Checked;
        }

        private void BTNConnectNew_Click(object sender, EventArgs e)
        {
            CheckFieldsValues(comboSQLServers_OA, comboDataBaseName_OA, textUser_OA, textPassword_OA);
        }


        /// <summary>
        /// Заполняем список названием баз данных.
        /// </summary>
        private void comboNewDataBaseName_DropDown(object sender, EventArgs e)
        {
            // The list is rebuilt on every drop-down from the currently selected OA server, so
            // changing the server changes the names offered.
            FillDatabaseNames(comboSQLServers_OA, (ComboBox)sender);
        }

        /// <summary>
        /// Выход с закрытием формы.
        /// </summary>
        private void FormCopyOfManager_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Both tool objects are released when the form closes, so they must not be used after
            // this event.
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
        }

        private void comboDataBaseName_OA_TextChanged(object sender, EventArgs e)
        {
            // Unlike the server boxes, the name is copied unconditionally, so an empty text clears
            // OA_DataBaseName.
            OA_DataBaseName = comboDataBaseName_OA.Text;
        }

        private void comboSQLServers_OM_TextChanged(object sender, EventArgs e)
        {
            // Non-short-circuit & evaluates both sides; the server name is kept only when the list
            // has items and the text is not empty, so clearing the box leaves the last server in
            // place.
            if (comboSQLServers_OM.Items.Count > 0 & comboSQLServers_OM.Text != "")
            {
                OM_SQLServer = comboSQLServers_OM.Text;
            }
        }

        private void comboSQLServers_OA_TextChanged(object sender, EventArgs e)
        {
            // Same rule as the _OM server box: an empty text or an empty list keeps the previous
            // OA_SQLServer.
            if (comboSQLServers_OA.Items.Count > 0 & comboSQLServers_OA.Text != "")
            {
                OA_SQLServer = comboSQLServers_OA.Text;
            }
        }

        /// <summary>
        /// Освобождаем те объекты, которые нуждаются в этом.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
