/*
 * Initialize loads the settings asset, rejects an empty app ID or signature key, and collects the
 * platform name, device model and OS version with parentheses escaped. It also restores saved
 * tokens. CheckOS then maps the platform to android, ios or Editor and, on Android only, takes the
 * hash from the native instance. After that the network layer, the utilities and every service in
 * ClassSettings start, in that order, and IsInitialized is set. Once CheckOS has been reached, the
 * callback runs whether setup succeeded or threw.
 */
using BackEnd.Game;
using System;
using BackEnd.Value;

#region SocialInit
using BackEnd.Social;
#endregion

namespace BackEnd
{
    using BackEnd.Util;
    using BackEnd.NativeInstance;

    using UnityEngine;

  /// <summary>
  /// 서버 연동 기능의 중심이 되는 클래스입니다.
  /// </summary>
  public static class Backend
  {
    /// <summary>
    /// Set by CheckOS only on the matching platform; the other stays null.
    /// </summary>
    public static AndroidInstance Android = null;
    public static iOSInstance iOS = null;

    public static BackendUtils Utils = null;

    public static Back_Member BMember = null;
    public static _Chart Chart = null;
    public static _Coupon Coupon = null;
    public static _Event Event = null;
    public static _Notice Notice = null;
    public static _Rank Rank = null;
    public static _Receipt Receipt = null;
    public static _TBC TBC = null;

    public static SocialBasic Social = null;

    public static GameInfoData GameInfo;
    public static Probability Probability;
    public static GameChat Chat;

    private static readonly object syncRoot = new object();

    internal static string OSAndroid = "android";
    internal static string OSiOS = "ios";
    internal static string OSEditor = "Editor";

    private static string clientAppId = null;
    private static bool isDevelop;
    private static string hashString = null;
    private static string packageName = null;
    private static string osVersion = null;
    private static string deviceModel = null;
    internal static string os = null;

    private static string appSignatureKey = null;
    /// <summary>
    /// Becomes true only after every service in ClassSettings has been created.
    /// </summary>
    public static bool IsInitialized = false;

    public static void Initialize(FinishChecker.BackendCallback isfinish)
    {
      if (GetBackendSettings())
      {
        clientAppId = settings.clientAppID;
        appSignatureKey = settings.signatureKey;
        packageName = settings.packageName;
        isDevelop = settings.isDevelop;

        // Settings errors throw before the try below, so in this case the callback is never
        // invoked.
        if (clientAppId.Equals("") || appSignatureKey.Equals(""))
        {
          throw new Exception("Please Edit the Baceknd Settings");
        }
      }
      else
      {
        throw new Exception("Please Edit the Baceknd Settings");
      }

      // RuntimePlatform.Android becomes "android" and IPhonePlayer becomes "iphoneplayer", which
      // CheckOS maps to "ios". An editor platform such as WindowsEditor falls through to "Editor".
      os = Application.platform.ToString().ToLower();
      deviceModel = SystemInfo.deviceModel;
      osVersion = SystemInfo.operatingSystem;

      // Parentheses in device strings become "&#40" and "&#41", so "Android OS 10 (API 29)" is
      // sent as "Android OS 10 &#40API 29&#41".
      deviceModel = Escape(deviceModel);
      osVersion = Escape(osVersion);
      os = Escape(os);

      // Tokens saved by an earlier session are reloaded; PlayerPrefs returns an empty string for a
      // missing key.
      Token.accessToken = PlayerPrefs.GetString("access_token") ?? "";
      Token.refreshToken = PlayerPrefs.GetString("refresh_token") ?? "";

      bool osChecked = false;
      try
      {


        CheckOS();
        osChecked = true;
      }
      catch (Exception e)
      {
        throw e;
      }
      finally
      {
        try
        {
          // The services start only once CheckOS has normalised os and set the hash.
          if (osChecked)
          {
            // A develop build passes "t" as the last argument to the network layer, and any other
            // build passes "l".
            string release = isDevelop == true ? "t" : "l";
            ServerNetWork.InitInstance(clientAppId, appSignatureKey, osVersion, deviceModel, packageName, os, hashString, release);
            Utils = BackendUtils.InitInstance(clientAppId, packageName, appSignatureKey, os, osVersion, deviceModel, hashString);
            ClassSettings();
            IsInitialized = true;
          }
        }
        catch (Exception e)
        {
          throw e;
        }
        finally{
          // Reached whether CheckOS succeeded or threw, so the caller hears back on both paths and
          // can read IsInitialized to tell which.
          isfinish();
        }
      }   
    }

    private static string Escape(string s)
    {
      s = s.Replace("(", "&#40");
      s = s.Replace(")", "&#41");

      return s;
    }

    private static TheBackendSettings settings = null;

    private static bool GetBackendSettings()
    {
      // Looks up an asset named TheBackendSettings in a Resources folder; null means none exists
      // or it has another type.
      settings = Resources.Load("TheBackendSettings", typeof(TheBackendSettings)) as TheBackendSettings;
      if (settings == null)
      {
        return false;
      }
      // The package name always comes from the running app's identifier, overriding whatever the
      // asset holds.
      settings.packageName = Application.identifier;

      return settings != null;
    }
    private static void ClassSettings()
    {
      // The member service is the one given the hash; chat gets the app ID and device details, and
      // TBC gets only os.
      BMember = Back_Member.InitInstance(packageName, os, osVersion, deviceModel, hashString);
      Chart = _Chart.InitInstance();
      Coupon = _Coupon.InitInstance();
      Event = _Event.InitInstance();
      Notice = _Notice.InitInstance();
      Rank = _Rank.InitInstance();
      Receipt = _Receipt.InitInstance();
      TBC = _TBC.InitInstance(os);
      GameInfo = GameInfoData.InitInstance();
      Social = SocialBasic.InitInstance();
      Chat = new GameChat(clientAppId, osVersion, deviceModel);
      Probability = new Probability();
    }
    private static void CheckOS()
    {
      if (os == OSAndroid)
      {
        try
        {
          Android = AndroidInstance.Initialize();
          // hashString is assigned only on this branch; on iOS and in the editor it keeps its
          // earlier value.
          hashString = Android.HashString;
          os = OSAndroid;
        }
        catch (System.Exception e)
        {
          Debug.LogError(e.ToString());
          // The native error is logged, then replaced by a generic exception that Initialize
          // passes on once its callback has run.
          throw new Exception("AndroidInstance is not Created");
        }
      }
      else if (os == OSiOS || os == "iphoneplayer")
      {
        try
        {
          iOS = iOSInstance.Initialize();
          os = OSiOS;
        }
        catch (System.Exception e)
        {
          Debug.LogError(e.ToString());
          throw new Exception("iOSInstance is not Created");
        }
      }
      else
      {
        os = OSEditor;
      }
    }
  }
}
