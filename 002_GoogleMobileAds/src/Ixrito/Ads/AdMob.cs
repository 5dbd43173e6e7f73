using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace Ixrito.Ads {
	
	public class AdMob : MonoBehaviour {
		
		//---------------------------------------------Member Variables
		public string AdUnitID = string.Empty;
		public string AdUnitIDIOS = string.Empty;
		public bool ShowOnStart = false;
		
		private InterstitialAd interstitial;
		public System.Action AdDone;
		
		//---------------------------------------------Private Methods
		private void Start()
		{

			if (ShowOnStart) {
				ShowInterstitial();
			}
		}

		// Request interstitial, optionally show once it's loaded
		public void RequestInterstitial(bool show)
		{
			if (show && interstitial != null && interstitial.IsLoaded()) {
				interstitial.Show();
			}
			else if (interstitial == null || !interstitial.IsLoaded()) {
				
				// A fresh ad object is created whenever none is loaded; a pending one is destroyed first
				// so that its handlers can't act on the new one. Handlers are chosen by whether this
				// request should show itself on load. iOS has its own ad unit.
				if (interstitial != null)
					interstitial.Destroy();
				interstitial = new InterstitialAd(Application.platform == RuntimePlatform.IPhonePlayer ? AdUnitIDIOS : AdUnitID);
				
				// Register for ad events.
				if (show) {
					interstitial.AdLoaded += HandleInterstitialLoadedAutoShow;
					interstitial.AdFailedToLoad += HandleInterstitialFailedToLoadAutoShow;
				}
				else {
					interstitial.AdLoaded += HandleInterstitialLoaded;
					interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
				}
				
				interstitial.AdOpened += HandleInterstitialOpened;
				interstitial.AdClosing += HandleInterstitialClosing;
				interstitial.AdClosed += HandleInterstitialClosed;
				interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
				// Load the interstitial with the request.
				interstitial.LoadAd(createAdRequest());
			}
		}
		
		// Build an ad request
		private AdRequest createAdRequest()
		{
			// Every request carries the same keyword and is tagged as not child-directed.
			return new AdRequest.Builder()
				.AddKeyword("game")
				.TagForChildDirectedTreatment(false)
				.Build();
		}
		
		/// <summary>
		/// With an ad object that is still loading, this does nothing; only when none exists does
		/// it request one that shows itself once loaded.
		/// </summary>
		public void ShowInterstitial() {
			if (interstitial != null) {
				if (interstitial.IsLoaded()) {
					interstitial.Show();
				}
			}
			else {
				RequestInterstitial(true);
			}
		}

		public void HandleInterstitialLoaded(object sender, EventArgs args)
		{
		}

		/// <summary>
		/// Auto-show path: display as soon as loading finishes.
		/// </summary>
		public void HandleInterstitialLoadedAutoShow(object sender, EventArgs args)
		{
			if (interstitial != null)
				interstitial.Show();
		}
		
		public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			interstitial = null;
		}

		/// <summary>
		/// Clearing the reference lets the next request start over, and AdDone still fires so
		/// callers waiting on the ad are not left hanging.
		/// </summary>
		public void HandleInterstitialFailedToLoadAutoShow(object sender, AdFailedToLoadEventArgs args)
		{
			interstitial = null;

			if (AdDone != null)
				AdDone();
		}
		
        public void HandleInterstitialOpened(object sender, EventArgs args)
        {
        }

        void HandleInterstitialClosing(object sender, EventArgs args)
        {
        }
		
		/// <summary>
		/// The ad object is single use: drop it so the next request builds a new one, then notify
		/// the caller.
		/// </summary>
		public void HandleInterstitialClosed(object sender, EventArgs args)
		{
			interstitial = null;

			if (AdDone != null)
				AdDone();
		}
		
		public void HandleInterstitialLeftApplication(object sender, EventArgs args)
		{
		}
	}
}
