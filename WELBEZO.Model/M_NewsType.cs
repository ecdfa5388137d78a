/*
 * Serializable entity with only an empty parameterless constructor and no data members.
 */
using System;
namespace WELBEZO.Model
{
	/// <summary>
	/// M_NewsType:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class M_NewsType
	{
		public M_NewsType()
		{}
		#region Model
		#endregion Model

	}
}
