/*
 * These tests start and stop global monitoring through XAudioMonitorAOEMgr against the in-memory
 * MeltazoControl, MeltazoLegacy and MalLgcyLib. They check the speaker configuration and the
 * playback format before, during and after monitoring. InitMonitor deletes the HKEY_CURRENT_USER
 * settings key for a hardware ID, then points the manager and the control at "<id>-src" and
 * "<id>-dst". Each test uses its own hardware ID, so registry values and the static per-endpoint
 * formats don't carry over between tests. Tests that fill the static refusal or unavailability
 * lists empty them in finally blocks.
 */
using System;
using Meltazo;
using Microsoft.Win32;
using Xunit;

namespace Meltazo.Tests
{
    public class XAudioMonitorAOEMgrTests
    {
        /// <summary>
        /// This is the speaker configuration the manager is expected to set while monitoring runs;
        /// the control starts at 3.
        /// </summary>
        private const UInt32 SPK_CONFIG_MONITOR_7_1 = 258111;

        /// <summary>
        /// Monitors the device's playback endpoint AHardwareID-src to AHardwareID-dst, with no registry
        /// state left from an earlier run.
        /// </summary>
        private static MeltazoControl InitMonitor(String AHardwareID)
        {
            // With false as the second argument, DeleteSubKeyTree does not throw when the key is
            // missing, so a first run works too.
            Registry.CurrentUser.DeleteSubKeyTree(MeltazoUtil.GetRegistrySettingsPath(AHardwareID), false);
            MeltazoControl malCtrl = new MeltazoControl();
            // The control's playback endpoint is the same one given as the monitor source, so
            // GetFormat reads the format that start and stop change.
            malCtrl.PlaybackEndpointID = AHardwareID + "-src";
            XAudioMonitorAOEMgr.InitializeMonitorInfo(AHardwareID, AHardwareID + "-src", AHardwareID + "-dst");
            return malCtrl;
        }

        private static UInt32 GetSpkConfig(MeltazoControl AMalCtrl)
        {
            UInt32 uSpkConfig;
            Assert.True(AMalCtrl.GetParamInt(MeltazoControlID.SpkConfig, out uSpkConfig));
            return uSpkConfig;
        }

        private static String GetFormat(String AEndpointID)
        {
            UInt32 uSamplesPerSec = 0;
            UInt16 uBitsPerSample = 0;
            Guid guidFormat = Guid.Empty;
            MeltazoLegacy.CSCTGetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint(AEndpointID, ref uSamplesPerSec, ref uBitsPerSample, ref guidFormat);
            return uSamplesPerSec + "/" + uBitsPerSample;
        }

        [Fact]
        public void UninitializedMonitorDoesNothing()
        {
            // Empty IDs are the state before InitializeMonitorInfo.
            XAudioMonitorAOEMgr.InitializeMonitorInfo("", "", "");
            MeltazoControl malCtrl = new MeltazoControl();
            Assert.False(XAudioMonitorAOEMgr.StartGlobalMonitorAudioOutputEndpoint(malCtrl, "DTS"));
            Assert.False(XAudioMonitorAOEMgr.GetGlobalMonitorAudioOutputEndpointStatus("DTS"));
            Assert.False(XAudioMonitorAOEMgr.StopGlobalMonitorAudioOutputEndpoint(malCtrl));
            Assert.Equal(3u, GetSpkConfig(malCtrl));
        }

