using System;

namespace BelveTo
{
	/// <summary>
	/// DocumentInstanceException에 대한 요약 설명입니다.
	/// </summary>
	public class DocumentInstanceException: Exception
	{
		public DocumentInstanceException() : base()
		{
		}
	}

	/// <summary>
	/// ValidDocumentException에 대한 요약 설명입니다.
	/// </summary>
	public class ValidDocumentException: Exception
	{
		public ValidDocumentException() : base()
		{
		}
	}
}
