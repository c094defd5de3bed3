using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using GalmeBex;
using OA_BusinessObject;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using OA_InterfaceTools;
using System.Data.SqlServerCe;

namespace VELVETRO
{
    public partial class DataTreeGridView: UserControl
    {
        #region редактирование редактируемых элементов грида

        /// <summary>
        /// Нажатие кнопки в текстовом редакторе
        /// </summary>
        public event TextBoxButtonEventHandler TextBoxButtonClick;

        /// <summary>
        /// Нажатие кнопки в текстовом редакторе
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTextBoxButtonClick(TextBoxButtonEventArgs e)
        {
            // The delegate is invoked with no null check, so the host must attach a
            // TextBoxButtonClick handler before the editor button can raise it. With none
            // attached, this line throws NullReferenceException.
            TextBoxButtonClick(this, e);
        }

        /// <summary>
        /// Нажитие клавиши в текстовом редакторе
        /// </summary>
        public event TextBoxButtonKeyPressEventHandler TextBoxButtonKeyPress;

        /// <summary>
        /// Нажитие клавиши в текстовом редакторе
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTextBoxButtonKeyPress(
            TextBoxButtonKeyPressEventArgs e)
        {
            // TextBoxButtonKeyPress has the same precondition: a handler must be subscribed before
            // a key press in the text editor reaches this call.
            TextBoxButtonKeyPress(this, e);
        }

        /// <summary>
        /// Нажатие кнопки в комбобоксе
        /// </summary>
        public event ComboBoxButtonEventHandler ComboBoxButtonClick;

        /// <summary>
        /// Нажатие кнопки в комбобоксе
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnComboBoxButtonClick(ComboBoxButtonEventArgs e)
        {
            // ComboBoxButtonClick must have a subscriber before the combo box button is pressed.
            // The invocation does not guard against an empty delegate.
            ComboBoxButtonClick(this, e);
        }

        /// <summary>
        /// Нажатие кнопки в комбикомбобоксе
        /// </summary>
        public event ComboButtonButtonEventHandler ComboButtonButtonClick;

        /// <summary>
        /// Нажатие кнопки в комбикомбобоксе
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnComboButtonButtonClick(ComboButtonButtonEventArgs e)
        {
            // ComboButtonButtonClick is invoked unguarded, so a handler has to be attached before
            // this runs.
            ComboButtonButtonClick(this, e);
        }

        /// <summary>
        /// Выпадение списка в функции SourceList колонки Combo Button
        /// </summary>
        public event ComboButtonListNeededEventHandler ComboButtonListNeeded;

        /// <summary>
        /// Выпадение списка в функции SourceList колонки Combo Button
        /// </summary>
        protected virtual void OnComboButtonListNeeded(ComboButtonListNeededEventArgs e)
        {
            // Unlike every other raiser in this file, this one checks for subscribers first, so
            // ComboButtonListNeeded is optional for the host. With no handler attached, e goes
            // back to the caller unchanged.
            if (ComboButtonListNeeded != null)
            {
                // Handlers run synchronously on the calling thread, so anything they put into e is
                // already there when this call returns.
                ComboButtonListNeeded(this, e);
            }
        }

        #endregion редактирование редактируемых элементов грида

        /// <summary>
        /// Срабатывает после обновления модели
        /// </summary>
        public event AfterUpdateEventHandler AfterUpdate;

        /// <summary>
        /// Срабатывает после обновления модели
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterUpdate(AfterUpdateArgs e)
        {
            // With several subscribers, handlers run in the order they were attached. If one
            // throws, the later handlers are skipped and the exception reaches whoever called
            // OnAfterUpdate.
            AfterUpdate(this, e);
        }

        /// <summary>
        /// Срабатывает после нажатия Escape при редактировании модели
        /// </summary>
        public event AfterEscapeUpdateEventHandler AfterEscapeUpdate;

        /// <summary>
        /// Срабатывает после нажатия Escape при редактировании модели
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterEscapeUpdate(AfterEscapeUpdateArgs e)
        {
            // AfterEscapeUpdate needs a subscriber. The sender passed to handlers is always this
            // control, never the inner editor.
            AfterEscapeUpdate(this, e);
        }

        /// <summary>
        /// Срабатывает после вставки новой записи
        /// </summary>
        public event AfterInsertEventHandler AfterInsert;