        [Fact]
        public void StartThenStopRestoresDevice()
        {
            MeltazoControl malCtrl = InitMonitor("TEST_MONITOR_START_STOP");
            Assert.True(XAudioMonitorAOEMgr.StartGlobalMonitorAudioOutputEndpoint(malCtrl, "DTS"));
            Assert.Equal(SPK_CONFIG_MONITOR_7_1, GetSpkConfig(malCtrl));
            // Start sets the source to 48000 Hz/24-bit. Status is true only for the encoder
            // monitoring was started with, so "DDL" gives false.
            Assert.Equal("48000/24", GetFormat(malCtrl.PlaybackEndpointID));
            Assert.True(XAudioMonitorAOEMgr.GetGlobalMonitorAudioOutputEndpointStatus("DTS"));
            Assert.False(XAudioMonitorAOEMgr.GetGlobalMonitorAudioOutputEndpointStatus("DDL"));

            // Stop brings back the values from before start: configuration 3 and 44100/16.
            Assert.True(XAudioMonitorAOEMgr.StopGlobalMonitorAudioOutputEndpoint(malCtrl));
            Assert.Equal(3u, GetSpkConfig(malCtrl));
            Assert.Equal("44100/16", GetFormat(malCtrl.PlaybackEndpointID));
            Assert.False(XAudioMonitorAOEMgr.GetGlobalMonitorAudioOutputEndpointStatus("DTS"));
        }

        [Fact]
        public void FailedStartReportsFailureAndRestoresDevice()
        {
            MeltazoControl malCtrl = InitMonitor("TEST_MONITOR_START_FAILS");
            // The unavailable destination makes the legacy start fail. The manager then reports
            // false and leaves the configuration and format as they were before the call.
            MalLgcyLib.UnavailableEndpointIDs.Add("TEST_MONITOR_START_FAILS-dst");
            try
            {
                Assert.False(XAudioMonitorAOEMgr.StartGlobalMonitorAudioOutputEndpoint(malCtrl, "DTS"));
                Assert.Equal(3u, GetSpkConfig(malCtrl));
                Assert.Equal("44100/16", GetFormat(malCtrl.PlaybackEndpointID));
            }
            finally
            {
                MalLgcyLib.UnavailableEndpointIDs.Clear();
            }
        }

        [Fact]
        public void StopKeepsSpeakerConfigChangedByUser()
        {
            MeltazoControl malCtrl = InitMonitor("TEST_MONITOR_USER_CONFIG");
            XAudioMonitorAOEMgr.StartGlobalMonitorAudioOutputEndpoint(malCtrl, "DTS");
            // The user changes the configuration while monitoring runs, and stop keeps that value
            // instead of writing 3 back.
            malCtrl.SetParamInt(MeltazoControlID.SpkConfig, 63);
            Assert.True(XAudioMonitorAOEMgr.StopGlobalMonitorAudioOutputEndpoint(malCtrl));
            Assert.Equal(63u, GetSpkConfig(malCtrl));
        }

        [Fact]
        public void DeviceRefusing24BitGets16Bit()
        {
            MeltazoControl malCtrl = InitMonitor("TEST_MONITOR_16_BIT");
            MeltazoLegacy.RefusedBitsPerSample.Add(24);
            try
            {
                XAudioMonitorAOEMgr.StartGlobalMonitorAudioOutputEndpoint(malCtrl, "DTS");
                Assert.Equal("48000/16", GetFormat(malCtrl.PlaybackEndpointID));
            }
            finally
            {
                MeltazoLegacy.RefusedBitsPerSample.Clear();
                XAudioMonitorAOEMgr.StopGlobalMonitorAudioOutputEndpoint(malCtrl);
            }
        }

        [Fact]
        public void StopWithoutMonitoringRestoresNothing()
        {
            MeltazoControl malCtrl = InitMonitor("TEST_MONITOR_NOT_RUNNING");
            malCtrl.SetParamInt(MeltazoControlID.SpkConfig, SPK_CONFIG_MONITOR_7_1);
            // The configuration and the restore flag look as they do during monitoring, but no
            // monitor runs. Stop returns false and the configuration stays unchanged, so a
            // registry flag alone does not trigger a restore.
            MeltazoUtil.SetCurrentUserRegistryKey(MeltazoUtil.GetRegistrySettingsPath("TEST_MONITOR_NOT_RUNNING"), "MAOERestoreSpeakerConfig", "1");
            Assert.False(XAudioMonitorAOEMgr.StopGlobalMonitorAudioOutputEndpoint(malCtrl));
            Assert.Equal(SPK_CONFIG_MONITOR_7_1, GetSpkConfig(malCtrl));
        }
    }
}
