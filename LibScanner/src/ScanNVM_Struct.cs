 using System;
using System.Runtime.InteropServices;

namespace LibScanner {
	public delegate bool ReadNvmDataProc (ref NVMDATA s_NVMDATA);
	public delegate bool WriteNvmDataProc (ref NVMDATA s_NVMDATA);

	/// <summary>
	/// Pack=1 keeps the fields back to back with no padding, so the managed layout matches the byte
	/// image the device stores. Changing the order or the type of any field moves every field after
	/// it.
	/// </summary>
	[StructLayout (LayoutKind.Sequential, Pack=1)]
	public struct NVMDATA_VER100 {
		/// <summary>
		/// This layout has no padding, so the offsets are fixed: CtrlID takes bytes 0-1, Version
		/// byte 2, Size byte 3, and the counters start at byte 4.
		/// </summary>
		public UInt16 CtrlID;						//reserved for further use
		public Byte Version;						//NVM structure version: Ver. 1.00
		/// <summary>
		/// Size is a single byte here, so this version can describe at most 255 bytes. Version 2.00
		/// widens it to UInt16.
		/// </summary>
		public Byte Size;							//sizeof(NVMDATA_VER100)

		//Section 1:  Copy Counter
		public UInt32 PadScanCount;					//Pad use(65000) or ADF use(1350)
		public UInt32 ADFSingleModeScanCount;		//ADF single use(1350) or both flatbed & ADF use
		public UInt32 ADFDuplexModeScanCount;		//Duplex use(1350)
		public UInt32 FlatbedScanCount;				//Flatbed only use or both flatbed & ADF use

		//Section 2:  Page Counter
		public UInt16 LeadingEdgeFletbed;
		public UInt16 SideEdgeFletbed;
		public UInt16 LeadingEdgeADFFrontPage;
		public UInt16 SideEdgeADFFrontPage;
		public UInt16 LeadingEdgeADFRearPage;
		public UInt16 SideEdgeADFRearPage;

		//Section 3:  Date
		public UInt16 BornMonth;
		public UInt16 BornDay;
		public UInt16 BornYear;
		public UInt16 FirstScanMonth;
		public UInt16 FirstScanDay;
		public UInt16 FirstScanYear;

		//Section 4:  Machine Configuration
		public UInt16 VerticalMagnification;
		public UInt16 HorizontalMagnification;
		public Byte CCDType;						//3: color CCD hybrid, 4: CIS1, 5: CIS2
		public Byte ScanSpeed;

