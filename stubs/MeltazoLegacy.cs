// Stand-in for the maker's legacy device SDK (MeltazoLegacy and MalLgcyLib): the Windows audio
// engine formats of the output endpoints and the global monitoring between them, kept in memory.
using System;
using System.Collections.Generic;

namespace Meltazo
{
    public class MeltazoLegacy
    {
        public enum CTAUDENDPOINTRESULT
        {
            CTAUDENDPOINTRESULT_Success,
            CTAUDENDPOINTRESULT_Failure
        }

        public enum CTAUDOUTPUTMONITORINGFLAG
        {
            CTAUDOUTPUTMONITORINGFLAG_ReturnErrorEvenThoughFailureMayBeRecoverable
        }

        /// <summary>
        /// Bit depths that the simulated device refuses to be set to; tests may fill it.
        /// </summary>
        public static List<UInt16> RefusedBitsPerSample = new List<UInt16>();

        private class EndpointFormat
        {
            public UInt32 SamplesPerSec = 44100;
            public UInt16 BitsPerSample = 16;
            public Guid FormatExID = Guid.Empty;
        }

        private static Dictionary<String, EndpointFormat> dictFormats = new Dictionary<String, EndpointFormat>();

        public static CTAUDENDPOINTRESULT CSCTGetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint(String AEndpointID,
            ref UInt32 ASamplesPerSec, ref UInt16 ABitsPerSample, ref Guid AFormatExID)
        {
            EndpointFormat fmtEndpoint = GetEndpointFormat(AEndpointID);
            if (fmtEndpoint == null)
                return CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Failure;
            ASamplesPerSec = fmtEndpoint.SamplesPerSec;
            ABitsPerSample = fmtEndpoint.BitsPerSample;
            AFormatExID = fmtEndpoint.FormatExID;
            return CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Success;
        }

        public static CTAUDENDPOINTRESULT CSCTSetWindowsAudioEngineDeviceFormatOfAudioOutputEndpoint(String AEndpointID,
            UInt32 ASamplesPerSec, UInt16 ABitsPerSample, Guid AFormatExID)
        {
            EndpointFormat fmtEndpoint = GetEndpointFormat(AEndpointID);
            if ((fmtEndpoint == null) || RefusedBitsPerSample.Contains(ABitsPerSample))
                return CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Failure;
            fmtEndpoint.SamplesPerSec = ASamplesPerSec;
            fmtEndpoint.BitsPerSample = ABitsPerSample;
            fmtEndpoint.FormatExID = AFormatExID;
            return CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Success;
        }

        /// <summary>
        /// The endpoint's format, which starts at 44100 Hz/16-bit; null for an empty endpoint ID.
        /// </summary>
        private static EndpointFormat GetEndpointFormat(String AEndpointID)
        {
            if (String.IsNullOrEmpty(AEndpointID))
                return null;
            if (!dictFormats.ContainsKey(AEndpointID))
                dictFormats[AEndpointID] = new EndpointFormat();
            return dictFormats[AEndpointID];
        }
    }

    public class MalLgcyLib
    {
        /// <summary>
        /// Endpoints that the simulated device reports as unavailable; tests may fill it.
        /// </summary>
        public static List<String> UnavailableEndpointIDs = new List<String>();

        /// <summary>
        /// The running monitorings, from (source, destination) endpoint to encoder.
        /// </summary>
        private static Dictionary<Tuple<String, String>, String> dictMonitors = new Dictionary<Tuple<String, String>, String>();

        public static MeltazoLegacy.CTAUDENDPOINTRESULT StartGlobalMonitorAudioOutputEndpoint(String ASrcEndpointID, String ADstEndpointID,
            String AEncoderFormat, MeltazoLegacy.CTAUDOUTPUTMONITORINGFLAG AFlag)
        {
            if (UnavailableEndpointIDs.Contains(ASrcEndpointID) || UnavailableEndpointIDs.Contains(ADstEndpointID))
                return MeltazoLegacy.CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Failure;
            dictMonitors[Tuple.Create(ASrcEndpointID, ADstEndpointID)] = AEncoderFormat;
            return MeltazoLegacy.CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Success;
        }

        public static MeltazoLegacy.CTAUDENDPOINTRESULT StopGlobalMonitorAudioOutputEndpoint(String ASrcEndpointID, String ADstEndpointID)
        {
            return dictMonitors.Remove(Tuple.Create(ASrcEndpointID, ADstEndpointID))
                ? MeltazoLegacy.CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Success
                : MeltazoLegacy.CTAUDENDPOINTRESULT.CTAUDENDPOINTRESULT_Failure;
        }

        public static bool GetGlobalMonitorAudioOutputEndpointStatus(String ASrcEndpointID, String ADstEndpointID, out String AEncoderFormat)
        {
            return dictMonitors.TryGetValue(Tuple.Create(ASrcEndpointID, ADstEndpointID), out AEncoderFormat);
        }
    }
}
