using System.Runtime.InteropServices;
using System.Text;

namespace Core.Mes.Common
{
	/// <summary>
	///	INI文件操作类	
	/// <summary>
	public class INIFile
	{
		/// <summary>
		/// A bare file name is looked up in the Windows directory rather than the working
		/// directory, so give a full path.
		/// </summary>
		public string inipath;
	
		//声明INI文件的写操作函数 WritePrivateProfileString()
		[DllImport("kernel32")]  
		private static extern long WritePrivateProfileString(string section,string key,string val,string filePath);
        
		//声明INI文件的读操作函数 GetPrivateProfileString()
		[DllImport("kernel32")]
		private static extern int GetPrivateProfileString(string section,string key,string def,StringBuilder retVal,int size,string filePath); 
    
		/// <summary>
		/// 生成供操作INI文件的实例
		/// </summary>
		/// <param name="INIPath">INI文件的路径</param>
		public INIFile(string INIPath)
		{ 
			inipath = INIPath;
		}

		#region 写 INI 文件
		/// <summary>
		/// 写INI文件
		/// </summary>
		/// <param name="section">INI文件中的段落(段落用[]标记)</param>
		/// <param name="key">INI文件中的关键字</param>
		/// <param name="value">INI文件中关键字的数值</param>
		public void WriteValue(string section,string key,string value)
		{   
			// Passing a null value deletes the key, and a null key deletes the whole section.
			WritePrivateProfileString(section,key,value,this.inipath); 
		}
		#endregion 

		#region 读 INI 文件
		/// <summary>
		/// 读取INI文件
		/// </summary>
		/// <param name="Section">
		///	<para>段落，INI的段落</para>
		///	<para>INI文件中的段落(段落用[]标记)</para>
		/// </param>
		/// <param name="Key">
		///	<para>键名</para>
		///	<para>INI文件中的关键字</para>
		/// </param>
		/// <returns>INI文件关键字的数值</returns>
		public string ReadValue(string section,string key)
		{
			// Values longer than 499 characters come back cut short, since the buffer holds 500
			// characters including the terminator.
			StringBuilder temp = new StringBuilder(500);
			// The default is an empty string, so a missing section, key or file reads the same as
			// a key whose value is empty.
			GetPrivateProfileString(section,key,"",temp,500,this.inipath);
			return temp.ToString(); 
		} 
		#endregion 
	}
}
