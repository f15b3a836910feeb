using System;
using System.Runtime.InteropServices;

namespace DorroLio
{
    /// <summary>
    /// Thin instance wrappers over the PWCSDK.dll exports. Each aDORBENOR_ method forwards its arguments
    /// unchanged and adds no checks. Names, paths and result buffers all cross as IntPtr, so the
    /// caller allocates the unmanaged memory, fills it, keeps it alive for the call and frees it
    /// afterwards.
    /// </summary>
    class PWCSDK
    {
        /// <summary>
        /// True only when DORBENOR_Init succeeded in the constructor. None of the wrappers test it, so
        /// callers must check it before using the instance.
        /// </summary>
        public bool bPWCSDK;
        
        /// <summary>
        /// Default DllImport marshaling applies: each bool return comes from a 4-byte Win32 BOOL,
        /// with any nonzero value read as true.
        /// </summary>
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_Init();
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_Deinit();
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_GetConfig([In] IntPtr name, [In, Out] IntPtr DORBENOR_Config);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_CreateConfig([In, Out] IntPtr DORBENOR_Config);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_ModifyConfig([In] IntPtr name, [In, Out] IntPtr DORBENOR_Config);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_DeleteConfig([In] IntPtr name);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_ImportConfig([In] IntPtr FilePath);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_ExportConfig([In] IntPtr name, [In, Out] IntPtr FilePath);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_GetConfigCount([In, Out] IntPtr num);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_GetConfigList([In, Out] IntPtr ConfigList);
        [DllImport("PWCSDK.dll")]
        public static extern int DORBENOR_GetConfigByIndex([In, Out] IntPtr ConfigList, int index);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_GetScanResults([In] int ScanTime, [In] IntPtr ListCount, [In, Out] IntPtr DORBENOR_Scan_Results);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_AutoProfileEnableConfig([In] IntPtr name, [In] int enable);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_ActivateConfig([In] IntPtr name);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_DeactivateConfig();
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_Connect();
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_Disconnect();
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_GetCurrentState([In, Out] IntPtr DORBENOR_WiFi_Status);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_GetPowerState([In, Out] IntPtr PowerState);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_SetPowerState([In] int PowerState);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_GetSpecificIPAddress([In, Out] IntPtr DORBENOR_IPAddress);
        /// <summary>
        /// Marked In and Out, so the native side may write back into the same buffer; it must stay
        /// valid until the call returns.
        /// </summary>
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_SetSpecificIPAddress([In, Out] IntPtr DORBENOR_IPAddress);
        [DllImport("PWCSDK.dll")]
        public static extern UInt32 DORBENOR_SetAdvancedSettings([In] IntPtr DORBENOR_Settings);
        [DllImport("PWCSDK.dll")]
        public static extern bool DORBENOR_GetVersionInfo([In, Out] IntPtr DORBENOR_VersionInfo);

        /// <summary>
        /// SDK Initiation
        /// </summary>
        public PWCSDK()
        {
            // DORBENOR_Init runs once per instance, so every PWCSDK object initializes the library
            // again.
            bPWCSDK = DORBENOR_Init();

            // After a failed init, DORBENOR_Deinit is called at once and bPWCSDK stays false.
            if (!bPWCSDK)
            {
                DORBENOR_Deinit();
            }
        }
        /// <summary>
        /// The finalizer is empty, so DORBENOR_Deinit runs only through Close or a failed constructor;
        /// garbage collection alone never calls it.
        /// </summary>
        ~PWCSDK()
        {
        }
        /// <summary>
        /// SDK Deinitiation
        /// </summary>
        public void Close()
        {
            DORBENOR_Deinit();
        }
        #region Interface for Getting status
        /// <summary>
        /// Interface for Getting status
        /// </summary>
        /// <param name="DORBENOR_WiFi_Status">A DORBENOR_WIFI_STATUS structure the status to be stored. </param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_GetCurrentState(IntPtr DORBENOR_WiFi_Status)
        {
            return DORBENOR_GetCurrentState(DORBENOR_WiFi_Status);
        }

