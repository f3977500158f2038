// Stand-in for the rest of the BackEnd SDK (network layer): ServerNetWork sends each request to
// GameServer, an in-process stand-in of the BackEnd game server (see GameServer.cs).
using System;
using System.Collections;
using System.Runtime.Remoting.Messaging;
using BackEnd.Value;
using UnityEngine;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace BackEnd.Value
{
    public class RequestArgument
    {
        public string RequestUrl;
        public SortedList parameterList;
    }

    public static class Token
    {
        public static string accessToken = "";
        public static string refreshToken = "";
    }
}

namespace BackEnd.Util
{
    public static class URLS
    {
        public const string SIGN_UP = "/v1/auth/custom/signup";
        public const string LOGIN = "/v1/auth/custom/login";
        public const string SERVER_TIME = "/v1/utils/time";
        public const string DEVICE_TOKEN = "/v1/push/token";
        public const string GAME_INFO = "/v1/gameinfo/";
        public const string PUBLIC_CONTENTS = "/v1/gameinfo/public/";
        public const string TABLE_LIST = "/v1/gameinfo/tables";
        public const string COUPON_LIST = "/v1/coupon";
        public const string USE_COUPON = "/v1/coupon/";
        public const string GOOGLE_RECEIPT = "/v1/receipt/google";
        public const string GET_INDATES_BY_NICKNAME = "/v1/social/nickname/";
        public const string SEND_MESSAGE = "/v1/social/message";
        public const string GET_RECEIVED_MESSAGE_LIST = "/v1/social/message/received";
        public const string GET_SENT_MESSAGE_LIST = "/v1/social/message/sent";
        public const string GET_RECEIVED_MESSAGE = "/v1/social/message/received/";
        public const string GET_SENT_MESSAGE = "/v1/social/message/sent/";
        public const string DELETE_RECEVIED_MESSAGE = "/v1/social/message/received/";
        public const string DELETE_SENT_MESSAGE = "/v1/social/message/sent/";
    }

    public class FinishChecker
    {
        public delegate void BackendCallback();
        public delegate void isCompleted(BackendReturnObject bro);

        static readonly FinishChecker instance = new FinishChecker();
        public static FinishChecker GetInstance() => instance;

        /// <summary>Ends an asynchronous request and hands its result to the caller's callback.</summary>
        public void resultCheck2(IAsyncResult asyncResult, isCompleted callback)
        {
            var call = (Func<RequestArgument, BackendReturnObject>)((AsyncResult)asyncResult).AsyncDelegate;
            BackendReturnObject bro;
            try { bro = call.EndInvoke(asyncResult); }
            catch (Exception e) { bro = new BackendReturnObject(); bro.SetStatusCode("500"); bro.SetMessage(e.Message); }
            callback(bro);
        }

        /// <summary>Runs a request on a worker thread, as the SDK's callback forms do.</summary>
        internal static void Async(Func<RequestArgument, BackendReturnObject> call, RequestArgument arg, isCompleted callback) =>
            call.BeginInvoke(arg, r => GetInstance().resultCheck2(r, callback), null);
    }

    public class ServerNetWork
    {
        static ServerNetWork instance;
        internal string clientAppId, signatureKey, os, release;

        public static void InitInstance(string clientAppId, string signatureKey, string osVersion, string deviceModel,
            string packageName, string os, string hashString, string release) =>
            instance = new ServerNetWork { clientAppId = clientAppId, signatureKey = signatureKey, os = os, release = release };

        public static ServerNetWork GetInstance() => instance;

        public BackendReturnObject GET(RequestArgument arg) => Send("GET", arg);
        public BackendReturnObject POST(RequestArgument arg) => Send("POST", arg);
        public BackendReturnObject PUT(RequestArgument arg) => Send("PUT", arg);
        public BackendReturnObject DELETE(RequestArgument arg) => Send("DELETE", arg);

        BackendReturnObject Send(string method, RequestArgument arg)
        {
            var bro = new BackendReturnObject();
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                bro.SetStatusCode("408");
                bro.SetMessage("network is not reachable");
                return bro;
            }
            var (status, body) = GameServer.Handle(method, arg.RequestUrl, arg.parameterList, Token.accessToken);
            bro.SetStatusCode(status.ToString());
            bro.SetReturnValue(body);
            if (!bro.IsSuccess()) bro.SetMessage(body);
            return bro;
        }
    }

    public class BackendUtils
    {
        public static BackendUtils InitInstance(string clientAppId, string packageName, string signatureKey, string os,
            string osVersion, string deviceModel, string hashString) => new BackendUtils();

        public BackendReturnObject GetServerTime() =>
            ServerNetWork.GetInstance().GET(new RequestArgument { RequestUrl = URLS.SERVER_TIME });
    }
}
