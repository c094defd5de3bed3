/*
 * Raises a search-succeeded event carrying a search text, a grid and a cell index that the caller
 * sets in public fields. QuickSearchPause blocks the calling thread for 500 ms. It then copies the
 * current field values into a ClassQuickSearchSucceededArgs and passes it to subscribers.
 */
using System;
using System.Windows.Forms;
namespace VELVETRO
{
    public delegate void ClassQuickSearchSucceedEventHandler(ClassQuickSearch sender, ClassQuickSearchSucceededArgs e);
    public class ClassQuickSearch
    {
        /*
     * 領域名稱：快速搜尋
     * 說    明：針對繫結的Grid進行快速啟動在條列中進行搜尋的動作
    */
        public String FinedWhat;
        public DataGridView dataGridView1;
        public int CellIndex;
        public event ClassQuickSearchSucceedEventHandler ClassQuickSearchSucceeded;
        protected virtual void OnClassQuickSearchSucceeded(ClassQuickSearchSucceededArgs e)  {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot leave a null to invoke.
            ClassQuickSearchSucceedEventHandler handler = ClassQuickSearchSucceeded;
            if (handler!=null)  {
                handler(this,e);
            }
        }
        public void QuickSearchPause() {
            // The sleep runs on the caller's thread; when called from the UI thread, the form
            // stops responding for half a second.
            System.Threading.Thread.Sleep(500);
            if (ClassQuickSearchSucceeded !=null){
                // The arguments are built only when someone listens, from the field values at that
                // moment, so changes made during the pause are included.
                ClassQuickSearchSucceededArgs arg = new ClassQuickSearchSucceededArgs(FinedWhat, dataGridView1, CellIndex);
                OnClassQuickSearchSucceeded(arg);
            }
        }
    }

    public class ClassQuickSearchSucceededArgs : EventArgs
    {
        private string _FinedWhat;
        private DataGridView _dataGridView1;
        private int _CellIndex;
        public ClassQuickSearchSucceededArgs(string FinedWhat, DataGridView dataGridView1, int CellIndex) : base()
        {
            _FinedWhat = FinedWhat;
            _dataGridView1 = dataGridView1;
            _CellIndex = CellIndex;
        }
        public string FinedWhat
        {
            get
            {
                return _FinedWhat;
            }
        }
        public DataGridView dataGridView1
        {
            get
            {
                return _dataGridView1;
            }
        }
        public int CellIndex
        {
            get
            {
                return _CellIndex;
            }
        }
    }
}
