// Stand-in for the maker's device SDK (MeltazoControl): a simulated device whose parameters and
// playback endpoint are kept in memory.
using System;
using System.Collections.Generic;

namespace Meltazo
{
    public enum MeltazoControlID
    {
        SpkConfig
    }

    public class MeltazoControl
    {
        /// <summary>
        /// The device's current playback endpoint; tests may point it elsewhere.
        /// </summary>
        public String PlaybackEndpointID = "{0.0.0.00000000}.{00000000-0000-0000-0000-000000000001}";

        private Dictionary<MeltazoControlID, UInt32> dictParams = new Dictionary<MeltazoControlID, UInt32>
        {
            { MeltazoControlID.SpkConfig, 3 }   // stereo
        };

        public bool GetParamInt(MeltazoControlID AID, out UInt32 AValue)
        {
            return dictParams.TryGetValue(AID, out AValue);
        }

        public bool SetParamInt(MeltazoControlID AID, UInt32 AValue)
        {
            dictParams[AID] = AValue;
            return true;
        }

        public String GetCurrentPlaybackEndpointID()
        {
            return PlaybackEndpointID;
        }
    }
}
