// Stand-in for the mobile ad service's interstitials (not rebuilt): an empty ad unit id fails to
// load, any other loads at once; showing prints the unit id, then raises opened, closing, closed.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		private readonly string _adUnitId;
		private bool _loaded;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd(string adUnitId) { _adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			if(string.IsNullOrEmpty(_adUnitId))
			{
				AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
				return;
			}
			_loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return _loaded; }

		/// <summary>A destroyed ad can't be shown.</summary>
		public void Destroy() { _loaded = false; }

		public void Show()
		{
			if(!_loaded)
				return;
			_loaded = false;
			Console.WriteLine("ad: interstitial " + _adUnitId);
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class AdRequest
	{
		private readonly List<string> _keywords;
		private readonly bool _childDirected;

		private AdRequest(List<string> keywords, bool childDirected)
		{
			_keywords = keywords;
			_childDirected = childDirected;
		}

		public class Builder
		{
			private readonly List<string> _keywords = new List<string>();
			private bool _childDirected;

			public Builder AddKeyword(string keyword) { _keywords.Add(keyword); return this; }

			public Builder TagForChildDirectedTreatment(bool tag) { _childDirected = tag; return this; }

			public AdRequest Build() { return new AdRequest(_keywords, _childDirected); }
		}
	}

	/// <summary>Named only by the banner client interface.</summary>
	public class AdSize
	{
	}
}
