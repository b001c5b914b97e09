namespace SelvaLix.Code
{
	/// <summary>
	/// Turns the steps of a long job (0 to max) into a percentage for the progress bar.
	/// </summary>
	public class BackgroundWorkerProgressManager
	{
		private int max;

		public delegate void ReportHandler(int value, bool fromApi);
		public event ReportHandler Report;

		public BackgroundWorkerProgressManager(int max)
		{
			this.max = max;
		}

		public void ReportProgress(int value, bool fromApi)
		{
			Report?.Invoke(value * 100 / max, fromApi);
		}
	}
}
