/*
 * Serializable entity holding one text value, FAQContent, in a private backing field without
 * validation.
 */
using System;
namespace WELBEZO.Model
{
	/// <summary>
	/// M_FAQ:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class M_FAQ
	{
		#region Model
		private string _FAQContent;
		public string FAQContent
		{
			set{ _FAQContent=value;}
			get{return _FAQContent;}
		}
		#endregion Model

	}
}
