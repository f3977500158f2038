/*
 * Wraps the message endpoints (list, read, send and delete, for received and sent messages) in two
 * forms. The blocking form returns a BackendReturnObject, and the callback form starts the same
 * request through delegate BeginInvoke and returns at once. Each method builds a RequestArgument
 * from a URLS constant, in some cases with a message or receiver indate appended, and hands it to
 * the ServerNetWork instance's GET, POST or DELETE. Only sending carries parameters, built with
 * Param and passed as its SortedList. One Message instance is shared, created on demand by
 * InitInstance.
 */
namespace BackEnd.Social
{
  using System;
  using BackEnd.Util;
  using BackEnd.Value;
  using IAsyncResult = System.IAsyncResult;

  /// <summary>
  /// The class holds no per-call state: each method builds a fresh RequestArgument, so calls on the
  /// shared instance share no request data.
  /// </summary>
  public class Message
  {
    #region Singleton
    private static Message Instance;
    private static readonly object syncRoot = new object();

    /// <summary>
    /// Returns the shared instance, creating it on the first call. The second null check inside the
    /// lock stops two threads that both saw null from each building one.
    /// </summary>
    internal static Message InitInstance()
    {
      if (Instance == null)
      {
        lock (syncRoot)
        {
          if (Instance == null)
          {
            Instance = new Message();
          }
        }
      }

      return Instance;
    }
    #endregion

    /// <summary>
    /// In the blocking overload the caller waits until GET returns. The list requests take no
    /// parameters, only the fixed URL.
    /// </summary>
    public BackendReturnObject GetReceivedMessageList()
    {
      string url = URLS.GET_RECEIVED_MESSAGE_LIST;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      return ServerNetWork.GetInstance().GET(requestArgument);
    }

    public BackendReturnObject GetSentMessageList()
    {
      string url = URLS.GET_SENT_MESSAGE_LIST;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      return ServerNetWork.GetInstance().GET(requestArgument);
    }

    public BackendReturnObject GetReceivedMessage(string indate)
    {
      // indate is appended to the URL as given, with no escaping.
      string url = URLS.GET_RECEIVED_MESSAGE + indate;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      return ServerNetWork.GetInstance().GET(requestArgument);
    }

    /// <summary>
    /// The indate is joined straight onto the URL, so an empty string requests the bare
    /// GET_SENT_MESSAGE path.
    /// </summary>
    public BackendReturnObject GetSentMessage(string indate)
    {
      string url = URLS.GET_SENT_MESSAGE + indate;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      return ServerNetWork.GetInstance().GET(requestArgument);
    }

    public BackendReturnObject SendMessage(string receiver_indate, string contents)
    {
      string url = URLS.SEND_MESSAGE;

      Param param = new Param();
      // Both keys start with a letter, so Param's digit check keeps them. Its ordinal SortedList
      // puts content before receiverInDate.
      param.Add("receiverInDate", receiver_indate);
      param.Add("content", contents);

      // parameterList takes Param's SortedList itself, not the JSON text that GetJson would
      // produce.
      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url,
        parameterList = param.GetValue()
      };

      return ServerNetWork.GetInstance().POST(requestArgument);
    }

    /// <summary>
    /// The message to delete is named by the indate appended to the path, and the request goes out
    /// through DELETE with no parameters.
    /// </summary>
    public BackendReturnObject DeleteReceivedMessage(string message_indate)
    {
      string url = URLS.DELETE_RECEVIED_MESSAGE + message_indate;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      return ServerNetWork.GetInstance().DELETE(requestArgument);
    }

    public BackendReturnObject DeleteSentMessage(string message_indate)
    {
      string url = URLS.DELETE_SENT_MESSAGE + message_indate;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      return ServerNetWork.GetInstance().DELETE(requestArgument);
    }

    /// <summary>
    /// The callback overload returns once the request is handed to BeginInvoke, and the result
    /// reaches isfinish only later, through resultCheck2.
    /// </summary>
    public void GetReceivedMessageList(FinishChecker.isCompleted isfinish)
    {
      string url = URLS.GET_RECEIVED_MESSAGE_LIST;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      // BeginInvoke runs the blocking call on a thread-pool thread, so the callback does not run
      // on Unity's main thread.
      Func<RequestArgument, BackendReturnObject> GetAsync = ServerNetWork.GetInstance().GET;

      IAsyncResult result = GetAsync.BeginInvoke(requestArgument, new System.AsyncCallback((asyncResult) =>
      {
        // resultCheck2 receives the finished call's result and passes it on to isfinish.
        FinishChecker.GetInstance().resultCheck2(asyncResult, isfinish);
      }), null);
    }

