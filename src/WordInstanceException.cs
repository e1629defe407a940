using System;
using System.Security.Permissions;

namespace BelveTo
{
	/// <summary>
	/// WordInstanceException에 대한 요약 설명입니다.
	/// </summary>
	public class WordInstanceException:Exception
	{
		public WordInstanceException():base()
		{
		}
	}
}
