namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Callback invoked when a result is ready.
	/// </summary>
	public interface ResultCallback<R> where R : Result
	{
		/// <summary>
		/// Called when the result is ready.
		/// </summary>
		/// <param name="result">The result.</param>
		void onResult(R result);
	}
}
