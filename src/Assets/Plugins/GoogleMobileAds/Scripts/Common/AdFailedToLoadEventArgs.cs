using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the event arguments passed when an AdView request fails. 
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdFailedToLoadEventArgs"/> class. 
        /// </summary>
        public AdFailedToLoadEventArgs()
        {
        }

        /// <summary>
        /// Gets the message that describes why the Ad failed to load.    
        /// </summary>
        public string Message { get; set; }
    }
}
