/*
 * Drives monitoring from a source output endpoint to a destination endpoint for one device. The
 * hardware and endpoint IDs live in static fields that InitializeMonitorInfo must fill before any
 * other call does work. Starting applies the speaker configuration and the 48000 Hz engine format
 * through MonitorAOELib, then starts monitoring with the given encoder format, rolling those
 * changes back if the start fails. Stopping undoes the changes only after monitoring stops
 * successfully. All operations share the registry value names below, stored under a settings path
 * derived from the hardware ID.
 */
using System;

namespace Meltazo
{
	/// <summary>
	/// XAudio monitor AOE manager
	/// </summary>
	class XAudioMonitorAOEMgr
	{
        /// <summary>
        /// This value is passed both as the configuration to apply and as the value
        /// ResetSpeakerConfig checks for, so start and stop must use the same constant for a
        /// restore to happen.
        /// </summary>
        private const UInt32 SPK_CONFIG_MONITOR_7_1 = 258111;

        public static void InitializeMonitorInfo(String AHardwareID, String ASrcEndpointID, String ADstEndpointID)
        {
            strHardwareID = AHardwareID;
            strSrcEndpointID = ASrcEndpointID;
            strDstEndpointID = ADstEndpointID;
        }

        public static bool HasInitialized()
        {
            // The fields start as empty strings, so every operation returns false until
            // InitializeMonitorInfo is given three non-empty IDs.
            return ((strHardwareID != "") && (strSrcEndpointID!="") && (strDstEndpointID != ""));
        }

		public static bool StartGlobalMonitorAudioOutputEndpoint(MeltazoControl AMalCtrl, String AEncoderFormat)
		{
            if (!HasInitialized())
                return false;

			// set speaker config to 7.1
			MonitorAOELib.SetSpeakerConfig(AMalCtrl, SPK_CONFIG_MONITOR_7_1, MeltazoUtil.GetRegistrySettingsPath(strHardwareID), regstrMAOERestoreSpkConfig, regstrMAOELastSpkConfig, regstrMAOELastSpeakerSamplesPerSec, regstrMAOELastSpeakerBitsPerSample);

			// set audio Engine device format to 48kHz 24Bits
			MonitorAOELib.SetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint(strSrcEndpointID);

			// Start monitor AOE to AOE DSP with encoder
			MeltazoLegacy.CTAUDENDPOINTRESULT eGmonRes = MalLgcyLib.StartGlobalMonitorAudioOutputEndpoint(strSrcEndpointID, strDstEndpointID, AEncoderFormat,
				MeltazoLegacy.CTAUDOUTPUTMONITORINGFLAG.CTAUDOUTPUTMONITORINGFLAG_ReturnErrorEvenThoughFailureMayBeRecoverable);
			if (eGmonRes != MeltazoLegacy.CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Success)
			{
				// Monitoring did not start, so put back the speaker config and format changed above
				MonitorAOELib.ResetSpeakerConfig(AMalCtrl, SPK_CONFIG_MONITOR_7_1, MeltazoUtil.GetRegistrySettingsPath(strHardwareID), regstrMAOERestoreSpkConfig, regstrMAOELastSpkConfig, regstrMAOELastSpeakerSamplesPerSec, regstrMAOELastSpeakerBitsPerSample);
				return false;
			}

			return true;
		}

		public static bool StopGlobalMonitorAudioOutputEndpoint(MeltazoControl AMalCtrl)
		{
            if (!HasInitialized())
                return false;

			// Stop monitor AOE to AOE DSP
			MeltazoLegacy.CTAUDENDPOINTRESULT  eGmonRes = MalLgcyLib.StopGlobalMonitorAudioOutputEndpoint(strSrcEndpointID, strDstEndpointID);
			// On failure the saved registry records are left in place, so a later successful stop
			// can still restore the original settings.
			if (eGmonRes == MeltazoLegacy.CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Success)
			{
				// Reset the speaker format to use clear r3 default speaker format
				MonitorAOELib.ResetSpeakerConfig(AMalCtrl, SPK_CONFIG_MONITOR_7_1, MeltazoUtil.GetRegistrySettingsPath(strHardwareID), regstrMAOERestoreSpkConfig, regstrMAOELastSpkConfig, regstrMAOELastSpeakerSamplesPerSec, regstrMAOELastSpeakerBitsPerSample);
				return true; 
			}else
				return false;
		}

		public static bool GetGlobalMonitorAudioOutputEndpointStatus(String AEncoderFormat)
		{
			if (!HasInitialized())
				return false;

			// Get the monitor encoder format
			String strEncoder;
			if (MalLgcyLib.GetGlobalMonitorAudioOutputEndpointStatus(strSrcEndpointID, strDstEndpointID, out strEncoder))
			{
				// This uses ordinal string equality, so a monitor running with a different encoder
				// format reports false.
				return (strEncoder == AEncoderFormat);
			}else
				return false;
		}

        static string regstrMAOERestoreSpkConfig = "MAOERestoreSpeakerConfig";
        static string regstrMAOELastSpkConfig = "MAOELastSpeakerConfig";
        static string regstrMAOELastSpeakerSamplesPerSec = "MAOELastSpeakerSamplesPerSec";
        static string regstrMAOELastSpeakerBitsPerSample = "MAOELastSpeakerBitsPerSample";

        static string strHardwareID = "";
        static string strSrcEndpointID = "";
        static string strDstEndpointID = "";
	}
}