        /// <summary>
        /// Срабатывает после вставки новой записи
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterInsert(AfterInsertArgs e)
        {
            // AfterInsert must have a handler attached before any insert completes through this
            // control.
            AfterInsert(this, e);
        }

        /// <summary>
        /// Срабатывает после удаления записи
        /// </summary>
        public event AfterDeleteEventHandler AfterDelete;

        /// <summary>
        /// Срабатывает после удаления записи
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterDelete(AfterDeleteArgs e)
        {
            // AfterDelete must have a handler attached before any delete completes through this
            // control.
            AfterDelete(this, e);
        }

        /// <summary>
        /// Срабатывает перед загрузкой стиля
        /// </summary>
        public event BeforeLoadStyleEventHandler BeforeLoadStyle;

        /// <summary>
        /// Срабатывает перед загрузкой стиля
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBeforeLoadStyle(BeforeLoadStyleArgs e)
        {
            // BeforeLoadStyle is invoked unguarded. Since it runs synchronously, the caller
            // resumes only after every handler returns.
            BeforeLoadStyle(this, e);
        }

        /// <summary>
        /// Срабатывает перед печатью
        /// </summary>
        public event BeforePrintEventHandler BeforePrint;

        /// <summary>
        /// Срабатывает перед печатью
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBeforePrint(BeforePrintArgs e)
        {
            // BeforePrint needs a subscriber, and printing continues only after all handlers
            // return.
            BeforePrint(this, e);
        }

        /// <summary>
        /// Срабатывает после загрузки стиля
        /// </summary>
        public event AfterLoadStyleEventHandler AfterLoadStyle;

        /// <summary>
        /// Срабатывает после загрузки стиля
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterLoadStyle(AfterLoadStyleArgs e)
        {
            // AfterLoadStyle is invoked with no null check.
            AfterLoadStyle(this, e);
        }

        /// <summary>
        /// Срабатывает при изменении стиля
        /// </summary>
        public event AfterSetStyleEventHandler AfterSetStyle;

        /// <summary>
        /// Срабатывает при изменении стиля
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterSetStyle(AfterSetStyleArgs e)
        {
            // AfterSetStyle is invoked with no null check.
            AfterSetStyle(this, e);
        }

        /// <summary>
        /// Срабатывает после сворачивания элементов дерева 
        /// </summary>
        public event AfterTreeCollapsAllEventHandler AfterTreeCollapsAll;

        /// <summary>
        /// Срабатывает после сворачивания элементов дерева 
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterTreeCollapsAll(AfterTreeCollapsAllArgs e)
        {
            // AfterTreeCollapsAll requires an attached handler.
            AfterTreeCollapsAll(this, e);
        }

        /// <summary>
        /// Срабатывает после разворачивания элементов дерева 
        /// </summary>
        public event AfterTreeExpandAllEventHandler AfterTreeExpandAll;

        /// <summary>
        /// Срабатывает после разворачивания элементов дерева 
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterTreeExpandAll(
            AfterTreeExpandAllArgs e)
        {
            // AfterTreeExpandAll requires an attached handler.
            AfterTreeExpandAll(this, e);
        }

        /// <summary>
        /// Срабатывает до показа формы построения фильтра
        /// </summary>
        public event BeforeFilterShowEventHandler BeforeFilterShow;

        /// <summary>
        /// Срабатывает до показа формы построения фильтра
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBeforeFilterShow(BeforeFilterShowArgs e)
        {
            // BeforeFilterShow needs a subscriber. Handlers finish before the caller goes on.
            BeforeFilterShow(this, e);
        }

        /// <summary>
        /// Срабатывает после построения фильтра
        /// </summary>
        public event AfterConstructFilterEventHandler AfterConstructFilter;

        /// <summary>
        /// Срабатывает после построения фильтра
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterConstructFilter(AfterConstructFilterArgs e)
        {
            // AfterConstructFilter must be subscribed before a filter is built.
            AfterConstructFilter(this, e);
        }

        /// <summary>
        /// Срабатывает после построения сортировки
        /// </summary>
        public event AfterConstructSortEventHandler AfterConstructSort;

