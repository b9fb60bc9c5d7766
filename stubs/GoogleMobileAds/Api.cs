// Stand-in for the AdMob SDK (not its code): the types that IAdLoaderClient names; nothing calls a
// member of them.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
