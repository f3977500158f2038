/*
 * Lazily creates a single SocialBasic that holds the message, friend, guild and post services,
 * built in the private constructor the first time InitInstance runs. Gamer inDates are looked up
 * by nickname with a GET through the shared ServerNetWork instance. The lookup either returns the
 * result directly or runs via a delegate's BeginInvoke and passes the outcome to FinishChecker
 * with the caller's callback.
 */
namespace BackEnd.Social
{
  using System;
  using BackEnd.Util;
  using BackEnd.Value;

  public class SocialBasic
  {
    #region Singleton
    private static SocialBasic Instance;
    private static readonly object syncRoot = new object();

    internal static SocialBasic InitInstance()
    {
      // The inner null test under the lock stops two threads that both saw null from each building
      // an instance.
      if (Instance == null)
      {
        lock (syncRoot)
        {
          if (Instance == null)
          {
            Instance = new SocialBasic();
          }
        }
      }

      return Instance;
    }
    #endregion

    public Message Message;
    public Friend Friend;
    public Guild Guild;

    public Post Post;

    private SocialBasic()
    {
      Message = Message.InitInstance();
      Friend = Friend.InitInstance();
      Guild = Guild.InitInstance();
      Post = new Post();
    }

    public BackendReturnObject GetGamerIndateByNickname(string nickname)
    {
      string url = URLS.GET_INDATES_BY_NICKNAME + nickname;
      RequestArgument requestArgument = new RequestArgument { RequestUrl = url };

      return ServerNetWork.GetInstance().GET(requestArgument);
    }

    public void GetGamerIndateByNickname(string nickname, FinishChecker.isCompleted isCompleted)
    {
      string url = URLS.GET_INDATES_BY_NICKNAME + nickname;
      RequestArgument requestArgument = new RequestArgument { RequestUrl = url };

      Func<RequestArgument, BackendReturnObject> GetAsync = ServerNetWork.GetInstance().GET;

      // BeginInvoke runs GET on another thread, and the result reaches the caller only through
      // resultCheck2 with isCompleted.
      IAsyncResult result = GetAsync.BeginInvoke(requestArgument, new System.AsyncCallback((asyncResult) =>
      {
        FinishChecker.GetInstance().resultCheck2(asyncResult, isCompleted);
      }), null);
    }
  }
}
