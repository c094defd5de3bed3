/*
 * Carries a string ID and an OK-clicked flag to event handlers; both are set once in the
 * constructor and only read afterwards.
 */
using System;

namespace JaldaDor
{
  public delegate void GetPurchasePlanEntriesIDEventHandler(object sender, GetPurchasePlanEntriesIDEventArgs e);
  public class GetPurchasePlanEntriesIDEventArgs : EventArgs
  {
    string _ID;
    bool _OKClicked;

    public GetPurchasePlanEntriesIDEventArgs(string ID,bool OKClicked)
    {
      _ID = ID;
      _OKClicked = OKClicked;
    }

    /// <summary>
    /// Returns the ID exactly as passed to the constructor, including null.
    /// </summary>
    public string IDValue
    {
      get
      {
        return _ID;
      }
    }

    public bool OKClicked
    {
      get
      {
        return _OKClicked;
      }
    }
  }
}
