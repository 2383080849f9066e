/*
 * Switches a device's speaker configuration and the Windows audio engine format of its playback
 * endpoint, then later puts both back, using per-user registry values to carry the saved state
 * between the two calls. SetSpeakerConfig records the endpoint's current sample rate and bit
 * depth, changes the speaker configuration, and records whether it made a change and what the old
 * value was. SetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint is called separately to force
 * 48000 Hz. ResetSpeakerConfig reads the records back, restores the old configuration and format
 * only when the device still holds the values set here, and then clears the records.
 */
using System;
using System.Runtime.InteropServices;

namespace Meltazo
{
	/// <summary>
	/// Monitor AOE lib
	/// </summary>
	class MonitorAOELib
	{
		public static void SetSpeakerConfig(MeltazoControl AMalCtrl, UInt32 ASpkConfig, String ARegPath, String ARegSpkConfigRestoreKey , String ARegSpkConfigValueKey, String ARegSamplesPerSecValueKey, String ARegBitsPerSampleValueKey)
		{
            // The format is saved before anything changes, so the stored values are the endpoint's
            // original format rather than the 48000 Hz format forced later. If reading the format
            // fails, nothing is saved and previously stored values stay as they were.
            SaveAudioEngineDeviceFormatOfOutputEndpoint(AMalCtrl.GetCurrentPlaybackEndpointID(), ARegPath, ARegSamplesPerSecValueKey, ARegBitsPerSampleValueKey);
			// set speaker config
			bool bSetSpkConfig = false;
			UInt32 uCurrSpkConfig = 0;
			UInt32 uSpkConfig;
			if (AMalCtrl.GetParamInt(MeltazoControlID.SpkConfig, out uSpkConfig))
			{
				uCurrSpkConfig = uSpkConfig;				
				// Nothing is changed when the device already has the requested configuration, so
				// the restore flag stays false and a later ResetSpeakerConfig leaves that
				// configuration alone.
				if (uCurrSpkConfig != ASpkConfig)
				{
					bSetSpkConfig = AMalCtrl.SetParamInt(MeltazoControlID.SpkConfig, ASpkConfig);
				}
			}
            // This is written even when nothing changed or the read failed. In that case the flag
            // becomes "0" and the stored value becomes the current config (or 0), which cancels
            // any restore pending from an earlier call.
            SetRestoreSpkConfig(bSetSpkConfig, uCurrSpkConfig, ARegPath, ARegSpkConfigRestoreKey, ARegSpkConfigValueKey);
		}

		public static void ResetSpeakerConfig(MeltazoControl AMalCtrl, UInt32 ASpkConfig, String ARegPath, String ARegSpkConfigRestoreKey, String ARegSpkConfigValueKey, String ARegSamplesPerSecValueKey, String ARegBitsPerSampleValueKey)
		{
			bool bSetSpkConfig = false;
			UInt32 uLastSpkConfig = 0;
			// Get the last value
			if (GetRestoreSpkConfig(ref bSetSpkConfig, ref uLastSpkConfig, ARegPath, ARegSpkConfigRestoreKey, ARegSpkConfigValueKey))
			{
				if (bSetSpkConfig)
				{
					if (AMalCtrl.GetParamInt(MeltazoControlID.SpkConfig, out UInt32 uCurrSpkConfig))
					{
                        // The old configuration is restored only if the device still uses the one
                        // set by SetSpeakerConfig. If something else changed it in the meantime,
                        // that newer choice is kept, and the saved format is zeroed so no format
                        // restore happens later either.
                        if(uCurrSpkConfig == ASpkConfig)
                        {
                            AMalCtrl.SetParamInt(MeltazoControlID.SpkConfig, uLastSpkConfig);
                            ResetAudioEngineDeviceFormatOfOutputEndpoint(AMalCtrl.GetCurrentPlaybackEndpointID(), ARegPath, ARegSamplesPerSecValueKey, ARegBitsPerSampleValueKey);
                        }
						else
							SetRestoreSpeakerFormat(0,0, ARegPath, ARegSamplesPerSecValueKey, ARegBitsPerSampleValueKey);
					}
					// The restore flag is cleared even when the configuration could not be read,
					// so each successful set is undone at most once.
					SetRestoreSpkConfig(false, 0, ARegPath, ARegSpkConfigRestoreKey, ARegSpkConfigValueKey);
                    
				}
			}
		}

