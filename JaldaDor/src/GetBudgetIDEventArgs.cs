/*
 * Defines a handler delegate and its argument type, which carries an ID string and a
 * user-confirmation flag, both fixed at construction and read through getter-only properties.
 */
using System;
using GalmeBex;

namespace JaldaDor
{
    public delegate void GetBudgetIDEventHandler(object sender, GetBudgetIDEventArgs e);
    /// <summary>
    /// 获取预算ID事件参数类
    /// </summary>
    public class GetBudgetIDEventArgs : EventArgs
    {
        /// <summary>
        /// Assigned only in the constructor, so an instance's values never change afterwards.
        /// </summary>
        string _ID;
        bool _OKClicked;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ID"></param>
        public GetBudgetIDEventArgs(string ID, bool OKClicked)
        {
            _ID=ID;
            _OKClicked=OKClicked;
        }
        /// <summary>
        /// 返回参数
        /// </summary>
        public string IDValue { get { return _ID; } }
        /// <summary>
        /// 用户确认
        /// </summary>
        public bool OKClicked { get { return _OKClicked; } }
    }
}
