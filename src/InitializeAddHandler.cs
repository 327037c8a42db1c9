/*
 * Copies inspector settings into static fields at startup and records device details. Unless the
 * application code is "full", it fetches a remote configuration over HTTP that decides where ads
 * appear and which Google ad unit IDs to use. Start copies the fields and calls
 * checkApplicationisBlockedOrNot, which starts the request. WaitForRequest waits for the reply and
 * passes a successful one to GetApplicationConfiguration for parsing; both success and failure end
 * in banner requests. Other scenes read the static flags, and StartSkipFullAdd uses them to send
 * each scene change either through the ad scene or straight to its target.
 */
using UnityEngine;
using System.Collections;


public class InitializeAddHandler : MonoBehaviour
{
	[SerializeField] 
	private int _APiVersion = 4;
	
	private const  int NOKIA = 100;
	private const  int GOOGLE_PLAY = 102;
	
	
	[SerializeField]
	private string _BlockPageName;
	[SerializeField]
	private string _ApplicationCode;
	[SerializeField]
	private int Oreintation;
	
	private string duration = "30";
	private int mApiVersionForConfig = 5;
	
	[SerializeField]
	private string _ProductName;
	[SerializeField]
	private string _PackageName;
	
	private string mAddsData;
	
	public static string mBlockPageName;
	public static string mApplicationCode;
	
	public static string _DeviceModel;
	public static string _DeviceName;
	public static string _OperatingSystem;
	
	public static double mScreenWidth;
	public static double mScreenHeight;
	
	
	public bool _DebugTestMode;
	
	public static int mAPiVersion = 4;
	public static int mIsXna = 1;
	public static string mProductName = "3DBasketball";
	public static string mPackageName = "com.example.3DBasketball";
	public static string mDeviceId = string.Empty;
	public static string IMEI = "121";
	public static string metadata = null;
	private static string blockdata = null;
	public static System.Collections.Generic.List<string> _WrapperAddTargetUrl = new System.Collections.Generic.List<string>();
	public static System.Collections.Generic.List<string> _BannerAddTargetUrl = new System.Collections.Generic.List<string>();
	public static System.Collections.Generic.List<string> _WrapperAddImageUrl = new System.Collections.Generic.List<string>();
	public static System.Collections.Generic.List<string> _BannerAddImageUrl = new System.Collections.Generic.List<string>();
	
	public static int mBlockStatus = 0;
	public static int mAdsChangeDuration = 30;
	public static int mBannerAdsChangeDuration = 30;
	
	
	public static bool mIsApplicationFullVersion = false;
	public static bool mIsApplicationBlocked = true;
	public static bool mIsInternetConnectionRequired = false;
	public static bool mIsAddsAtBegining = true;
	public static bool mIsAddsAtMid = true;
	public static bool mIsAddsAtEnd = true;
	public static bool mIsAddsAtBanner = true;
	public static bool mIsTestModeActive = false;
	
	public static bool _isAddRequestFromGoogle = true;
	public static bool isLandScape = false;
	
	/// <summary>
	/// Read by other code. GetDeviceInformation sets it to 100 by default and to 102 once the
	/// Android device ID call returns.
	/// </summary>
	public static int mActiveClient = NOKIA;
	public static int addFetchingCount = 1;
	
	/// <summary>
	/// Target scene saved by StartSkipFullAdd, so the ad scene's loader can open it after the ad
	/// closes.
	/// </summary>
	public static string _Screen = string.Empty;
	public static string _FullScreenGoogleId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	public static string _BannerAddGoogleId = "YOUR_BANNER_AD_UNIT_ID";
	
	/// <summary>
	/// Start is 1, Middle 2 and Exit 3. In StartSkipFullAdd each one selects the begin, mid or end
	/// flag.
	/// </summary>
	public enum AddPosition{ Start = 1, Middle, Exit};
	
	public static AddPosition mAddPosition;
	
	public static GoogleAdBanner _GoogleBannerTopAd;
	public static GoogleAdBanner _GoogleBannerBottomAd;
	public static GoogleInterstialAdFull _GoogleIntertitalFullAd;
	