        /// <summary>
        /// Forces the endpoint to 48000 Hz, trying 24-bit first and falling back to 16-bit if that
        /// set call fails, and passes the current format-extension GUID back unchanged. For
        /// example, an endpoint at 44100 Hz/16-bit is set to 48000/24, while one already at
        /// 48000/24 is left alone. Nothing changes when the current format cannot be read.
        /// </summary>
        public static void SetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint(String AEndpointID)
        {
            UInt32 uCurrSamplesPerSec = 0;
            UInt16 uCurrBitsPerSample = 0;
            Guid guidCurrAudioEngineFormatExID = Guid.Empty;
            MeltazoLegacy.CTAUDENDPOINTRESULT eGetAudEngRes = MeltazoLegacy.CSCTGetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint(AEndpointID,
                ref uCurrSamplesPerSec, ref uCurrBitsPerSample, ref guidCurrAudioEngineFormatExID);
            if(eGetAudEngRes == MeltazoLegacy.CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Success)
            {                
                if ((uCurrSamplesPerSec != 48000) || (uCurrBitsPerSample != 24))
                {
                    MeltazoLegacy.CTAUDENDPOINTRESULT eSetAudEngRes = MeltazoLegacy.CSCTSetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint(AEndpointID,
                        48000, 24, guidCurrAudioEngineFormatExID);
                    if (eSetAudEngRes != MeltazoLegacy.CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Success)
                    {
                        MeltazoLegacy.CSCTSetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint(AEndpointID, 48000, 16, guidCurrAudioEngineFormatExID);
                    }
                }
                
            }else
            {
                Util.PrintDebug("MonitorAOELib Error: Failed to get Windows audio engine device format of audio output endpoint");
            }
        }

        private static void ResetAudioEngineDeviceFormatOfOutputEndpoint(String AEndpointID, String ARegPath, String ARegSamplesPerSecValueKey, String ARegBitsPerSampleValueKey)
        {
            UInt32 uSamplesPerSec=0;
            UInt16 uBitsPerSample=0;
            if (GetRestoreSpeakerFormat(ref uSamplesPerSec, ref uBitsPerSample, ARegPath, ARegSamplesPerSecValueKey, ARegBitsPerSampleValueKey))
            {
                UInt32 uCurrSamplesPerSec = 0;
                UInt16 uCurrBitsPerSample = 0;
                Guid guidCurrAudioEngineFormatExID = Guid.Empty;
                MeltazoLegacy.CTAUDENDPOINTRESULT eGetAudEngRes = MeltazoLegacy.CSCTGetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint(AEndpointID,
                    ref uCurrSamplesPerSec, ref uCurrBitsPerSample, ref guidCurrAudioEngineFormatExID);
                if(eGetAudEngRes == MeltazoLegacy.CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Success)
                {
                    // The format is reverted only while the endpoint is still at the forced
                    // 48000/24. For example, saved 44100/16 with current 48000/24 leads to a set
                    // to 44100/16, while saved 48000/24 needs no call.
                    if ((uCurrSamplesPerSec == 48000) && (uCurrBitsPerSample == 24))
                    {
                        if ((uCurrSamplesPerSec != uSamplesPerSec) || (uCurrBitsPerSample != uBitsPerSample))
                            MeltazoLegacy.CSCTSetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint(AEndpointID, uSamplesPerSec, uBitsPerSample, guidCurrAudioEngineFormatExID);
                    }
                }else
                {
                    Util.PrintDebug("MonitorAOELib Error: Failed to get the required format for output endpoint");
                }
                // The saved format is zeroed whether or not the revert happened, so
                // GetRestoreSpeakerFormat returns false until SetSpeakerConfig saves a format
                // again.
                SetRestoreSpeakerFormat(0, 0, ARegPath, ARegSamplesPerSecValueKey, ARegBitsPerSampleValueKey);
            }
        }

