/*
 * Read-only event payload carrying a picked row's text and tag, plus key flags.
 * FormComboButtonList raises it on a pick, on Alt+B with PressAlrB set, and on Escape with
 * PressEsc set.
 */
using System;

namespace VELVETRO
{
public class ComboButtonListChooseEventArgs : EventArgs
{
	private string _textValue;
	private string _textTag;
	private bool _PressTab;
	private bool _Shift;
	private bool _PressAlrB;
	private bool _PressEsc;

	/// <summary>
	/// Values are fixed at construction. The popup sets at most one of PressTab, PressAlrB and
	/// PressEsc per event, and it sets Shift only together with PressTab.
	/// </summary>
	public ComboButtonListChooseEventArgs(string textValue,string textTag,bool PressTab,bool Shift,bool PressAlrB,bool PressEsc)
	{
		this._textValue = textValue;
		this._textTag = textTag;
		this._PressTab = PressTab;
		this._Shift = Shift;
		this._PressAlrB = PressAlrB;
		this._PressEsc = PressEsc;
	}
	///<summary>
	///返回选择时的文本
	///</summary>
	public string textValue
	{
		get {						
			return _textValue;
			}
		}

	///<summary>
	///返回选择时的值
	///</summary>
	public string textTag
	{
		get {						
			return _textTag;
			}
		}

	public bool PressTab
	{
		get 
		{ 
		return _PressTab;
		}
	}
	public bool Shift
	{
		get
		{  return _Shift;
		}
	}
	
	public bool PressAlrB
	{
		get 
		{ 
		return _PressAlrB;
		}
	}
	public bool PressEsc
	{
		get 
		{ 
		return _PressEsc;
		}
	}
}
}
