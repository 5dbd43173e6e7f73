using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Common;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// An interface for retrieving stats information. The entrypoint for this class is
	/// <see cref="Com.Google.Android.Gms.Games.Games#Stats">.
	/// All of these methods require that the user be authenticated.
	/// </summary>
	public interface Stats
	{
		/// <summary>
		/// Retrieves the information about the logged in player in relation to a specified game.
		/// </summary>
		/// <param name="googleApiClient">The client to communicate over.</param>
		/// <param name="forceReload">Force a reload of this data (not from cache).</param>
		/// <returns>A PendingResult returning this status or an error if it occurs.</returns>
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResult> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient googleApiClient, bool forceReload);
	}
	
	//Result Helpers

	/// <summary>
	/// Result returned when querying for a player's PlayerStats for a specific game.
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		/// <summary>
		/// Returns the localized PlayerStats object.
		/// </summary>
		/// <returns>
		/// The player's stats, or <c>null</c> if
		/// <see cref="com.google.android.gms.common.api.Result#getStatus()">
		/// does not return a successful status.
		/// </returns>
		Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	}
}
