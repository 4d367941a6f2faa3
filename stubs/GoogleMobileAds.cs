// Stand-in for types of the Google Mobile Ads plug-in that src/GoogleMobileAds/Common/IAdLoaderClient.cs
// names: empty declarations, since nothing calls them.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
}