        /// <summary>
        /// Interface for  Activate a Profile.
        /// </summary>
        /// <param name="name">A const char* that contains Profile To Add.</param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_ActivateConfig(IntPtr name)
        {
            return DORBENOR_ActivateConfig(name);
        }
        /// <summary>
        /// Interface for Deactivate a Profile.
        /// </summary>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_DeactivateConfig()
        {
            return DORBENOR_DeactivateConfig();
        }
        /// <summary>
        /// Disconnect from a connected configuration.	
        /// </summary>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_Disconnect()
        {
           return DORBENOR_Disconnect();
        }
        /// <summary>
        /// Connect using the active configuration.
        /// </summary>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_Connect()
        {
            return DORBENOR_Connect();
        }
        /// <summary>
        /// Retrieves profile counts.
        /// </summary>
        /// <param name="num">a pointer to the counts number.</param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_GetConfigCount(IntPtr num)
        {
            return DORBENOR_GetConfigCount(num);
        }
        /// <summary>
        /// Retrieves Profiles list.
        /// </summary>
        /// <param name="ConfigList">an uninitialized one-dimensional array of DORBENOR_CONFIG structures. </param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_GetConfigList(IntPtr ConfigList)
        {
            return DORBENOR_GetConfigList(ConfigList);
        }
        /// <summary>
        /// Retrieves index value base on Profiles name.
        /// </summary>
        /// <param name="ConfigList">an uninitialized one-dimensional array of DORBENOR_CONFIG structures. </param>
        /// <param name="index">the index of Profile.</param>
        /// <returns>The index value base on Profiles name.</returns>
        public int aDORBENOR_GetConfigByIndex(IntPtr ConfigList, int index)
        {
            return DORBENOR_GetConfigByIndex(ConfigList, index);
        }
        /// <summary>
        /// Retrieves specified Configuration.
        /// </summary>
        /// <param name="name">the name of profile.</param>
        /// <param name="DORBENOR_Config">buffer to hold the result.</param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_GetConfig(IntPtr name, IntPtr DORBENOR_Config)
        {
            return DORBENOR_GetConfig(name, DORBENOR_Config);
        }
        #endregion

        #region Interface for setting status
        /// <summary>
        /// Create a new Profile.
        /// </summary>
        /// <param name="DORBENOR_Config">a point to the profile to create.</param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_CreateConfig(IntPtr DORBENOR_Config)
        {
            return DORBENOR_CreateConfig(DORBENOR_Config);
        }
        /// <summary>
        /// Modify specified Configuration.
        /// </summary>
        /// <param name="name">name of the profile to modify.</param>
        /// <param name="DORBENOR_Config">the new configuration to use.</param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_ModifyConfig(IntPtr name, IntPtr DORBENOR_Config)
        {
            return DORBENOR_ModifyConfig(name, DORBENOR_Config);
        }
        /// <summary>
        /// Delete specified Configuration.	
        /// </summary>
        /// <param name="name">name of the profile to delete.</param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_DeleteConfig(IntPtr name)
        {
            return DORBENOR_DeleteConfig(name);
        }
        /// <summary>
        /// Import specified Configuration file to registry.	
        /// </summary>
        /// <param name="FilePath">the file name to import.</param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_ImportConfig(IntPtr FilePath)
        {
            return DORBENOR_ImportConfig(FilePath);
        }
        /// <summary>
        /// Export specified Configuration	out of the registry.	
        /// </summary>
        /// <param name="name">name of the profile to export.</param>
        /// <param name="FilePath">the file name to export to.</param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_ExportConfig(IntPtr name, IntPtr FilePath)
        {
            return DORBENOR_ExportConfig(name, FilePath);
        }
        /// <summary>
        /// Retrieve the station list scanned by Wi-Fi Chipset	
        /// </summary>
        /// <param name="ScanTime">the time to perform scan in seconds.</param>
        /// <param name="ListCount">the number of station scanned.</param>
        /// <param name="DORBENOR_Scan_Results">an uninitialized one-dimensional array of DORBENOR_SCAN_RESULT  structures.</param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_GetScanResults(int ScanTime, IntPtr ListCount, IntPtr DORBENOR_Scan_Results)
        {
            return DORBENOR_GetScanResults(ScanTime, ListCount, DORBENOR_Scan_Results);
        }
        /// <summary>
        /// Turn on or off the option for the profile to perform automatic profile switching..	
        /// </summary>
        /// <param name="name">name of the profile to modify.</param>
        /// <param name="enable">0 – disable auto-scan ; 1 – enable auto-scan .</param>
        /// <returns>true if successful; otherwise, false.</returns>
        public bool aDORBENOR_AutoProfileEnableConfig(IntPtr name, int enable)
        {
             return DORBENOR_AutoProfileEnableConfig(name, enable);
        }
        #endregion

        public bool aDORBENOR_GetPowerState(IntPtr PowerState)
        {
            return DORBENOR_GetPowerState(PowerState);
        }
        public bool aDORBENOR_SetPowerState(int PowerState)
        {
            return DORBENOR_SetPowerState(PowerState);
        }
        public bool aDORBENOR_GetSpecificIPAddress(IntPtr DORBENOR_IPAddress)
        {
            return DORBENOR_GetSpecificIPAddress(DORBENOR_IPAddress);
        }
        public bool aDORBENOR_SetSpecificIPAddress(IntPtr DORBENOR_IPAddress)
        {
            return DORBENOR_SetSpecificIPAddress(DORBENOR_IPAddress);
        }
        public UInt32 aDORBENOR_SetAdvancedSettings(IntPtr DORBENOR_Settings)
        {
            return DORBENOR_SetAdvancedSettings(DORBENOR_Settings);
        }
        public bool aDORBENOR_GetVersionInfo(IntPtr DORBENOR_VersionInfo)
        {
            return DORBENOR_GetVersionInfo(DORBENOR_VersionInfo);
        }

    }
}
