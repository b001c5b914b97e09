using System;

namespace SelvaLix.Types
{
	/// <summary>
	/// The result of a job: 0 or more when it went well, a negative error code when not, and the
	/// exception behind it if there was one.
	/// </summary>
	public class ErrorDetailes
	{
		public int code;
		public Exception ex;

		public void SetError(int code, Exception ex)
		{
			this.code = code;
			this.ex = ex;
		}
	}
}
