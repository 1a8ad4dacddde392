/*
 * Event data carrying the custom native template ad an event concerns.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : System.EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