        /// <summary>
        /// Срабатывает после построения сортировки
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterConstructSort(AfterConstructSortArgs e)
        {
            // AfterConstructSort must be subscribed before a sort is built.
            AfterConstructSort(this, e);
        }

        /// <summary>
        /// Срабатывает после сортировки грида
        /// </summary>
        public event AfterSortEventHandler AfterSort;

        /// <summary>
        /// Срабатывает после сортировки грида
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterSort(AfterSortArgs e)
        {
            // AfterSort requires an attached handler.
            AfterSort(this, e);
        }

        /// <summary>
        /// Срабатывает перед обновлением данных в гриде
        /// </summary>
        public event BeforeRefreshGridEventHandler BeforeRefreshGrid;

        /// <summary>
        /// Срабатывает перед обновлением данных в гриде
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBeforeRefreshGrid(BeforeRefreshGridArgs e)
        {
            // BeforeRefreshGrid requires an attached handler. The refresh waits for all handlers
            // to return.
            BeforeRefreshGrid(this, e);
        }

        /// <summary>
        /// Срабатывает после обновления данных в гриде
        /// </summary>
        public event AfterRefreshGridEventHandler AfterRefreshGrid;

        /// <summary>
        /// Срабатывает после обновления данных в гриде
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterRefreshGrid(AfterRefreshGridArgs e)
        {
            // AfterRefreshGrid requires an attached handler.
            AfterRefreshGrid(this, e);
        }

        /// <summary>
        /// Срабатывает при нажатии дополнительной кнопки в гриде, имеющей возвращаемое значение
        /// </summary>
        public event AdditionalButtonReturnsValueEventHandler AdditionalButtonReturnsValue;

        /// <summary>
        /// Срабатывает при нажатии дополнительной кнопки в гриде, имеющей возвращаемое значение
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMacroReturnsValue(
            AdditionalButtonReturnsValueArgs e)
        {
            // This raises AdditionalButtonReturnsValue, whatever the method name suggests. Like
            // most raisers here, it needs at least one attached handler.
            AdditionalButtonReturnsValue(this, e);
        }

        /// <summary>
        /// Нажатие кнопки вызова выбора связанного объекта
        /// </summary>
        public event DrillDownButtonClickEventHandler DrillDownButtonClick;

        /// <summary>
        /// Нажатие кнопки вызова выбора связанного объекта
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnDrillDownButtonClick(DrillDownButtonClickArgs e)
        {
            // DrillDownButtonClick is invoked unguarded, so the host must subscribe before the
            // button can be pressed.
            DrillDownButtonClick(this, e);
        }

        /// <summary>
        /// Нажатие кнопки выполнения разных операций
        /// </summary>
        public event MisceleniousButtonClickEventHandler MisceleniousButtonClick;

        /// <summary>
        /// Нажатие кнопки выполнения разных операций
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMisceleniousButtonClick(MisceleniousButtonClickArgs e)
        {
            // MisceleniousButtonClick is invoked unguarded, so the host must subscribe before the
            // button can be pressed.
            MisceleniousButtonClick(this, e);
        }

        /// <summary>
        /// Перед переносом строки грида в новое место грида
        /// </summary>
        public event BeforeDragDropEventHandler BeforeDragDrop;

        /// <summary>
        /// Перед переносом строки грида в новое место грида
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBeforeDragDrop(BeforeDragDropArgs e)
        {
            // BeforeDragDrop needs a subscriber. Handlers see the row before the caller moves it
            // any further.
            BeforeDragDrop(this, e);
        }

        /// <summary>
        /// После переносе строки грида в новое место грида
        /// </summary>
        public event AfterDragDropEventHandler AfterDragDrop;

        /// <summary>
        /// После переносе строки грида в новое место грида
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAfterDragDrop(AfterDragDropArgs e)
        {
            // AfterDragDrop requires an attached handler once a row has been dropped.
            AfterDragDrop(this, e);
        }

        #region доступ к ячейкам таблицы

        /// <summary>
        /// Событие, возникающее перед отображением грида
        /// </summary>
        public event DataGridViewCellValueEventHandler CellValueNeeded;

        /// <summary>
        /// Событие, возникающее перед установкой данных в грид 
        /// </summary>
        public event DataGridViewCellFormattingEventHandler CellFormatting;
        
        #endregion доступ к ячейкам таблицы
    }
}
