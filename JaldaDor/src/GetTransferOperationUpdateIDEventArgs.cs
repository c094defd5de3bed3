/*
 * Declares an event delegate and a read-only argument class carrying an update action code, an ID
 * string and an OK-clicked flag, all fixed at construction.
 */
namespace JaldaDor
{
   public delegate void GetTransferOperationUpdateIDEventHandler(object sender, GetTransferOperationUpdateIDEventArgs e);
   public class GetTransferOperationUpdateIDEventArgs : System.EventArgs
   {
      private string _ID;
      private bool _OKClicked;
      private int _UpdateAction;

      /// <summary>
      /// Stores the values as given without checks, so the ID may be null and UpdateAction any int.
      /// </summary>
      public GetTransferOperationUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked)
      {

         _ID = ID;
         _OKClicked = OKClicked;
         _UpdateAction = UpdateAction;
      }

      public string IDValue
      {
         get { return _ID; }
      }

      public bool OKClicked
      {
         get { return _OKClicked; }
      }

      public int UpdateAction
      {
         get { return _UpdateAction; }
      }

   }
}