		//Section 5:  Machine Info
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 24)]
		public char[] SN;							//serial number
		public UInt16 PowerSavingTime;
		public Byte Reserved;
		public UInt32 RollerCount;					//#of pages scanned since last replace ADF roller
		public UInt32 MultifeedCount;				//#of pages scanned since last clear multifeed
		public UInt32 JamCount;						//#of pages scanned since last clear jam

		//Section 6:  Firmware Information
		public Byte ReserveForFirmware;

		//Section 7:  OEM Nickname
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 16)]
		public char[] IdentifyInfo;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 16)]
		public char[] FormalName;

		//Section 8:  Machine Flag
		public Byte byte122;

		//Section 9:  Pre-feed
		public Byte PreFeed;
		public Byte PreFeedTime;

		//Section 10: Scanner Function Index
		public Byte FunctionIndex;
		public UInt16 PowerOffTime;
		public UInt32 PowerOnTime;
	}

	/// <summary>
	/// Reference MSXP70 Specification
	/// </summary>
	[StructLayout (LayoutKind.Sequential, Pack = 1)]
	public struct NVMDATA_VER200 {
		public UInt16 CtrlID;                           //reserved for further use
		public Byte Version;                            //NVM structure version: Ver. 2.00
		public UInt16 Size;                             //sizeof(NVMDATA_VER200)

		//Section 1:  Copy Counter
		public UInt32 PadScanCount;                     //Pad use(65000) or ADF use(1350)
		public UInt32 ADFSingleModeScanCount;           //ADF single use(1350) or both flatbed & ADF use
		public UInt32 ADFDuplexModeScanCount;           //Duplex use(1350)
		public UInt32 FlatbedScanCount;                 //Flatbed only use or both flatbed & ADF use

		//Section 2:  Page Counter
		public UInt16 LeadingEdgeFletbed;
		public UInt16 SideEdgeFletbed;
		public UInt16 LeadingEdgeADFFrontPage;
		public UInt16 SideEdgeADFFrontPage;
		public UInt16 LeadingEdgeADFRearPage;
		public UInt16 SideEdgeADFRearPage;

		//Section 3:  Date
		public UInt16 BornMonth;
		public UInt16 BornDay;
		public UInt16 BornYear;
		public UInt16 FirstScanMonth;
		public UInt16 FirstScanDay;
		public UInt16 FirstScanYear;

		//Section 4:  Machine Configuration
		public UInt16 VerticalMagnification;
		public UInt16 HorizontalMagnification;
		public Byte CCDType;                            //3: color CCD hybrid, 4: CIS1, 5: CIS2
		public Byte ScanSpeed;

		//Section 5:  Machine Info
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 24)]
		public char[] SN;                               //serial number
		public UInt16 PowerSavingTime;
		public Byte Reserved;
		public UInt32 RollerCount;                      //#of pages scanned since last replace ADF roller
		public UInt32 MultifeedCount;                   //#of pages scanned since last clear multifeed
		public UInt32 JamCount;                         //#of pages scanned since last clear jam

		//Section 6:  Firmware Information
		public Byte ReserveForFirmware;

		//Section 7:  OEM Nickname
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 16)]
		public char[] IdentifyInfo;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 16)]
		public char[] FormalName;

		//Section 8:  Machine Flag
		public Byte byte123;

		//Section 9:  Pre-feed
		public Byte PreFeed;
		public Byte PreFeedTime;

		//Section 10: Scanner Function Index
		public Byte FunctionIndex;
		public UInt16 PowerOffTime;
		public UInt32 PowerOnTime;
		/// <summary>
		/// The fields from here down exist only in version 2.00. A device image that ends after
		/// PowerOnTime leaves them unfilled.
		/// </summary>
		public UInt32 ReverseRollerCount; //#of pages scanned since last replace ADF reverse roller
		public UInt32 PickupRollerCount;  //#of pages scanned since last replace ADF reverse roller
		public UInt32 PadLife;  //use life of pad before replacing
		public UInt32 ReverseRollerLife;  //use life of reverse roller before replacing
		public UInt32 PickupRollerLife;  //use life of pickup roller before replacing
		public UInt16 ERPSettingTime;     // SW control time for Energy Saving mode
		public UInt32 ADFRollerLife;      // use life of ADF roller before replacing
		public UInt32 FrictionRollerCount;              //#of pages scanned since last replace ADF friction roller
		public UInt32 FrictionRollerLife;              //use life before replacing ADF friction roller
		public Byte LowInkCartridgeWarning;          //enable/disable low ink cartridge warning
		public UInt32 CleanCounter; //number of clean on cleaning sheet and feed to flatbed
	}

	#region StructDefine
	/// <summary>
	/// Each char array below is marshaled one byte per element, so Model is 8 bytes and
	/// FirmwareVersion is 4. Adding the fields as declared gives 44 bytes.
	/// </summary>
	[StructLayout (LayoutKind.Sequential, Pack = 1)]
	public struct SCANNERABILITY {
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 8)]
		public char[] Model;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 4)]
		public char[] FirmwareVersion;
		public UInt16 OpticalRes;
		public UInt16 MaxXRes;
		public UInt16 MaxYRes;
		public Byte DataWidth;
		public Byte HasExtendAbility;
		public Byte ImageType;
		public Byte ScanMethod;
		public UInt16 FlatbedMaxWidth;
		public UInt16 FlatbedMaxLength;
		public UInt16 ADFMaxWidth;
		public UInt16 ADFMaxLength;
		public Byte Reserved2;
		public Byte HalftoneNum;
		public Byte HighShadow;
		public Byte Invert;
		public UInt16 TransparencyMaxWidth;
		public UInt16 TransparencyMaxLength;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 6)]
		public char[] Reserved3;
	};  // sizeof(SCANNERABILITY) ==sizeof(DWORD) *8
	#endregion

	#region SCANNERABILITYEX
	/// <summary>
	/// Each member is a single bit meant to be tested against SCANNERABILITYEX.ScannerCapability.
	/// Bits can combine, so test with a mask, for example (cap &amp; (uint)kSupportAAS) != 0,
	/// rather than with equality.
	/// </summary>
	public enum V1_ScannerAbility1 : uint {
		kTransCap = 0x00000001,
		kExposureTimeCtlCap = 0x00000002,
		kFlatbedTransLightSwitchCap = 0x00000004,
		kNeedDoTransCalibration = 0x00000008,
		kSupportGrayWhite = 0x00000010,
		kSupportIndexColor = 0x00000020,
		kSupportAAS = 0x00000040,
		kSupportTET = 0x00000080,
		kNeedPutWhitePaperDoCalibration = 0x00000100,
		kNeedDoCalibrationPerTime = 0x00000200,
		kADFCanScanUnlimitedLength = 0x00000400,
		kNeedDoPaperFeedPerTime = 0x00000800,
		kSupport3X3ColorTable = 0x00001000,
		kSupport1X3Filter = 0x00002000,
		kSupportControlPowerSaveTime = 0x00004000,
		kFWSearchLeadSideEdge = 0x00008000,
		kCanDoPrescanRoughCalibraiton = 0x00010000,
		kScanner10BitCap = 0x00020000,
		kHWSupportHighShadow = 0x00040000,
		kHWSupportInvert = 0x00080000,
		kQualityModeSupport = 0x00100000,
		kSpeedModeSupport = 0x00200000,
		kNoSuportGammaTbl = 0x00400000,
		kSupportPushBotton = 0x00800000,
		kSupportKeepGammaTable = 0x01000000,
		kSupportKeepWindowParam = 0x02000000,
		kSupportXYResDifference = 0x04000000,
		Undefine1 = 0x08000000,
		kSupportLightControl = 0x10000000,
		kSupportQualitySpeedCalibration = 0x20000000,
		kTwoModeADFScan = 0x40000000,
		kSupportParameterEx2400Base = 0x80000000,
	};
	/// <summary>
	/// These bits are tested against SCANNERABILITYEX.ScannerCapability2. All 32 bits are assigned.
	/// </summary>
	public enum V1_ScannerAbility2 : uint {
		kIsPushButtonScanner = 0x00000001,
		kSupportSWCalibration = 0x00000002,
		kSupportDarkCalibration = 0x00000004,
		kADFNeedMirror = 0x00000008,
		kSWDoLineColorPack = 0x00000010,
		kSupportDetectAccessories = 0x00000020,
		kSupportASICAddressUpdate = 0x00000040,
		kSupportNVMRecord = 0x00000080,
		kSupportLightDetect = 0x00000100,
		kIsMelrovikProduct = 0x00000200,
		kSupportPRNUTest = 0x00000400,
		kSupportSWNewCalibration = 0x00000800,
		kFlatbedNeedMirror = 0x00001000,
		kSupportDuplex = 0x00002000,
		kSupportInterlaceDuplex = 0x00004000,
		kSupportDualModeADF = 0x00008000,
		kDontSupportSubstituteGray = 0x00010000,
		kSupportPaperLength = 0x00020000,
		kSupportReadBackground = 0x00040000,
		kSupportBatchScan = 0x00080000,
		kSupportLeftEdge = 0x00100000,
		kSupportRightEdge = 0x00200000,
		kSupportHTuneScanLength = 0x00400000,
		kSupportYCbCr = 0x00800000,
		kSupportContinuousScan = 0x01000000,
		kIs3PassADF = 0x02000000,
		kHaveUltraSonicSensor = 0x04000000,
		kCanMultifeedStopAndContinue = 0x08000000,
		kCanDisablePaperJamSensor = 0x10000000,
		kCanEjectPaperOppositeDirection = 0x20000000,
		kNeedCheckCalibrationData = 0x40000000,
		kSupportScanToExternalStorage = 0x80000000,
	}
	/// <summary>
	/// These bits are tested against SCANNERABILITYEX.ScannerCapability3.
	/// </summary>
	public enum V1_ScannerAbility3 : uint {
		kSupportSendUltrasonicArea = 0x00000001,
		kIntelligentMultiFeed = 0x00000002,
		kNotSupportPageScan = 0x00000004,
		kSupportPreFeed = 0x00000008,
		kSupportManageIntelligentMultiFeed = 0x00000010,
		kSupportEjectPaperAfterScan = 0x00000020,
		kSupportSanProfileList = 0x00000040,
		kSupportReadWriteNetworkValues = 0x00000080,
		kHaveFAXBoard = 0x00000100,
		kSupportAutoPowerOff = 0x00000200,
		kSupportLearningStatus = 0x00000400,
		kSupportSendPowerOffTime = 0x00000800,
		kSupportSkewDetect = 0x00001000,
		kSupportFallback = 0x00002000,
		kSupportMiscCommand = 0x00004000,
		kSupportImprinterSyncMode = 0x00008000,
		kSupportEnableScanFunction = 0x00010000,
		kSupportReadQuantizationTables = 0x00020000,
		kSupportSendQuantizationTables = 0x00040000,
		kSupport256NVRAMSize = 0x00080000,
		kSupportLCDStringTableRW = 0x00100000,
		kSupportTestPatternScan = 0x00200000,
		kSupportMotorSetting = 0x00400000,
		kSupportPaperweight = 0x00800000,
		kSupportLearningDataRead = 0x01000000,
		kSupportLearningCaliDataRead = 0x02000000,
		kSupportVirtualCDROM = 0x04000000,
		kSupportMotorSpeedDataRead = 0x08000000,
		kSupportADFEjectWithoutNextPage = 0x10000000,
		KsupportIgnoreMultifeedLength = 0x20000000,
		kSupportASICCrop = 0x40000000,
		kSupportASICDeskew = 0x80000000,
	}
	/// <summary>
	/// This is a separate bit set from the V1 enums. The same bit value has a different meaning
	/// here, so a value must only be tested against the enum of the field it came from.
	/// </summary>
	public enum V2_ScannerAbility0 : uint {
		Support_ultra_sonic_multiple_feed_detection = 0x00000001, // "ScannerState" value may be "3002"
		Support_skew_detection = 0x00000002,
		Support_HW_auto_color_detection = 0x00000004,
		Support_HW_auto_color_detection_and_FrontRear_have_separate_setting = 0x00000008,
		Support_gray_output_when_suppor_HW_auto_color_mode = 0x00000010,
		Support_BW_output_when_HW_auto_color_mode = 0x00000020,
		Support_blur_by_HW = 0x00000040,
		Support_blur_by_HW_and_FrontRear_have_separate_setting = 0x00000080,
		Support_sharpen_by_HW = 0x00000100,
		Support_sharpen_by_HW_and_FrontRear_have_separate_setting = 0x00000200,
		Ssupport_remove_background_by_HW = 0x00000400,
		Ssupport_remove_background_by_HW_and_FrontRear_have_separate_setting = 0x00000800,
		Support_blank_page_detect_by_HW = 0x00001000,
		Support_blank_page_detect_by_HW_and_FrontRear_have_separate = 0x00002000, // setting
		Support_horizontal_magnification_correction_by_HW = 0x00004000,
		Support_horizontal_magnification_correction_by_HW_and_FrontRear_have_separate_setting = 0x00008000,
		Support_vertical_magnification_correction_by_HW = 0x00010000,
		Support_vertical_magnification_correction_by_HW_and_FrontRear_have_separate_setting = 0x00020000,
		Support_Watermark_by_HW = 0x00040000,
		Support_Watermark_by_HW_and_FrontRear_have_separate_setting_HW = 0x00080000,
		Support_specify_image_mode_by_HW = 0x00100000,
		Support_specify_image_mode_by_HW_and_FrontRear_have_separate_setting = 0x00200000,
		Support_auto_orientation_by_HW = 0x00400000,
		Support_auto_orientation_by_HW_and_FrontRear_have_separate_setting = 0x00800000,
		Support_auto_crop_by_HW = 0x01000000,
		Support_auto_crop_by_HW_and_FrontRear_have_separate_setting = 0x02000000,
		Support_auto_deskew_by_HW = 0x04000000,
		Support_auto_deskew_by_HW_and_FrontRear_have_separate_setting = 0x08000000,
		Support_rotate_image_by_HW = 0x10000000,
		Support_rotate_image_by_HW_and_FrontRear_have_separate_setting = 0x20000000,
		Support_resize_image_by_HW = 0x40000000,
		Support_resize_image_by_HW_and_FrontRear_have_separate_setting = 0x80000000,
	}

	public enum V2_ScannerAbility1 : uint {
		Support_scan_with_quality_mode = 0x00000001,
		calibration_by_user = 0x00000002,
		Support_light_control_by_SW = 0x00000004,
		hardwarefirmware_support_XY_axis_different_resolution = 0x00000008,
		Need_calibration_chart_to_do_calibration = 0x00000010,
		Support_power_saving = 0x00000020,
		Support_power_off = 0x00000040,
		Support_read_special_tag_NVRAM = 0x00000080,
		Support_read_Full_size_NVRAM = 0x00000100,
		/// <summary>
		/// This member is not a single bit. It is 0x80 | 0x100, so (cap &amp; 0x180) == 0x180 means
		/// both read modes are present, while a nonzero result only means at least one is.
		/// </summary>
		Support_read_Full_size_and_special_tag_NVRAM = 0x00000180,
		Support_write_special_tag_NVRAM = 0x00000200,
		Support_write_Full_size_NVRAM = 0x00000400,
		/// <summary>
		/// This is also a combined value: 0x200 | 0x400, the two write bits above.
		/// </summary>
		Support_write_Full_size_and_special_tag_NVRAM = 0x00000600,
		Support_ADF_continuous_scan = 0x00000800,
		Support_SW_control_prefeed_time = 0x00001000,
		Support_LCD_string_table_RW = 0x00002000,
		Undefine1 = 0x00004000,
		The_alignment_is_to_the_left = 0x00008000,
		The_alignment_is_to_the_right = 0x00010000,
		Support_test_pattern_output = 0x00020000,
		Support_Read_Push_Button = 0x00040000,
		Support_TuneScanLength_for_horizontal_direction = 0x00080000,
		Support_TuneScanLength_for_vertical = 0x00100000,
		Support_WIFI = 0x00200000,
		Support_Network = 0x00400000,
		eject_paper_to_feeding = 0x00800000,
		eject_paper_to_reverse_feeding_direction = 0x01000000,
		eject_paper_to_front_side = 0x02000000,
		eject_paper_to_back = 0x04000000,
		support_catch_some_paper_after = 0x08000000,
		Direction_of_paper_eject_its_combination = 0x10000000,
		Support_ultra_sonic_multifeed_detection_area = 0x20000000,
		Support_change_background_color = 0x40000000,
		Support_control_apply_learning_data = 0x80000000,
	}
	/// <summary>
	/// 0x400, 0x800 and 0x80000000 have no member here. A mask test on those bits matches no name
	/// in this enum.
	/// </summary>
	public enum V2_ScannerAbility2 : uint {
		support_stop_scan_when_Mutifeed = 0x00000001,
		Support_without_clear_multifeed_error_to_do_next_page_scan_If_not_need_clear_manual
		= 0x00000002,
		support_eject_contro = 0x00000004,
		Undefine1 = 0x00000008,
		support_stop_scan_when_skew = 0x00000010,
		Support_without_clear_skew_error_to_do_next_page_scan_If_not_need_clear_manual = 0x00000020,
		support_eject_control = 0x00000040,
		Undefine2 = 0x00000080,
		Support_any_combination_RRGGBB = 0x00000100,
		Only_gray_level = 0x00000200,
		Support_send_LCD_display = 0x00001000,
		Support_imprinter_module = 0x00002000,
		Support_staple_detection = 0x00004000,
		Support_control_individual_ultrasonic_sensor = 0x00008000,
		Support_control_input_tray = 0x00010000,
		Support_read_LCD_display_image_limitation_table = 0x00020000,
		Support_scanner_show_selections = 0x00040000,
		Support_erase_vertical_line_by_HW = 0x00080000,
		Support_erase_vertical_line_by_HW_and_FrontRear_have_separate_setting = 0x00100000,
		Support_readwrite_job_information = 0x00200000,
		Support_descreen_by_HW = 0x00400000,
		Support_descreen_by_HW_and_FrontRear_have_separate_setting = 0x00800000,
		Support_color_matrix_by_HW = 0x01000000,
		Support_color_matrix_by_HW_and_FrontRear_have_separate_setting = 0x02000000,
		Support_send_lesser_image_count = 0x04000000,
		Not_support_Can_only_by_API = 0x08000000,
		Support_user_can_enabledisable_NVRAM_ERP_setting_time = 0x10000000,
		Support_control_ultrasonic_sensitivity = 0x20000000,
		Support_thin_paper_mode = 0x40000000,
	};
	/// <summary>
	/// The string fields total 68 bytes at one byte per char. The capability words that follow
	/// start at offset 68 with no padding.
	/// </summary>
	[StructLayout (LayoutKind.Sequential, Pack = 1)]
	public struct SCANNERABILITYEX {
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 12)]
		public char[] VendorName;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 20)]
		public char[] ModelName;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 8)]
		public char[] FirmwareVersion;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 12)]
		public char[] PortType;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 8)]
		public char[] PortAddress;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 8)]
		public char[] HalftoneIndex;
		/// <summary>
		/// refer to enum ScannerAbility1
		/// </summary>
		public UInt32 ScannerCapability;
		/// <summary>
		/// DriverFunctionSupport has no matching enum in this file.
		/// </summary>
		public UInt32 DriverFunctionSupport;
		public UInt32 ReserveA;
		public UInt16 FlatbedMaxWidth;
		public UInt16 FlatbedMaxLength;
		public UInt16 ADFMaxWidth;
		public UInt16 ADFMaxLength;
		public UInt16 OpticalRes;
		public UInt16 MaxGrayXRes;
		public UInt16 MaxGrayYRes;
		public UInt16 MaxColorXRes;
		public UInt16 MaxColorYRes;
		public UInt16 ImageType;
		public UInt16 ScanMethod;
		public UInt16 ReserveB;
		public Byte ChannelsPerPixel;
		public Byte BitsPerChannel;
		public Byte HalftoneNum;
		public Byte ErrorDiffusionNum;
		public Byte LineartPixelBound;
		public Byte GrayPixelBound;
		public Byte ColorPixelBound;
		public Byte HalftonePixelBound;
		public Byte ErrorDiffusionPixelBound;
		public Byte Gray4bitsPixelBound;
		/// <summary>
		/// ScannerAbility2
		/// </summary>
		public UInt32 ScannerCapability2;
		public UInt32 DriverFunctionSupport2;
		public UInt16 TransparencyMaxWidth;
		public UInt16 TransparencyMaxLength;
		public UInt16 MaxShadingTarget;
		public Byte ButtonNumber;
		/// <summary>
		/// ExtIndex is a UInt16 placed between two byte fields. Pack=1 keeps it unaligned, so the
		/// native side must use the same packing.
		/// </summary>
		public UInt16 ExtIndex;
		public Byte YCbCrCapability;
		public Byte UltraSonicSensorCount;
		/// <summary>
		/// ScannerAbility3
		/// </summary>
		public UInt32 ScannerCapability3;
		public Byte bLightSource;
		public Byte bBackgroundColor;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 3)]
		public char[] Reserved;
	}
	#endregion

	#region Scan Parameter
	/// <summary>
	/// The struct is passed by ref, so it is marshaled to the driver and copied back after the
	/// call. Fields the driver changes are visible to the caller afterwards.
	/// </summary>
	public delegate bool SetScanParameterProc (ref SCANPARAMETER s_SCANPARAMETER);
	/// <summary>
	/// Size is a UInt16, so a gamma table passed in one call can describe at most 65535 entries.
	/// </summary>
	public delegate bool SetGammaTableProc (byte[] pStatus, byte Color, UInt16 Size);
	public delegate bool StartScanProc ();
	public delegate bool StartScanJobProc ();
	/// <summary>
	/// Count is a UInt32 byte count for pBuffer. The buffer must be allocated at least that long
	/// before the call, because the native side writes into it.
	/// </summary>
	public delegate bool ReadScanProc (byte[] pStatus, byte[] pBuffer, UInt32 Count);
	public delegate bool ReadScanExProc (ref IO_STATUS s_IO_STATUS);
	public delegate bool StopScanProc ();
	public delegate bool TerminateDriverProc ();
	public delegate bool TuneScanLengthProc (UInt16 wDirection, UInt16 wLines, Byte byPortion);
	/// <summary>
	/// This is the version 1 scan layout. Positions and sizes are UInt16 here, while
	/// SCANPARAMETER_VER200 widens them to UInt32, so the two layouts cannot be mixed.
	/// </summary>
	[StructLayout (LayoutKind.Sequential, Pack = 1)]
	public struct SCANPARAMETER {
		public UInt16 Left;
		public UInt16 Top;
		public UInt16 Width;
		public UInt16 Length;
		public UInt16 PixelNum;
		public UInt16 LineNum;
		public Byte ScanMode;
		public Byte ScanMethod;
		public Byte BitsPerPixel;
		public Byte ScanSpeed;
		public Byte Contrast;
		public Byte Brightness;
		public Byte HTPatternNo;
		public Byte Highlight;
		public Byte Shadow;
		public Byte ColorFilter;
		public Byte Invert;
		public Byte IntelligentMultiFeedStyle;
		public UInt16 ExtScanParam;
		public UInt16 RExposure;
		public UInt16 GExposure;
		public UInt16 BExposure;
		public UInt16 XRes;
		public UInt16 YRes;
		public UInt16 RGain;
		public UInt16 GGain;
		public UInt16 BGain;
		/// <summary>
		/// lensPosition is the only signed field in this struct.
		/// </summary>
		public Int16 lensPosition;
		public Byte byBackgroundLines;
		public Byte byTotalpages;
		public Byte CompressionArgument;
		public UInt16 HiWordLength;
		public UInt16 HiWordLineNum;
		public Byte UltraSonicIntension;
		public UInt32 ExtScanParam2;
		/// <summary>
		/// These 6 char elements marshal as 6 bytes under the Ansi default, which places
		/// EnableBatchScan directly after them.
		/// </summary>
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 6)]
		public char[] Reserved;
		public Byte EnableBatchScan;
		public UInt16 wPaperLength;	             // Request height
		public UInt16 ExtIndex;	             // If  ExtSize != 0 ,ExtIndex define how to interpreter  byREV0[32]
		public UInt16 ExtSize;	             // Size of how to interpreter  byREV0[32]
	}
	[StructLayout (LayoutKind.Sequential, Pack = 1)]
	public struct SCANPARAMETER_VER200 {
		/// <summary>
		/// Version and Size sit at the start so the receiver can tell this layout from
		/// SCANPARAMETER. Size should match the marshaled size of this struct.
		/// </summary>
		public UInt16 Version;	            // 0xFF01
		public UInt16 Size;	            // Actual size of structure
		public UInt16 BaseRes;	            // base resolution
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 2)]
		public Byte[] Reserved;
		public UInt32 Left;	            // start position in unit of pixel
		public UInt32 Top;	            // start position in unit of pixel
		public UInt32 Width;	            // scan width in unit of pixel
		public UInt32 Length;	            // scan length in unit of pixel
		public UInt16 XRes;	            // unit in dpi
		public UInt16 YRes;	            // unit in dpi
		public UInt32 PixelNum;	            // max pixel num in each line
		public UInt32 LineNum;	            // lines to transfer
		public UInt32 BytesPerLine;	            // providing info
		public UInt32 ScanMode;
		public UInt16 ScanMethod;	            // Method_1P1S / Method_1P3S / Method_2P1S
		public UInt16 Compression;	            // Compression Method
		public Byte BitsPerPixel;
		public Byte SpeedMode;	            // 0  for normal speed
		/// <summary>
		/// A Char field is 2 bytes in managed memory but marshals as 1 byte under the default Ansi
		/// charset. The native value is one byte wide, and anything above 255 does not fit.
		/// </summary>
		public Char Contrast;	            // 0 for normal, positive to higher, negative to darker
		public Char Brightness;	            // 0 for normal, postive to brighter
		public Byte DitherIndex;
		public Byte Highlight;	            // 255 for highlight,
		public Byte Shadow;	            // 0 for shadow,
		public Byte ColorFilter;	            // 0 for full color, 127 for red, 128 for green, 255 for blue
		public Byte Invert;
		/// <summary>
		/// The bits are independent flags. A value of 3 requests both lead-edge search and ADF
		/// feed-length detection.
		/// </summary>
		public UInt16 CtrlMode;	            //bit 0: 1 for search lead edge.
		//bit 1: 1 for detect ADF feed length
		public Byte CacheMode;	            //0 disable, non-zero enable cache mode
		public UInt32 CacheSize;	            //total cache size if enable cache
		//variable for detecting ADF feed length
		public UInt32 JobPages;	            // number of pages to scan, 0 for no count limitation
		//variable for manual multi-feed detection
		public UInt32 DetectFeedLength;	            // length (unit in inch x 1000)
		public Byte byBackgroundLines;
		public Byte Threshold;// Threshold
		public UInt16 TuneScanLengthBottom;//Tune ScanLength for bottom, default 0.
		public UInt16 TuneScanLengthTop;	            // Tune ScanLength for Top, defuault 0.
		public UInt16 TuneScanLengthLeft;	            // Tune ScanLength for left, defuault 0.
		public UInt16 TuneScanLengthRight;	            // Tune ScanLength for right, defuault 0.
		public UInt16 ShowSelectionsLCD;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 12)]
		public Byte[] Reserved1;
		//Extend Parameter
		public UInt32 ExtParam0;		// for the extended parameter of scan mode
		public UInt32 ExtParam1;		// for the extended parameter of blur filter
		public UInt32 ExtParam2;		//for the extended parameter of auto orientation / auto crop/ auto deskew/rotate image/correct magnification
		public UInt32 ExtParam3;		// for the extended parameter of vertical line removal
		public UInt32 ExtParam4;		// for the extended parameter of color matrix
	}
	#endregion

	#region Scan Status

	/// <summary>
	/// The layout is 48 bytes: 2+2+4 bytes of header, then six 4-byte Status values and four 4-byte
	/// reserved values. C# int is always 32 bits, so each element is 4 bytes.
	/// </summary>
	[StructLayout (LayoutKind.Sequential, Pack = 1)]
	public struct STATUSLIST {
		public UInt16 Version;                   //data structure version
		public UInt16 Size;                      //data structure size
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 4)]
		public Byte[] bReserved;
		/// <summary>
		/// The Status array must have exactly the declared length for marshaling to match the 24
		/// native bytes.
		/// </summary>
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 6)]
		public int[] Status;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 4)]
		public int[] lReserved;
	}
	#endregion

	#region String Table

	/// <summary>
	/// The layout is 16 bytes: a 4-byte LanguageID followed by 12 reserved bytes.
	/// </summary>
	[StructLayout (LayoutKind.Sequential, Pack = 1)]
	public struct StringInfoHeader {
		public UInt32 LanguageID;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 12)]
		public Byte[] Reserved; // 保留,设为0
	}
	/// <summary>
	/// The layout is 260 bytes: 6 header bytes plus 254 data bytes. StrLen is a byte and can hold
	/// up to 255, but only 254 bytes of StrData exist, so a length above 254 points past the
	/// buffer.
	/// </summary>
	[StructLayout (LayoutKind.Sequential, Pack = 1)]
	public struct StringDataHeader {
		public UInt16 StringID;
		/// <summary>
		/// StrType is a single byte with no enum defined here.
		/// </summary>
		public Byte StrType;
		public Byte StrLen;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 2)]
		public Byte[] Reserved;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 254)]
		public Byte[] StrData;
	}
	#endregion
}