	void Start () 
	{
		mIsTestModeActive = _DebugTestMode;
		mProductName = _ProductName;
		
		// Only the value 1 means landscape; 0 or any other value leaves isLandScape false.
		isLandScape = Oreintation == 1 ? true : false;
		mApplicationCode = _ApplicationCode;
		mBlockPageName = _BlockPageName;
		mPackageName = _PackageName;
		mIsInternetConnectionRequired = false;
		mScreenWidth = Screen.width;
		mScreenHeight = Screen.height;
		
		GetDeviceInformation();
		
		if(mApplicationCode == "full")
		{
			mIsApplicationFullVersion = true;
		}
		else
		{
			mIsApplicationFullVersion = false;
		}
		
		// Full builds make no config request, so the position flags keep their defaults (all
		// true), mBlockStatus stays 0, and no banner request is made from this class.
		if(!mIsApplicationFullVersion)
		{
			checkApplicationisBlockedOrNot();
		}
		
		// The banners are built after the request has started. The coroutine can only resume in a
		// later frame, so they exist before WaitForRequest reaches GetGoogleRequest.
		_GoogleBannerTopAd = new GoogleAdBanner(true);
		_GoogleBannerBottomAd = new GoogleAdBanner(false);
		_GoogleIntertitalFullAd = new GoogleInterstialAdFull();
		_isAddRequestFromGoogle = true;
	}
	
	private void GetDeviceInformation()
	{
		mDeviceId = SystemInfo.deviceUniqueIdentifier;
		
		_DeviceModel = SystemInfo.deviceModel;
		_DeviceName = SystemInfo.deviceName;
		_OperatingSystem = SystemInfo.operatingSystem;
		
		// Stays NOKIA unless the Java call returns; it becomes GOOGLE_PLAY only after getDeviceId
		// succeeds. The telephony service comes from the activity; off Android the call throws.
		mActiveClient = NOKIA;
		
		try
		{
			AndroidJavaObject mActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject mPhoneTelephoneyManager = mActivity.Call<AndroidJavaObject>("getSystemService", "phone");
			IMEI = mPhoneTelephoneyManager.Call<string>("getDeviceId");
			
			mActiveClient = GOOGLE_PLAY;
		}
		catch
		{
		}
	}
	
