/*
 * Event payload holding one chart XML string, read back through SetChartXMLValue.
 */
using System;

namespace VELVETRO
{
public class OUCSetChartXMLEventArgs : EventArgs
{
	private string _ChartXML;

	public 	OUCSetChartXMLEventArgs(string ChartXML)
	{
		this._ChartXML = ChartXML;
	}

	public string SetChartXMLValue
	{
		get {						
			return this._ChartXML;
			}
		}
	}
}