        private static MeltazoLegacy.CTAUDENDPOINTRESULT SaveAudioEngineDeviceFormatOfOutputEndpoint(String AEndpointID, String ARegPath, String ARegSamplesPerSecValueKey, String ARegBitsPerSampleValueKey)
        {
            UInt32 uCurrSamplesPerSec = 0;
            UInt16 uCurrBitsPerSample = 0;
            Guid guidCurrAudioEngineFormatExID = Guid.Empty;
            MeltazoLegacy.CTAUDENDPOINTRESULT eRes = MeltazoLegacy.CSCTGetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint(AEndpointID,
                ref uCurrSamplesPerSec, ref uCurrBitsPerSample, ref guidCurrAudioEngineFormatExID);
            if(eRes == MeltazoLegacy.CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Success)
            {
                SetRestoreSpeakerFormat(uCurrSamplesPerSec, uCurrBitsPerSample, ARegPath, ARegSamplesPerSecValueKey, ARegBitsPerSampleValueKey);
            }else
            {
                Util.PrintDebug("MonitorAOELib Error: Failed to save the required format for output endpoint");
            }
            return eRes;
        }

        /// <summary>
        /// Always returns true. A stored config that Convert.ToUInt32 cannot parse (non-numeric or
        /// outside the UInt32 range) yields 0 and forces the flag off, so a damaged record never
        /// triggers a restore. Any flag text other than "1" also means no restore.
        /// </summary>
        private static bool GetRestoreSpkConfig(ref bool ASetSpkConfig, ref UInt32 ALastSpkConfig, String ARegPath, String ARegRestoreKey, String ARegSpkConfigValueKey)
        {
            String strRestore = MeltazoUtil.GetCurrentUserRegistryKey(ARegPath, ARegRestoreKey, "0");
            ASetSpkConfig = (strRestore == "1");

            String strLastSpkConfig = MeltazoUtil.GetCurrentUserRegistryKey(ARegPath, ARegSpkConfigValueKey, "0");
            try
            {
                ALastSpkConfig = Convert.ToUInt32(strLastSpkConfig);
            }catch
            {
                ALastSpkConfig = 0;
                ASetSpkConfig = false;
            }

            return true;
        }

        private static void SetRestoreSpkConfig(bool ASetSpkConfig, UInt32 ACurrentSpkConfig, String ARegPath, String ARegRestoreKey, String ARegSpkConfigValueKey)
        {
            MeltazoUtil.SetCurrentUserRegistryKey(ARegPath, ARegRestoreKey, ASetSpkConfig ? "1" : "0");
            MeltazoUtil.SetCurrentUserRegistryKey(ARegPath, ARegSpkConfigValueKey, ACurrentSpkConfig.ToString());
        }

        /// <summary>
        /// Missing or unparsable values fall back to 48000 and 24.
        /// </summary>
        private static bool GetRestoreSpeakerFormat(ref UInt32 ASamplesPerSec, ref UInt16 ABitsPerSample, String ARegPath, String ARegSamplesPerSecValueKey, String ARegBitsPerSampleValueKey)
        {
            String strSamplesPerSec = MeltazoUtil.GetCurrentUserRegistryKey(ARegPath, ARegSamplesPerSecValueKey, "48000");
            try
            {
                ASamplesPerSec = Convert.ToUInt32(strSamplesPerSec);
            }catch
            {
                ASamplesPerSec = 48000;
            }
            String strBitsPerSample = MeltazoUtil.GetCurrentUserRegistryKey(ARegPath, ARegBitsPerSampleValueKey, "24");
            try
            {
                ABitsPerSample = Convert.ToUInt16(strBitsPerSample);
            }catch
            {
                ABitsPerSample = 24;
            }

            // Only the 0/0 pair written by SetRestoreSpeakerFormat after a restore, or a stored
            // zero, makes this return false.
            return ((ASamplesPerSec != 0) && (ABitsPerSample != 0));
        }

        private static void SetRestoreSpeakerFormat(UInt32 ASamplesPerSec, UInt16 ABitsPerSample, String ARegPath, String ARegSamplesPerSecValueKey, String ARegBitsPerSampleValueKey)
        {
            MeltazoUtil.SetCurrentUserRegistryKey(ARegPath, ARegSamplesPerSecValueKey, ASamplesPerSec.ToString());
            MeltazoUtil.SetCurrentUserRegistryKey(ARegPath, ARegBitsPerSampleValueKey, ABitsPerSample.ToString());
        }
    }
}