	private void checkApplicationisBlockedOrNot()
	{
		string url = "http://www.adsserver.example/adsserver/common/get_app_config.aspx?" +
											"id="+ mBlockPageName + "&apiversion=" + mAPiVersion;
		url = "http://www.adsserver.example/adsserver/common/get_app_config.aspx?" +
											"id="+ mBlockPageName + "&apiversion=" + mApiVersionForConfig;

		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest( www ));
		
	}
	
	IEnumerator WaitForRequest(WWW www) 
	{
		// Resumes when the download finishes or fails. On error, parsing is skipped and the
		// banners are requested with the current ad settings.
		yield return www;
		
		if (www.error == null) 
		{						
			var result = www.text;
			Debug.Log("WWW Ok!: " + www.text);
							
			GetApplicationConfiguration(result);	
		}
		else
		{
			GetGoogleRequest();	
		}
		www.Dispose();
	}
	
	private void GetGoogleRequest()
	{
		_GoogleBannerTopAd.RequesGoogleAdBanner();
		_GoogleBannerBottomAd.RequesGoogleAdBanner();
	}
	
	private void GetApplicationConfiguration(string result)
	{		
		try
		{
			Debug.Log("result length"+ result.Length);
			// A one-character reply is an on/off switch handled by GetFullAndBannerConfig;
			// characters other than "0" and "1" change nothing there.
			if(result.Length == 1)
			{
				_isAddRequestFromGoogle = true;
				GetFullAndBannerConfig(result);
			}
			else
			{
				// A leading '#' means the reply only carries ad unit IDs, e.g. "#A#B".
				if(result.Substring(0,1) == "#")
				{
					_isAddRequestFromGoogle = true;
					Debug.Log("here # unity id found..");
					GetGoogleAdIdFromSerevr(result);
				}
				else
				{
					// Format: durations#metadata#blocks. For example, "30_60#m#1011_x" gives
					// mAdsChangeDuration 30, mBannerAdsChangeDuration 60, metadata "m", and flags
					// "1011".
					_isAddRequestFromGoogle = false;
					string[] _SplitResult = result.Split(new char[] {'#'});
					string[] _SplitDurationAndAddeTypeCount = _SplitResult[0].Split(new char[] {'_'});
					duration = _SplitDurationAndAddeTypeCount[0];
					mAdsChangeDuration = int.Parse(duration);
					duration = _SplitDurationAndAddeTypeCount[1];
					mBannerAdsChangeDuration = int.Parse(duration);
					
					metadata = _SplitResult[1];
					blockdata = _SplitResult[2];
					string[] _SplitBlocks = blockdata.Split(new char[] {'_'});
					mAddsData = _SplitBlocks[0];
					
					// Each of the four characters sets one position: begin, mid, end, banner. With
					// "1011", mid is false and the other three are true. A shorter string makes
					// Substring throw, leaving the later flags unchanged.
					if(mAddsData.Substring(0,1) == "1")
					{
						mIsAddsAtBegining = true;
					}
					else
					{
						mIsAddsAtBegining = false;
					}
					
					if(mAddsData.Substring(1,1) == "1")
					{
						mIsAddsAtMid = true;
					}
					else
					{
						mIsAddsAtMid = false;
					}
					
					if(mAddsData.Substring(2,1) == "1")
					{
						mIsAddsAtEnd = true;
					}
					else
					{
						mIsAddsAtEnd = false;
					}
					
					if(mAddsData.Substring(3,1) == "1")
					{
						mIsAddsAtBanner = true;
					}
					else
					{
						mIsAddsAtBanner = false;
					}
					
					// Every '_'-separated part, the flag string included, is compared with
					// mApplicationCode; any match marks the app blocked.
					foreach(string _SplitRenderFlags in _SplitBlocks)
					{
						if(_SplitRenderFlags.CompareTo(mApplicationCode) == 0)
						{
							mIsApplicationBlocked = true;
							break;
						}
					}
				}
			}
		}
		catch
		{
		}
		finally
		{		
			// The finally block runs even after a parse exception. mBlockStatus becomes 0 when
			// blocked and 1 otherwise, and the banners are requested in every case.
			if (mIsApplicationBlocked)
			{
				mBlockStatus = 0;
			}
			else
			{
				mBlockStatus = 1;
			}
			GetGoogleRequest();
		}
	}
	
	private void GetGoogleAdIdFromSerevr(string result)
	{
		try
		{
			string[] _SplitResult = result.Split(new char[] {'#'});
			
			// Missing parts throw and are caught. With "#A" only, the full-screen ID becomes "A"
			// and the banner ID keeps its earlier value.
			_FullScreenGoogleId = _SplitResult[1];
			_BannerAddGoogleId = _SplitResult[2];
		}
		catch
		{
		}
	}
	
	private void GetFullAndBannerConfig(string result)
	{
		// "0" turns off Google requests and every ad position; "1" turns them all on.
		if(result == "0")
		{
			_isAddRequestFromGoogle = false;
			mIsAddsAtBegining = false;
			mIsAddsAtMid = false;
			mIsAddsAtEnd = false;
			mIsAddsAtBanner = false;
		}
		else if(result =="1")
		{
			Debug.Log("here reult 1 excuted..");
			_isAddRequestFromGoogle = true;
			mIsAddsAtBegining = true;
			mIsAddsAtMid = true;
			mIsAddsAtEnd = true;
			mIsAddsAtBanner = true;
		}
	}

	/// <summary>
	/// Full builds never show this ad scene: they quit on Exit or on an empty target, and otherwise
	/// load the target directly.
	/// </summary>
	public  static void StartSkipFullAdd(AddPosition position, string screen = null)
	{
		_Screen = screen;
		
		if(mIsApplicationFullVersion)
		{
			if(string.IsNullOrEmpty(screen) || position == AddPosition.Exit)
			{
				Application.Quit();
			}
			else
			{
				Application.LoadLevel(screen);
			}
		}
		else
		{
			// The position is recorded so that LoadingScriptOnAdd.closedCallBack can tell an exit
			// ad from the others. If the matching flag is false, the target loads directly, or the
			// app quits at Exit.
			switch(position)
			{
				case AddPosition.Start:
					mAddPosition = AddPosition.Start;
					if(mIsAddsAtBegining)
					{
						Application.LoadLevel("AddvertismentScene");
					}
					else
					{
						Application.LoadLevel(screen);
					}
				break;
				
				case AddPosition.Middle:
					mAddPosition = AddPosition.Middle;
					if(mIsAddsAtMid)
					{
						Application.LoadLevel("AddvertismentScene");
					}
					else
					{
						Application.LoadLevel(screen);
					}
				break;
				
				case AddPosition.Exit:
					mAddPosition = AddPosition.Exit;
					if(mIsAddsAtEnd)
					{
						Application.LoadLevel("AddvertismentScene");
					}
					else
					{
						Application.Quit();
					}
				break;
			}
		}
	}
	
	void Update()
	{
		// Runs every frame, so HideGoogleBanner is called on both banners continuously while this
		// object is active.
		_GoogleBannerTopAd.HideGoogleBanner();
		_GoogleBannerBottomAd.HideGoogleBanner();
	}	
}
