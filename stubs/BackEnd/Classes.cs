// Stand-in for the rest of the BackEnd SDK: the service classes that Backend creates. Each builds
// a RequestArgument and sends it through ServerNetWork, as Social/Message.cs does.
using System;
using System.Security.Cryptography;
using System.Text;
using BackEnd.Util;
using BackEnd.Value;
using UnityEngine;

namespace BackEnd
{
    public class TheBackendSettings : ScriptableObject
    {
        public string clientAppID = "";
        public string signatureKey = "";
        public string packageName = "";
        public bool isDevelop;
    }

    public class Back_Member
    {
        internal static Back_Member InitInstance(string packageName, string os, string osVersion, string deviceModel, string hashString) => new Back_Member();

        public BackendReturnObject CustomSignUp(string id, string password) => Auth(URLS.SIGN_UP, id, password);
        public BackendReturnObject CustomLogin(string id, string password) => Auth(URLS.LOGIN, id, password);

        BackendReturnObject Auth(string url, string id, string password)
        {
            var param = new Param();
            param.Add("customId", id);
            param.Add("customPassword", password);
            BackendReturnObject bro = ServerNetWork.GetInstance().POST(new RequestArgument { RequestUrl = url, parameterList = param.GetValue() });
            if (bro.IsSuccess())
            {
                var data = bro.GetReturnValuetoJSON();
                Token.accessToken = data["access_token"].ToString();
                Token.refreshToken = data["refresh_token"].ToString();
                PlayerPrefs.SetString("access_token", Token.accessToken);
                PlayerPrefs.SetString("refresh_token", Token.refreshToken);
            }
            return bro;
        }
    }

    public class _Coupon
    {
        internal static _Coupon InitInstance() => new _Coupon();
        public BackendReturnObject CouponList() => ServerNetWork.GetInstance().GET(new RequestArgument { RequestUrl = URLS.COUPON_LIST });
        public BackendReturnObject UseCoupon(string code) =>
            ServerNetWork.GetInstance().POST(new RequestArgument { RequestUrl = URLS.USE_COUPON + code });
    }

    public class _Receipt
    {
        internal static _Receipt InitInstance() => new _Receipt();
        public BackendReturnObject IsValidateGooglePurchase(string receipt, string description)
        {
            var param = new Param();
            param.Add("receipt", receipt ?? "");
            param.Add("description", description);
            return ServerNetWork.GetInstance().POST(new RequestArgument { RequestUrl = URLS.GOOGLE_RECEIPT, parameterList = param.GetValue() });
        }
    }

    /// <summary>
    /// These services have no methods here, whereas the BackEnd SDK's chart, notice and rank
    /// services offer calls of their own.
    /// </summary>
    public class _Chart { internal static _Chart InitInstance() => new _Chart(); }
    public class _Event { internal static _Event InitInstance() => new _Event(); }
    public class _Notice { internal static _Notice InitInstance() => new _Notice(); }
    public class _Rank { internal static _Rank InitInstance() => new _Rank(); }
    public class _TBC { internal static _TBC InitInstance(string os) => new _TBC(); }
}

namespace BackEnd.Game
{
    public class GameInfoData
    {
        internal static GameInfoData InitInstance() => new GameInfoData();

        RequestArgument InsertArgument(string table, Param param) =>
            new RequestArgument { RequestUrl = URLS.GAME_INFO + table, parameterList = param.GetValue() };

        public BackendReturnObject Insert(string table, Param param) => ServerNetWork.GetInstance().POST(InsertArgument(table, param));
        public void Insert(string table, Param param, FinishChecker.isCompleted callback) =>
            FinishChecker.Async(ServerNetWork.GetInstance().POST, InsertArgument(table, param), callback);

        public BackendReturnObject GetPublicContents(string table, int limit) =>
            ServerNetWork.GetInstance().GET(new RequestArgument { RequestUrl = URLS.PUBLIC_CONTENTS + table + "?limit=" + limit });
        public BackendReturnObject GetContentsByIndate(string table, string inDate) =>
            ServerNetWork.GetInstance().GET(new RequestArgument { RequestUrl = URLS.GAME_INFO + table + "/" + inDate });
        public BackendReturnObject GetTableList() => ServerNetWork.GetInstance().GET(new RequestArgument { RequestUrl = URLS.TABLE_LIST });
    }

    public class Probability { }
    public class GameChat { public GameChat(string clientAppId, string osVersion, string deviceModel) { } }
}

namespace BackEnd.Social
{
    public class Friend { internal static Friend InitInstance() => new Friend(); }
    public class Guild { internal static Guild InitInstance() => new Guild(); }
    public class Post { }
}

namespace BackEnd.NativeInstance
{
    public class AndroidInstance
    {
        public string HashString { get; private set; }

        /// <summary>The app's key hash: here a hash of the package name.</summary>
        public static AndroidInstance Initialize()
        {
            using (SHA1 sha = SHA1.Create())
                return new AndroidInstance { HashString = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(Application.identifier))) };
        }

        public void PutDeviceToken(FinishChecker.isCompleted callback)
        {
            var param = new Param();
            // The device's unique identifier is sent as the token, where the BackEnd SDK registers
            // the app's push-notification token.
            param.Add("token", SystemInfo.deviceUniqueIdentifier);
            FinishChecker.Async(ServerNetWork.GetInstance().PUT, new RequestArgument { RequestUrl = URLS.DEVICE_TOKEN, parameterList = param.GetValue() }, callback);
        }
    }

    public class iOSInstance
    {
        public static iOSInstance Initialize() => new iOSInstance();
    }
}
