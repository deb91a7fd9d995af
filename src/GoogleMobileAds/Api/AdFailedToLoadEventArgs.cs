/*
 * Event arguments holding only a settable Message string, created with no parameters.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
    public class AdFailedToLoadEventArgs : EventArgs {
        public AdFailedToLoadEventArgs() { }
        public string Message { get; set; }
    }
}
