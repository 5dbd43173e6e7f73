namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Represents the final result of invoking an API method.
	/// </summary>
	public interface Result
	{
		/// <summary>
		/// Returns the status of this result.
		/// </summary>
		Status getStatus();
	}
}
