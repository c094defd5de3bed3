using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    partial class FormManufacturingExecutions
    {
        private ResourceManager LocRM;

        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }
    }
}
