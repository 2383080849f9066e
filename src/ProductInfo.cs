/*
 * Identifies which audio product this build of the control panel serves and answers the
 * product-dependent questions the UI asks. LoadProductInfo reads a product GUID from a .dat INI
 * file beside the executable and maps it to a MeltazoProductID. It then sets App.AppID and
 * computes the supported-software bit mask. SetApplicationVariables has to be called after that to
 * fill the cached group flags, because several predicates read those flags rather than the product
 * ID. Most other static methods are lookups over the stored product ID or a caller-supplied
 * hardware ID string, and return booleans, resource names, images or styles, with null or "" for
 * cases they do not list.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace Meltazo
{	
    /// <summary>
    /// All state is static, so there is one product per process, and every getter reflects whatever
    /// the last LoadProductInfo and SetApplicationVariables calls left behind.
    /// </summary>
    public class ProductInfo
    {		
        /// <summary>
        /// Product GUIDs as they must appear in the .dat file. They are const because
        /// LoadProductInfo uses them as switch case labels, which require compile-time constants.
        /// The match is an exact ordinal string comparison, so any difference in letter case or
        /// formatting leaves a value unrecognized.
        /// </summary>
        private const string MalAppGUIDMORB = "B5596D00-E342-4957-9FED-74DD5308B433";
        private const string MalAppGUIDSaturn = "53ACE671-9A2A-44B3-A00F-061B5D2F7895";
        private const string MalAppGUIDSaturnSBX = "818682E3-C06D-407B-A420-30D852995962";
        private const string MalAppGUIDMercury = "CE445A55-295B-406C-B311-E61CEA2E270A";
        private const string MalAppGUIDSBReconi = "71D14FC8-1DE4-4AEF-8C3A-5D66C3A6B6CE";
        private const string MalAppGUIDSBReconiSBX = "5EA2C4D8-8CAF-4367-B9ED-29A8E53223BD";
        private const string MalAppGUIDMars = "5D33F534-CD33-42BD-A875-394DE7396FA0";
        private const string MalAppGUIDIronman = "7D98469B-250A-44D0-9B26-CD30A1EEC80B";
        private const string MalAppGUIDIronmanSBX = "E3C8D1FF-9532-45D2-8BBC-689C3680623C";
        private const string MalAppGUIDSW20 = "BCE5E480-6036-4A82-978C-683C764562B8";
        private const string MalAppGUIDZeta = "BB5C7E6E-D2D2-4A6C-9E54-118201456D0C";
        private const string MalAppGUIDU2 = "E7D71418-3AF6-4848-8803-2082AC65E82A";
        private const string MalAppGUIDUoke = "C2576D4A-A62B-452A-A8C8-D735EDA77C17";
        private const string MalAppGUIDC4 = "C4E42121-9F98-4B2F-823B-D3A65CA80972";
        private const string MalAppGUIDESeries = "E9172A92-D19B-4015-A821-02A9619F742F";
        private const string MalAppGUIDRSeries = "2C2011FA-F8ED-459D-BED9-A9FC988343DB";
        private const string MalAppGUIDAce = "A7A0EC67-3448-4500-BA52-C980E2BE6D86";
		private const string MalAppGUIDApollo8 = "3E430A04-F545-4F3D-BCB4-400F8525FC1D";
        private const string MalAppGUIDApollo18 = "4E6AA291-AB2B-48CC-BDD5-051C7534DDD7";
        private const string MalAppGUIDApollo28 = "DC2544CA-5537-4DF3-8BAD-C4B3A7751698";
		private const string MalAppGUIDMeltazo = "A6FEC909-56E7-42E9-A066-B795CB7D1D3C";
        
        /// <summary>
        /// Hardware ID strings compared against the AHardwareID arguments of the logo, image and
        /// mic-test methods; they are also const so they can serve as case labels, and they are
        /// matched exactly.
        /// </summary>
        private const string MalHWIDSW20 = "USB_VID_041E_PID_30C2";
        private const string MalHWIDSW10 = "USB_VID_041E_PID_30C5";
        private const string MalHWIDSW8 = "USB_VID_041E_PID_30C4";
        private const string MalHWIDSW15 = "USB_VID_041E_PID_30C6";
        private const string MalHWIDSW12 = "USB_VID_041E_PID_30C7";
        private const string MalHWIDSilverbolt = "USB_VID_041E_PID_3229";
        private const string MalHWIDZetaWireless = "USB_VID_041E_PID_322A";
        private const string MalHWIDZetaWirelessLite = "USB_VID_041E_PID_3228";
        private const string MalHWIDZetaUSB = "USB_VID_041E_PID_3227";
        private const string MalHWIDU2 = "USB_VID_041E_PID_322C";
        private const string MalHWIDUoke = "USB_VID_041E_PID_322B";
        private const string MalHWIDC4 = "USB_VID_041E_PID_323D";
        private const string MalHWIDU1 = "USB_VID_041E_PID_323A";
        private const string MalHWIDU3A = "USB_VID_041E_PID_323B";
        private const string MalHWIDU3B = "USB_VID_041E_PID_323E";
        private const string MalHWIDUMic = "USB_VID_0D8C_PID_0139";
        private const string MalHWIDU3CR = "USB_VID_041E_PID_323C";
        private const string MalHWIDAce1 = "USB_VID_041E_PID_0017";
        private const string MalHWIDAce2 = "USB_VID_041E_PID_0014";
        private const string MalHWIDAce3 = "USB_VID_041E_PID_0011";
        private const string MalHWIDMars = "HDAUDIO_VEN_10EC_DEV_0899_SUBSYS_11020041";
		

        /// <summary>
        /// Defaults to Apollo18, so when LoadProductInfo fails or is never called, every product
        /// check answers as it would for Apollo18; an unrecognized GUID also leaves this value
        /// unchanged.
        /// </summary>
        private static MeltazoProductID MalProductID = MeltazoProductID.Apollo18;
		
        /// <summary>
        /// Titles that GetAppID returns for App.AppID; unlike the GUIDs these are ordinary static
        /// fields, since they are only returned and never used as case labels.
        /// </summary>
        private static string MalAppIDMORB = "Meltazo Audio Control Panel";
        private static string MalAppIDSaturn = "Sound Blaster Recon3D PCIe Control Panel";
        private static string MalAppIDSaturnSBX = "Sound Blaster Recon3D PCIe SBX Control Panel";
        private static string MalAppIDMercury = "Sound Blaster Z-Series Control Panel";
        private static string MalAppIDSBReconi = "Sound Blaster Recon3Di Control Panel";
        private static string MalAppIDSBReconiSBX = "Sound Blaster Recon3Di SBX Control Panel";
        private static string MalAppIDMars = "Sound Blaster Audigy Fx Control Panel";
        private static string MalAppIDIronman = "Sound Blaster Recon3D Control Panel";
        private static string MalAppIDIronmanSBX = "Sound Blaster Recon3D SBX Control Panel";
        private static string MalAppIDSW20 = "Sound BlasterAxx Control Panel";
		private static string MalAppIDZeta = "Sound Blaster EVO Control Panel";
        private static string MalAppIDU2 = "Sound Blaster Omni Control Panel";
        private static string MalAppIDUoke = "Sound Blaster R3/A6U Control Panel";
        private static string MalAppIDC4 = "Sound Blaster Play 2! Control Panel";
        private static string MalAppIDESeries = "Sound Blaster E-Series Control Panel";
        private static string MalAppIDRSeries = "Sound Blaster R-Series Control Panel";
        private static string MalAppIDAce = "Sound Blaster Roar Control Panel";
        private static string MalAppIDApollo8 = "THX TruStudio Control Panel";
        private static string MalAppIDApollo18 = "THX TruStudio Pro Control Panel";
        private static string MalAppIDApollo28 = "Sound Blaster X-Fi MB 3 Control Panel";
        private static string MalAppIDMeltazo = "Meltazo Audio Control Panel";
		
		/// <summary>
		/// Holds the raw GUID only after a successful load; it stays empty when the file is missing
		/// or the GUID is unknown.
		/// </summary>
		private static string CurrentAppGUID = "";
		
		/// <summary>
		/// Bit mask built by SetSupportedSoftwareFlag; it remains CTSSF_None until LoadProductInfo
		/// succeeds.
		/// </summary>
		private static UInt64 SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_None;
		
		/// <summary>
		/// Cached results computed by SetApplicationVariables. Until it runs they keep these
		/// initializers, so the predicates that read them answer false, except the Windows master
		/// volume check, which answers true.
		/// </summary>
		private static Boolean VarHostBasedProduct = false;
		private static Boolean VarUSBProduct = false;
		private static Boolean VarMeltazoCardProduct = false;
		private static Boolean VarHeadsetProduct = false;
		private static Boolean VarAdapterCentric = false;
		private static Boolean VarUIGeneration2 = false;
		private static Boolean VarShowXFiBrand = false;
		private static Boolean VarShowWindowsMasterVolume = true;
		
		
		
        /// <summary>
        /// Returns true only when the .dat file exists and its Settings entry is non-empty and
        /// equal to one of the known GUIDs. The cached Var flags are not touched here, so
        /// SetApplicationVariables has to follow a successful call.
        /// </summary>
        public static Boolean LoadProductInfo()
        {
		    // The file name is taken from the executable's own name, so renaming the exe changes
		    // which .dat is read; for example Foo.exe reads Foo.dat from its base directory.
		    string strAppDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
		    string strProdIDFileName = Util.GetAppExeNameWithoutExt() + ".dat";
		    string strProdIDFileWithPath = Path.Combine(strAppDirectory, strProdIDFileName);
            if ( File.Exists(strProdIDFileWithPath))
            {
                // A missing section or key returns the supplied default, which the next check
                // rejects the same way as a missing file.
                string strAppGUID = Util.GetIniFileString(strProdIDFileWithPath, "Settings", "6B18CF79-E415-44AF-A908-3641FB1A314E", "");
                if ( strAppGUID != "" )
                {
					// An unknown GUID returns false before any state is written, leaving the
					// product ID, App.AppID, CurrentAppGUID and the flag mask as they were.
					switch ( strAppGUID )
					{
						case MalAppGUIDMORB: 			MalProductID = MeltazoProductID.MORB; break;
						case MalAppGUIDSaturn: 			MalProductID = MeltazoProductID.Saturn; break;
						case MalAppGUIDSaturnSBX: 		MalProductID = MeltazoProductID.SaturnSBX; break;
						case MalAppGUIDMercury: 		MalProductID = MeltazoProductID.Mercury; break;
						case MalAppGUIDSBReconi: 		MalProductID = MeltazoProductID.SBReconi; break;
						case MalAppGUIDSBReconiSBX: 	MalProductID = MeltazoProductID.SBReconiSBX; break;
						case MalAppGUIDMars: 			MalProductID = MeltazoProductID.Mars; break;
						case MalAppGUIDIronman: 		MalProductID = MeltazoProductID.Ironman; break;
						case MalAppGUIDIronmanSBX: 		MalProductID = MeltazoProductID.IronmanSBX; break;
						case MalAppGUIDSW20: 			MalProductID = MeltazoProductID.SW20; break;
						case MalAppGUIDZeta: 			MalProductID = MeltazoProductID.Zeta; break;
						case MalAppGUIDU2: 				MalProductID = MeltazoProductID.U2; break;
						case MalAppGUIDUoke: 			MalProductID = MeltazoProductID.Uoke; break;
						case MalAppGUIDC4: 				MalProductID = MeltazoProductID.C4; break;
						case MalAppGUIDESeries: 		MalProductID = MeltazoProductID.ESeries; break;
						case MalAppGUIDRSeries: 		MalProductID = MeltazoProductID.RSeries; break;
						case MalAppGUIDAce: 			MalProductID = MeltazoProductID.Ace; break;
						case MalAppGUIDApollo28: 		MalProductID = MeltazoProductID.Apollo28; break;
						case MalAppGUIDApollo18: 		MalProductID = MeltazoProductID.Apollo18; break;
						case MalAppGUIDApollo8: 		MalProductID = MeltazoProductID.Apollo8; break;
						case MalAppGUIDMeltazo: 		MalProductID = MeltazoProductID.Meltazo; break;
						default: return false;
					}
					
					// These steps run only after the switch has set MalProductID, because GetAppID
					// and SetSupportedSoftwareFlag both read it.
					App.AppID = GetAppID();
					CurrentAppGUID = strAppGUID;
					
					SetSupportedSoftwareFlag();	
					return true;
                }
            }
            return false;
        }
		
        /// <summary>
        /// Reports the Apollo18 default until a load succeeds.
        /// </summary>
        public static MeltazoProductID GetMeltazoProductID()
        {
            return MalProductID;
        }
		
        public static String GetAppGUID()
        {
            return (CurrentAppGUID);
        }

        /// <summary>
        /// Reads the file again on every call instead of caching, taking the SoftwareID key of the
        /// General section. It works whether or not LoadProductInfo succeeded, and returns "" when
        /// the file or the key is absent.
        /// </summary>
        public static String GetSoftwareID()
        {
		    string strAppDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
		    string strProdIDFileName = Util.GetAppExeNameWithoutExt() + ".dat";
		    string strProdIDFileWithPath = Path.Combine(strAppDirectory, strProdIDFileName);
            if ( File.Exists(strProdIDFileWithPath))
            {
                return ( Util.GetIniFileString(strProdIDFileWithPath, "General", 
                                                              "SoftwareID", "") );
            }
            return "";
        }

		public static UInt64 GetSupportedSoftwareFlag()
		{
			return ( SupportedSoftwareFlag );
		}

        /// <summary>
        /// Recomputes every cached flag from the current product ID, overwriting the previous
        /// values, so it must run after LoadProductInfo and again if the product ever changes.
        /// </summary>
        public static void SetApplicationVariables()
        {
			// True for the three Apollo products. SaveTHXProfileOnly,
			// AllowEndpointFollowWindowsDefault and ShowMainWindowTitle return this flag directly,
			// and AllowImportExportProfile returns its negation.
			VarHostBasedProduct = ( (MalProductID == MeltazoProductID.Apollo8) || 
								    (MalProductID == MeltazoProductID.Apollo18) ||
								    (MalProductID == MeltazoProductID.Apollo28) );

			// USB and card groups do not overlap, and neither includes Apollo8/18/28 or Meltazo, so
			// IsCreativeProduct is false for those.
			VarUSBProduct = ( (MalProductID == MeltazoProductID.Ironman) || 
							  (MalProductID == MeltazoProductID.IronmanSBX) ||
							  (MalProductID == MeltazoProductID.SW20) ||
							  (MalProductID == MeltazoProductID.Zeta) || 
							  (MalProductID == MeltazoProductID.U2) || 
							  (MalProductID == MeltazoProductID.Uoke) || 
							  (MalProductID == MeltazoProductID.C4) || 
							  (MalProductID == MeltazoProductID.ESeries) || 
							  (MalProductID == MeltazoProductID.RSeries) ||
							  (MalProductID == MeltazoProductID.Ace) );
			
			VarMeltazoCardProduct = ( (MalProductID == MeltazoProductID.Mercury) || 
									  (MalProductID == MeltazoProductID.Saturn) || 
									  (MalProductID == MeltazoProductID.SaturnSBX) ||
									  (MalProductID == MeltazoProductID.SBReconi) || 
									  (MalProductID == MeltazoProductID.SBReconiSBX) || 
									  (MalProductID == MeltazoProductID.Mars) || 
									  (MalProductID == MeltazoProductID.MORB) );
			
			// Single-product flags: Zeta is the only headset product and Mercury the only
			// adapter-centric one.
			VarHeadsetProduct = (MalProductID == MeltazoProductID.Zeta);
			
			VarAdapterCentric = (MalProductID == MeltazoProductID.Mercury);
			
			// Besides the three listed products, MeltazoUtil.SupportUIGeneration2 can switch this
			// on for any product; SupportAppProfile and GetDefaultTheme both depend on the result.
			VarUIGeneration2 = ( (MalProductID == MeltazoProductID.SW20) || 
								 (MalProductID == MeltazoProductID.Zeta) ||
								 (MalProductID == MeltazoProductID.Ace) ||
								 MeltazoUtil.SupportUIGeneration2() );
			
			// Only Saturn, SBReconi and Ironman hide the brand; their SBX variants and every other
			// product, the Apollo ones included, keep it.
			VarShowXFiBrand = ( (MalProductID != MeltazoProductID.Saturn) &&
								(MalProductID != MeltazoProductID.SBReconi) &&
							    (MalProductID != MeltazoProductID.Ironman) );
			
			// Ace is the single product without the Windows master volume control.
			VarShowWindowsMasterVolume = ( (MalProductID != MeltazoProductID.Ace) );
        }
		
        /// <summary>
        /// Reads cached flags, so it reports false for every product until SetApplicationVariables
        /// has run.
        /// </summary>
        public static bool IsCreativeProduct()
        {
			return ( VarUSBProduct || VarMeltazoCardProduct );
        }
		
        public static bool IsMeltazoCardProduct()
        {
			return ( VarMeltazoCardProduct );
        }
		
        public static bool IsUSBProduct()
        {
			return ( VarUSBProduct );
        }
		
		public static bool IsHeadsetProduct()
		{
			return ( VarHeadsetProduct );
		}
		
		public static bool IsAdapterCentric()
		{
			return ( VarAdapterCentric );
		}
		
		/// <summary>
		/// Decided from the product ID itself rather than a cached flag, so this check and the
		/// other direct ID checks are correct right after LoadProductInfo, even before
		/// SetApplicationVariables runs.
		/// </summary>
		public static bool IsRecordingCentric()
		{
			return ( MalProductID == MeltazoProductID.Uoke );
		}
		
		public static bool SupportDualEndpoint()
		{
			return ( MalProductID == MeltazoProductID.Mercury );
		}
		
		public static bool SaveTHXProfileOnly()
		{
			return ( VarHostBasedProduct );
		}
		
		public static bool AllowEndpointFollowWindowsDefault()
		{
			return ( VarHostBasedProduct );
		}
		
		public static Boolean IsUIGeneration2()
		{
			return ( VarUIGeneration2 );
		}
		
		/// <summary>
		/// Narrower than IsUIGeneration2: true for Zeta only, and not influenced by MeltazoUtil.
		/// </summary>
		public static Boolean IsProfileUIGeneration2()
		{
			return ( (MalProductID == MeltazoProductID.Zeta) );
		}
		
		public static Boolean ShowXFiBrand()
		{
			return ( VarShowXFiBrand );
		}
		
		/// <summary>
		/// Ace is the one USB product excluded; Meltazo gets the mixer page even though it belongs
		/// to neither the USB nor the card group.
		/// </summary>
		public static Boolean SupportMixerPage()
		{
			// Worked case: for Ace, VarUSBProduct is true but the second term is false and Ace
			// matches neither other term, so the result is false; Apollo28 matches none of the
			// three terms.
			return ( (VarMeltazoCardProduct) ||
					 (VarUSBProduct && MalProductID != MeltazoProductID.Ace) ||
					 (MalProductID == MeltazoProductID.Meltazo) );
		}
		
		public static Boolean SupportSoftwareInputMonitoring()
		{
			// The card group minus SBReconi and SBReconiSBX, plus Meltazo; this list matches
			// SupportEncoder except that it also includes Mars.
			return ( (MalProductID == MeltazoProductID.Mercury) ||
					 (MalProductID == MeltazoProductID.Saturn) ||
					 (MalProductID == MeltazoProductID.SaturnSBX) ||
					 (MalProductID == MeltazoProductID.Mars) ||
					 (MalProductID == MeltazoProductID.MORB) ||
					 (MalProductID == MeltazoProductID.Meltazo) );
		}

		public static Boolean SupportSoftwarePlayStereoMix()
		{
			return ( (MalProductID == MeltazoProductID.Mercury) );
		}

		public static Boolean SupportRecordingDeviceRetask()
		{
			// Constant false for every product, independent of the loaded ID.
			return ( false );
		}
		
		public static Boolean SupportEndpointBalanceControl()
		{
			// True for every product except SW20.
			return ( (MalProductID != MeltazoProductID.SW20) );
		}
		
		public static Boolean SupportMicrophoneBalanceControl()
		{
			// True for every product except Zeta and U2; the check uses the product, not the
			// attached device's hardware ID.
			return ( (MalProductID != MeltazoProductID.Zeta) &&
					 (MalProductID != MeltazoProductID.U2) );
		}

		public static Boolean SupportWindowsMasterVolumeControl()
		{
			return ( VarShowWindowsMasterVolume );
		}
		
		/// <summary>
		/// Shown only for the host-based Apollo products, read from the cached flag.
		/// </summary>
		public static Boolean ShowMainWindowTitle()
		{
			return ( VarHostBasedProduct );
		}

		public static Boolean ShowNoiseReductionLogo()
		{
			return ( (MalProductID == MeltazoProductID.SW20) ||
					 (MalProductID == MeltazoProductID.Zeta) );
		}
		
		/// <summary>
		/// True only for Ironman and its SBX variant.
		/// </summary>
		public static Boolean ShowDolbyDigitalCredit()
		{
			return ( (MalProductID == MeltazoProductID.Ironman) ||
					 (MalProductID == MeltazoProductID.IronmanSBX) );
		}
		
		/// <summary>
		/// Only Apollo8 and Apollo18 have dedicated mini-view logos; Apollo28, the third host-based
		/// product, uses the general logo along with everything else.
		/// </summary>
		public static ImageSource GetMiniViewLogo()
		{	
			switch( MalProductID )
			{
				case MeltazoProductID.Apollo8: 	return ( MeltazoUtil.GetResourceImageBrush("AppLogoTHX") );
				case MeltazoProductID.Apollo18: return ( MeltazoUtil.GetResourceImageBrush("AppLogoTHXPro") );
				default: 						return ( MeltazoUtil.GetResourceImageBrush("AppLogoSB") );
			} 
		}
		
		/// <summary>
		/// Mercury and Mars share one embedded icon name, and the four Saturn and SBReconi variants
		/// share another. Any other product gets "", so callers receive no icon name for it.
		/// </summary>
		public static String GetNotifyIconFilename()
		{
			switch( MalProductID )
			{
				case MeltazoProductID.Mercury:
				case MeltazoProductID.Mars:
					{ return ( "Meltazo.Skins.ProjectIcon.NotifyIcon_SoundBlasterZ.ico" ); }
				case MeltazoProductID.Saturn:
				case MeltazoProductID.SaturnSBX:
				case MeltazoProductID.SBReconi: 
				case MeltazoProductID.SBReconiSBX:
					{ return ( "Meltazo.Skins.ProjectIcon.NotifyIcon_SoundCore.ico" ); }
			}
			return ( "" );
		}
		
		/// <summary>
		/// Resource style keys: SW20 and Zeta have their own, and every other product uses the
		/// default key.
		/// </summary>
		public static String GetAppTitleLogoStyleName()
		{
			switch( MalProductID )
			{
				case MeltazoProductID.SW20: return ( "ImageStyleTitleLogoSW20" );
				case MeltazoProductID.Zeta: return ( "ImageStyleTitleLogoSBGamma" );
				default: 					return ( "ImageStyleTitleLogoSB" );
			} 
		}

		/// <summary>
		/// The generation-2 check comes first, so an SW20, Zeta or Ace product, or any product
		/// MeltazoUtil enables, gets the gamma theme even when it is also in the red list below.
		/// </summary>
		public static String GetDefaultTheme()
		{
			// Example: Mercury normally gets the red theme, but it gets the gamma one if
			// MeltazoUtil.SupportUIGeneration2 was true when SetApplicationVariables ran. Saturn
			// or Apollo8 without that setting fall through to blue. The check reads the cached
			// flag, so it needs SetApplicationVariables first.
			if ( IsUIGeneration2() )
				return ( MeltazoUtil.MalThemeGamma );
			switch( MalProductID )
			{
				case MeltazoProductID.Mercury:
				case MeltazoProductID.Mars:
				case MeltazoProductID.U2:
				case MeltazoProductID.Uoke:
				case MeltazoProductID.C4:
				case MeltazoProductID.ESeries:
				case MeltazoProductID.RSeries: return ( MeltazoUtil.MalThemeRed );
			} 
			return ( MeltazoUtil.MalThemeBlue );
		}
		
		/// <summary>
		/// Apollo8 and Apollo18 open in mini view. CanToggleToMiniView adds Meltazo, which can
		/// switch to mini view but starts in the full window, while Apollo28 does neither.
		/// </summary>
		public static Boolean StartAppWithMiniView()
		{
			return ( (MalProductID == MeltazoProductID.Apollo18) || 
					 (MalProductID == MeltazoProductID.Apollo8) );
		}
		
        public static bool CanToggleToMiniView()
        {
            return ((MalProductID == MeltazoProductID.Apollo18) ||
                    (MalProductID == MeltazoProductID.Apollo8) ||
                    (MalProductID == MeltazoProductID.Meltazo));
        }
		
        public static bool SupportEncoder()
        {
            return ( (MalProductID == MeltazoProductID.Mercury) ||
					 (MalProductID == MeltazoProductID.Saturn) ||
					 (MalProductID == MeltazoProductID.SaturnSBX) ||
					 (MalProductID == MeltazoProductID.MORB) ||
                     (MalProductID == MeltazoProductID.Meltazo) );
        }
		
        public static bool IncludeXAudioWorkaround()
        {
            // Only U2 enables this workaround; every other product, the other USB ones included,
            // returns false.
            return ( (MalProductID == MeltazoProductID.U2) );
        }
		
        public static bool SupportJackSetupDialog()
        {
            // True only for SBReconi, SBReconiSBX, MORB and Meltazo; Mercury and Saturn, though
            // card products, do not get the dialog.
            return ( (MalProductID == MeltazoProductID.SBReconi) ||
					 (MalProductID == MeltazoProductID.SBReconiSBX) ||
					 (MalProductID == MeltazoProductID.MORB) ||
                     (MalProductID == MeltazoProductID.Meltazo) );
        }
		
		public static Boolean SupportSpeakerCalibrator()
		{
			return ( (MalProductID == MeltazoProductID.Mercury) );
		}

		public static Boolean SupportSBGamingPage()
		{
			// Apollo28 is the only host-based product with this page.
			return ( (MalProductID == MeltazoProductID.Apollo28) );
		}
		
		public static Boolean AllowImportExportProfile()
		{
			return ( !VarHostBasedProduct );
		}
		
		public static Boolean SupportAppProfile()
		{
			// Reads the cached generation-2 flag, so SW20, Zeta, Ace and any product MeltazoUtil
			// enables lose app profiles, as does Uoke. Before SetApplicationVariables runs, that
			// flag is false and only Uoke is excluded.
			return ( (MalProductID != MeltazoProductID.Uoke) && !VarUIGeneration2 );
		}
		
		public static Boolean CheckMicTestTurnOffSBX()
		{
			return ( (MalProductID == MeltazoProductID.Zeta) );
		}
		
		/// <summary>
		/// Keyed on the attached device's hardware ID rather than the product. Only the Zeta USB
		/// and Zeta Wireless Lite IDs return true; the full Zeta Wireless ID and a null argument
		/// return false.
		/// </summary>
		public static Boolean CheckMicTestTurnOffAEC( string AHardwareID )
		{
			return ( (AHardwareID == MalHWIDZetaUSB) ||
					 (AHardwareID == MalHWIDZetaWirelessLite) );
		}
		
		public static Boolean ShowActiveModeLabel()
		{
			return ( (MalProductID == MeltazoProductID.Uoke) );
		}
		
		/// <summary>
		/// Uoke is the only product with a mode button style; every other product gets null.
		/// </summary>
		public static Style GetProductModeButtonStyle()
		{
			switch( MalProductID )
			{
				case MeltazoProductID.Uoke: return ( MeltazoUtil.GetResourceStyle("ModeBigButtonStyle") );
			}
			return null;
		}
		
		public static ImageSource GetProductLogo( string AHardwareID )
		{
			// Logs the incoming ID before any check, so a debug line appears even when the result
			// is null.
			Util.PrintDebug("Product Logo: " + AHardwareID);
			// Two-level lookup: the product is checked first, and for U2, ESeries and RSeries the
			// hardware ID is checked next. An unlisted ID for those three breaks out to null,
			// while Uoke, Mars and C4 ignore the ID. Example: ESeries with the U1 ID gives the E7
			// image, and ESeries with the U2 ID gives null.
			switch( MalProductID )
			{		
				case MeltazoProductID.U2:
					switch ( AHardwareID )
					{
						case MalHWIDU2: return ( MeltazoUtil.GetResourceImageBrush("ImageProductU2") );
					}
				// Using break rather than return lets an unmatched U2 hardware ID reach the final
				// null.
				break;
				
				case MeltazoProductID.Uoke: 
					return ( MeltazoUtil.GetResourceImageBrush("ImageProductUoke") );
				
				case MeltazoProductID.Mars: 
					return ( MeltazoUtil.GetResourceImageBrush("ImageProductMars") );
				
				case MeltazoProductID.ESeries: 
					switch ( AHardwareID )
					{
						case MalHWIDU3A: return ( MeltazoUtil.GetResourceImageBrush("ImageProductE1") );
						case MalHWIDU3B: return ( MeltazoUtil.GetResourceImageBrush("ImageProductE3") );
						case MalHWIDU1: return ( MeltazoUtil.GetResourceImageBrush("ImageProductE7") );
					}
				break;
				
				case MeltazoProductID.RSeries: 
					switch ( AHardwareID )
					{
						case MalHWIDUMic: return ( MeltazoUtil.GetResourceImageBrush("ImageProductR1") );
						case MalHWIDU3CR: return ( MeltazoUtil.GetResourceImageBrush("ImageProductR5") );
					}
				break;
				
				case MeltazoProductID.C4: 
					return ( MeltazoUtil.GetResourceImageBrush("ImageProductC4") );
			}
			return null;
		}
		
		public static ImageSource GetDeviceLogo( string AHardwareID )
		{
			Util.PrintDebug("Device Logo: " + AHardwareID);
			// Depends only on the hardware ID, not the loaded product, so an attached SW, Zeta,
			// Silverbolt or Ace device gets its logo whichever product ID is active. IDs handled
			// only by GetProductLogo, such as the U and Mars ones, give null here.
			switch( AHardwareID )
			{
				case MalHWIDSW20: 					return ( MeltazoUtil.GetResourceImageBrush("ImageProductSW20") );
				case MalHWIDSW10:					return ( MeltazoUtil.GetResourceImageBrush("ImageProductSW10") );
				case MalHWIDSW8: 					return ( MeltazoUtil.GetResourceImageBrush("ImageProductSW8") );
				case MalHWIDSW15: 					return ( MeltazoUtil.GetResourceImageBrush("ImageProductSW15") );
				case MalHWIDSW12: 					return ( MeltazoUtil.GetResourceImageBrush("ImageProductSW12") );
				case MalHWIDZetaUSB: 				return ( MeltazoUtil.GetResourceImageBrush("ImageProductZetaUSB") );
				case MalHWIDZetaWirelessLite: 		return ( MeltazoUtil.GetResourceImageBrush("ImageProductZetaWirelessLite") );
				case MalHWIDZetaWireless: 			return ( MeltazoUtil.GetResourceImageBrush("ImageProductZetaWireless") );
				case MalHWIDSilverbolt: 			return ( MeltazoUtil.GetResourceImageBrush("ImageProductSilverbolt") );
				case MalHWIDAce1: 					return ( MeltazoUtil.GetResourceImageBrush("ImageProductAce1") );
				case MalHWIDAce2: 					return ( MeltazoUtil.GetResourceImageBrush("ImageProductAce2") );
				case MalHWIDAce3: 					return ( MeltazoUtil.GetResourceImageBrush("ImageProductAce3") );
			}
			return null;
		}

		public static ImageSource GetDeviceImageSource( string AHardwareID )
		{
			// Covers the same twelve hardware IDs as GetDeviceLogo but returns the device picture
			// resources instead of the product logo ones, and writes no debug line.
			switch( AHardwareID )
			{
				case MalHWIDSW20: 					return ( MeltazoUtil.GetResourceImageBrush("ImageSW20") );
				case MalHWIDSW10: 					return ( MeltazoUtil.GetResourceImageBrush("ImageSW10") );
				case MalHWIDSW8: 					return ( MeltazoUtil.GetResourceImageBrush("ImageSW8") );
				case MalHWIDSW15: 					return ( MeltazoUtil.GetResourceImageBrush("ImageSW15") );
				case MalHWIDSW12: 					return ( MeltazoUtil.GetResourceImageBrush("ImageSW12") );
				case MalHWIDSilverbolt: 			return ( MeltazoUtil.GetResourceImageBrush("ImageSilverbolt") );
				case MalHWIDZetaWireless: 			return ( MeltazoUtil.GetResourceImageBrush("ImageZetaWireless") );
				case MalHWIDZetaWirelessLite: 		return ( MeltazoUtil.GetResourceImageBrush("ImageZetaWirelessLite") );
				case MalHWIDZetaUSB: 				return ( MeltazoUtil.GetResourceImageBrush("ImageZetaUSB") );
				case MalHWIDAce1: 					return ( MeltazoUtil.GetResourceImageBrush("ImageAce1") );
				case MalHWIDAce2: 					return ( MeltazoUtil.GetResourceImageBrush("ImageAce2") );
				case MalHWIDAce3: 					return ( MeltazoUtil.GetResourceImageBrush("ImageAce3") );
			}
			return null;
		}
		
		
		/// <summary>
		/// Anything not listed, including Meltazo itself, falls to the Meltazo name; MORB and Meltazo
		/// share the same title string.
		/// </summary>
		private static String GetAppID()
		{
			// LoadProductInfo calls this after its switch has set a recognized product, so on that
			// path the default branch is reached for Meltazo.
			switch( MalProductID )
			{
				case MeltazoProductID.MORB: 			return ( MalAppIDMORB );
				case MeltazoProductID.Saturn: 			return ( MalAppIDSaturn );
				case MeltazoProductID.SaturnSBX: 		return ( MalAppIDSaturnSBX );
				case MeltazoProductID.Mercury: 			return ( MalAppIDMercury );
				case MeltazoProductID.SBReconi: 		return ( MalAppIDSBReconi );
				case MeltazoProductID.SBReconiSBX: 		return ( MalAppIDSBReconiSBX );
				case MeltazoProductID.Mars: 			return ( MalAppIDMars );
				case MeltazoProductID.Ironman: 			return ( MalAppIDIronman );
				case MeltazoProductID.IronmanSBX: 		return ( MalAppIDIronmanSBX );
				case MeltazoProductID.SW20: 			return ( MalAppIDSW20 );
				case MeltazoProductID.Zeta: 			return ( MalAppIDZeta );
				case MeltazoProductID.U2: 				return ( MalAppIDU2 );
				case MeltazoProductID.Uoke: 			return ( MalAppIDUoke );
				case MeltazoProductID.C4: 				return ( MalAppIDC4 );
				case MeltazoProductID.ESeries: 			return ( MalAppIDESeries );
				case MeltazoProductID.RSeries: 			return ( MalAppIDRSeries );
				case MeltazoProductID.Ace: 				return ( MalAppIDAce );
				case MeltazoProductID.Apollo8: 			return ( MalAppIDApollo8 );
				case MeltazoProductID.Apollo18: 		return ( MalAppIDApollo18 );
				case MeltazoProductID.Apollo28: 		return ( MalAppIDApollo28 );
				default: 								return ( MalAppIDMeltazo );
			}
		}

		/// <summary>
		/// Reset first so a repeated call never keeps bits from an earlier product; RSeries and
		/// Meltazo both receive CTSSF_All.
		/// </summary>
		private static void SetSupportedSoftwareFlag()
		{
			SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_None;
			switch( GetMeltazoProductID() )
			{
				case MeltazoProductID.SBReconi: 	SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBRecon3DiControlPanel; 		break;
				case MeltazoProductID.SBReconiSBX: 	SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBRecon3DiSBXControlPanel; 	break;
				case MeltazoProductID.Saturn: 		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBRecon3DPCIeControlPanel; 	break;
				case MeltazoProductID.SaturnSBX: 	SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBRecon3DPCIeSBXControlPanel; break;
				case MeltazoProductID.Mercury: 		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBZSeriesControlPanel; 		break;
				case MeltazoProductID.Mars: 		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBAudigyFXControlPanel; 		break;
				case MeltazoProductID.MORB: 		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBMORBControlPanel; 			break;
				case MeltazoProductID.Ironman: 		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBRecon3DControlPanel; 		break;
				case MeltazoProductID.IronmanSBX: 	SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBRecon3DSBXControlPanel; 	break;
				case MeltazoProductID.SW20: 		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBAxxControlPanel; 			break;
				case MeltazoProductID.Zeta: 		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBZetaSeriesControlPanel; 	break;
				case MeltazoProductID.U2: 			SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBU2ControlPanel; 			break;
				case MeltazoProductID.Uoke: 		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBUoKeControlPanel; 			break;
				case MeltazoProductID.C4: 			SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBC4ControlPanel; 			break;
				case MeltazoProductID.ESeries: 		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBESeriesControlPanel; 		break;
				case MeltazoProductID.RSeries: 		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_All; 				break;
				case MeltazoProductID.Ace: 			SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBACESeriesControlPanel; 		break;
				case MeltazoProductID.Apollo28: 	SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_SBXFiMB3ControlPanel; 		break;
				case MeltazoProductID.Apollo18: 	SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_THXTruStudioProControlPanel; 	break;
				case MeltazoProductID.Apollo8: 		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_THXTruStudioControlPanel; 	break;
				case MeltazoProductID.Meltazo:		SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_All; 				break;
				default: SupportedSoftwareFlag = CTGetPdtLibrary.CTSSF_None; 								break;
			}
			
			// Applied after the switch, so the MORB bit is added on top of whichever product bit
			// was chosen. For example, Mercury with this option on ends with its
			// CTSSF_SBZSeriesControlPanel bit plus the MORB bit, while a MORB product already has
			// that bit.
			if ( MeltazoUtil.AddMeltazoMORBCard() )
				SupportedSoftwareFlag |= CTGetPdtLibrary.CTSSF_SBMORBControlPanel;
		}
    }
}
