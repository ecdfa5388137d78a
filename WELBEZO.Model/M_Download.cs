/*
 * Serializable record of one uploaded file for D_Download: FileID keys it, FileName is the
 * uploaded name, and NewFileName is a generated name, such as ReName.GetFilename gives in the
 * tests.
 */
using System;
namespace WELBEZO.Model
{
	/// <summary>
	/// M_Download:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class M_Download
	{
		#region Model
		private int _FileID;
		private string _FileName;
		private string _NewFileName;
		public int FileID
		{
			set{ _FileID=value;}
			get{return _FileID;}
		}
		public string FileName
		{
			set{ _FileName=value;}
			get{return _FileName;}
		}
		public string NewFileName
		{
			set{ _NewFileName=value;}
			get{return _NewFileName;}
		}
		#endregion Model

	}
}