    public void GetSentMessageList(FinishChecker.isCompleted isfinish)
    {
      string url = URLS.GET_SENT_MESSAGE_LIST;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      Func<RequestArgument, BackendReturnObject> GetAsync = ServerNetWork.GetInstance().GET;

      IAsyncResult result = GetAsync.BeginInvoke(requestArgument, new System.AsyncCallback((asyncResult) =>
      {
        FinishChecker.GetInstance().resultCheck2(asyncResult, isfinish);
      }), null);
    }

    /// <summary>
    /// This uses the same URL as the blocking GetReceivedMessage, so both forms reach one endpoint
    /// for a given indate.
    /// </summary>
    public void GetReceivedMessage(string indate, FinishChecker.isCompleted isfinish)
    {
      string url = URLS.GET_RECEIVED_MESSAGE + indate;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      Func<RequestArgument, BackendReturnObject> GetAsync = ServerNetWork.GetInstance().GET;

      IAsyncResult result = GetAsync.BeginInvoke(requestArgument, new System.AsyncCallback((asyncResult) =>
      {
        FinishChecker.GetInstance().resultCheck2(asyncResult, isfinish);
      }), null);
    }

    public void GetSentMessage(string indate, FinishChecker.isCompleted isfinish)
    {
      string url = URLS.GET_SENT_MESSAGE + indate;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      Func<RequestArgument, BackendReturnObject> GetAsync = ServerNetWork.GetInstance().GET;

      IAsyncResult result = GetAsync.BeginInvoke(requestArgument, new System.AsyncCallback((asyncResult) =>
      {
        FinishChecker.GetInstance().resultCheck2(asyncResult, isfinish);
      }), null);
    }

    public void SendMessage(string receiver_indate, string contents, FinishChecker.isCompleted isfinish)
    {
      string url = URLS.SEND_MESSAGE;

      Param param = new Param();
      param.Add("receiverInDate", receiver_indate);
      param.Add("content", contents);

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url,
        parameterList = param.GetValue()
      };

      // The local is named GetAsync but holds POST here, so this request carries the parameters
      // built above.
      Func<RequestArgument, BackendReturnObject> GetAsync = ServerNetWork.GetInstance().POST;

      IAsyncResult result = GetAsync.BeginInvoke(requestArgument, new System.AsyncCallback((asyncResult) =>
      {
        FinishChecker.GetInstance().resultCheck2(asyncResult, isfinish);
      }), null);
    }

    public void DeleteReceivedMessage(string message_indate, FinishChecker.isCompleted isfinish)
    {
      string url = URLS.DELETE_RECEVIED_MESSAGE + message_indate;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      // Here the delegate holds DELETE, so the asynchronous form sends the same request as the
      // blocking DeleteReceivedMessage.
      Func<RequestArgument, BackendReturnObject> GetAsync = ServerNetWork.GetInstance().DELETE;

      IAsyncResult result = GetAsync.BeginInvoke(requestArgument, new System.AsyncCallback((asyncResult) =>
      {
        FinishChecker.GetInstance().resultCheck2(asyncResult, isfinish);
      }), null);
    }

    /// <summary>
    /// This mirrors the blocking DeleteSentMessage with the same URL, handing the DELETE to
    /// BeginInvoke and reporting through isfinish.
    /// </summary>
    public void DeleteSentMessage(string message_indate, FinishChecker.isCompleted isfinish)
    {
      string url = URLS.DELETE_SENT_MESSAGE + message_indate;

      RequestArgument requestArgument = new RequestArgument
      {
        RequestUrl = url
      };

      Func<RequestArgument, BackendReturnObject> GetAsync = ServerNetWork.GetInstance().DELETE;

      IAsyncResult result = GetAsync.BeginInvoke(requestArgument, new System.AsyncCallback((asyncResult) =>
      {
        FinishChecker.GetInstance().resultCheck2(asyncResult, isfinish);
      }), null);
    }

  }
}
