/*
 * Talks to the BackEnd game server. It reads server time as seconds since 1970, writes player
 * snapshots, cloud strings and sale records as rows, and reads published films back as Fdata
 * dictionaries keyed from 1. The reads use the SDK's blocking calls, so they hold the frame until
 * the server answers. Inserts with a callback store the returned row inDate in cloudid or dataid
 * when they succeed. Both film readers also refill parallel nickname and inDate lists, where
 * position n - 1 belongs to dictionary key n. Building each Fdata needs FloorInfo's daytime and
 * cleantime and Timer's week, all cached in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BackEnd;
using System;
using TMPro;

public class NetworkM : MonoBehaviour
{
    public GameObject Property;
    public GameObject Time;
    public GameObject FloorInfo;
    public GameObject LevelM;
    public GameObject BuildingInfo;
    public GameObject Idlepop;
    private FloorInfo floorinfo;
    private Property property;
    private Timer timer;
    private LevelM levelm;
    private BuildingInfo buildinginfo;
    private Idle idle;
    /// <summary>
    /// Row count from the last successful Usermovieget read.
    /// </summary>
    public int usermoviecount;
    public int soldcount;
    public bool firstcheck;
    bool isSuccess = false;
    BackendReturnObject bro = new BackendReturnObject();
    public string id, dataid, cloudid, nickname;
    /// <summary>
    /// The first pair is filled by Usermovieget and the second by Popmovieget; position n - 1 in
    /// each matches key n of the dictionary that call returns.
    /// </summary>
    public List<string> usernicknamelist, indatelist, usernicknamelist2, indatelist2;
    /// <summary>
    /// mytimestamp and quittimestamp hold seconds since 1970 from server time. nomoreupdate counts
    /// the Usermoviesold calls that actually sent rows.
    /// </summary>
    public int mytimestamp, every10mstamp, quittimestamp, nomoreupdate;

    /// <summary>
    /// Caches the component references on the linked objects; Start and every later call depend on
    /// them.
    /// </summary>
    void Awake()
    {
        SceneController scenecontroller = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneController>();
        scenecontroller.LoadingScreen.SetActive(false);
        id = scenecontroller.ID;
        property = this.Property.GetComponent<Property>();
        timer = Time.GetComponent<Timer>();
        floorinfo = this.FloorInfo.GetComponent<FloorInfo>();
        levelm = this.LevelM.GetComponent<LevelM>();
        buildinginfo = this.BuildingInfo.GetComponent<BuildingInfo>();
        idle = Idlepop.GetComponent<Idle>();
        if (firstcheck && Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Server utcTime minus the 1970 epoch gives elapsed seconds. This runs only while
            // firstcheck is true and the network is reachable, and then clears firstcheck so it
            // does not run again.
            TimeSpan timestamp = DateTime.Parse(Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString()) - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
            mytimestamp = (int)timestamp.TotalSeconds;
            firstcheck = false;
        }

    }
    /// <summary>
    /// Online only: opens the idle popup, runs its coin calculation and registers the Android
    /// device token. The token result is only logged.
    /// </summary>
    private void Start()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Idlepop.SetActive(true);
            idle.Calcoin();
            Backend.Android.PutDeviceToken((BackendReturnObject bro) =>
            {
                Debug.Log(bro);
            });
        }
    }
    /// <summary>
    /// Stores one string in the cloud table; if the insert fails, cloudid keeps its old value.
    /// </summary>
    public void CloudUpdate(string i)
    {
        Param param1 = new Param();
        param1.Add("c", i);
        Backend.GameInfo.Insert("cloud", param1, (insertComplete) =>
        {
            if (insertComplete.IsSuccess())
            {
                cloudid = insertComplete.GetInDate();
            }
        });
    }

    /// <summary>
    /// Same conversion as in Awake but with no reachability check, so it blocks on the server and
    /// needs a connection.
    /// </summary>
    public void Quittimecheck()
    {
        TimeSpan timestamp = DateTime.Parse(Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString()) - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
        quittimestamp = (int)timestamp.TotalSeconds;
    }

    /// <summary>
    /// Saves currency, day, level and floor to the item table. There is no callback, so the insert
    /// result is dropped.
    /// </summary>
    public void BackendAdd()
    {
        Param param1 = new Param();
        param1.Add("coin", property.coin);
        param1.Add("gem", property.gem);
        param1.Add("energy", property.energy);
        param1.Add("day", timer.day);
        param1.Add("level", levelm.theatherlevel);
        param1.Add("floor", buildinginfo.currentfloor);
        Backend.GameInfo.Insert("item", param1);
    }

    /// <summary>
    /// Same snapshot plus a change value; a successful insert leaves its row inDate in dataid.
    /// </summary>
    public void BackendAdd(int i)
    {
        Param param1 = new Param();
        param1.Add("coin", property.coin);
        param1.Add("gem", property.gem);
        param1.Add("energy", property.energy);
        param1.Add("day", timer.day);
        param1.Add("level", levelm.theatherlevel);
        param1.Add("floor", buildinginfo.currentfloor);
        param1.Add("change", i);
        Backend.GameInfo.Insert("item", param1, (insertComplete) =>
        {
            if (insertComplete.IsSuccess())
            {
                dataid = insertComplete.GetInDate();
            }
        });
    }

    public void Usermovieplus(int agecode, int power1, int power2, int genre, int movietime, string title, string movietext)
    {
        Param param1 = new Param();
        // An empty nickname is replaced with a fixed placeholder name before the film is
        // published.
        if (nickname == "")
        {
            nickname = "익명의 감독";
        }
        param1.Add("nickname", nickname);
        param1.Add("agecode", agecode);
        param1.Add("power1", power1);
        param1.Add("power2", power2);
        param1.Add("genre", genre);
        param1.Add("movietime", movietime);
        param1.Add("title", title);
        param1.Add("movietext", movietext);
        Debug.Log(Backend.GameInfo.Insert("usermovie", param1));
    }

    /// <summary>
    /// Records one sale as two rows, one holding the title and one holding the film's inDate;
    /// Popmovieget ranks films from the second table. Only the first ten calls on this instance
    /// send anything.
    /// </summary>
    public void Usermoviesold(string mindate, string title)
    {
        if (nomoreupdate < 10)
        {
            Param param1 = new Param();
            param1.Add("t", title);
            // Both callbacks write dataid, so after both succeed it holds whichever answer arrived
            // last.
            Backend.GameInfo.Insert("soldmovie", param1, (insertComplete) =>
            {
                if (insertComplete.IsSuccess())
                {
                    dataid = insertComplete.GetInDate();
                }
            });
            Param param2 = new Param();
            param2.Add("i", mindate);
            Backend.GameInfo.Insert("soldmovieindate", param2, (insertComplete) =>
            {
                if (insertComplete.IsSuccess())
                {
                    dataid = insertComplete.GetInDate();
                }
            });
            nomoreupdate++;
        }
    }

    /// <summary>
    /// Ranks films by how often their inDate appears in up to 100 soldmovieindate rows, then
    /// returns the top five keyed 1 to 5 by rank.
    /// </summary>
    public Dictionary<int, Fdata> Popmovieget()
    {
        Dictionary<int, Fdata> totalmovie = new Dictionary<int, Fdata>();
        // Sized one past the 100-row read so the shift below can read index k + 1 at the end.
        string[] indatetext = new string[101];
        int[] indatecount = new int[101];
        usernicknamelist2 = new List<string>();
        indatelist2 = new List<string>();
        BackendReturnObject bimv = Backend.GameInfo.GetPublicContents("soldmovieindate", 100);
        LitJson.JsonData jsonimv = bimv.GetReturnValuetoJSON();
        Debug.Log(bimv);
        int inmovie100count = jsonimv["rows"].Count;  //number of rows
        for (int i = 0; i < inmovie100count; i++)
        {
            indatetext[i] = jsonimv["rows"][i]["i"]["S"].ToString();
        }
        // Removes repeats in place. Each match shifts the tail left, shortens the count, and steps
        // j back so the moved entry is checked too. indatecount[i] ends up as the number of extra
        // copies, so a film sold once counts 0. Rows A,B,A,C,A become A,B,C with counts 2,0,0. The
        // last distinct entry is never visited as i, so it keeps the array default of 0.
        for (int i = 0; i < inmovie100count - 1; i++)
        {
            int samecount = 0;
            for (int j = i + 1; j < inmovie100count; j++)
            {
                if (indatetext[i] == indatetext[j])
                {
                    samecount++;
                    for (int k = j; k < inmovie100count; k++)
                    {
                        indatetext[k] = indatetext[k + 1];
                    }
                    inmovie100count--;
                    j--;
                }
            }
            indatecount[i] = samecount;
        }
        // Exchange sort into descending count; each text swaps with its count, so pairs stay
        // together. Ties have no set order.
        for (int i = 0; i < inmovie100count - 1; i++)
        {
            for (int j = i + 1; j < inmovie100count; j++)
            {
                if (indatecount[i] < indatecount[j])
                {
                    int temp1 = indatecount[j];
                    string temp2 = indatetext[j];
                    indatecount[j] = indatecount[i];
                    indatetext[j] = indatetext[i];
                    indatecount[i] = temp1;
                    indatetext[i] = temp2;
                }
            }
        }

        // Always asks for five films; with fewer distinct sold films only the ones found are
        // added below.
        BackendReturnObject bim0 = Backend.GameInfo.GetContentsByIndate("usermovie", indatetext[0]);
        BackendReturnObject bim1 = Backend.GameInfo.GetContentsByIndate("usermovie", indatetext[1]);
        BackendReturnObject bim2 = Backend.GameInfo.GetContentsByIndate("usermovie", indatetext[2]);
        BackendReturnObject bim3 = Backend.GameInfo.GetContentsByIndate("usermovie", indatetext[3]);
        BackendReturnObject bim4 = Backend.GameInfo.GetContentsByIndate("usermovie", indatetext[4]);

        LitJson.JsonData json0 = bim0.GetReturnValuetoJSON();
        LitJson.JsonData json1 = bim1.GetReturnValuetoJSON();
        LitJson.JsonData json2 = bim2.GetReturnValuetoJSON();
        LitJson.JsonData json3 = bim3.GetReturnValuetoJSON();
        LitJson.JsonData json4 = bim4.GetReturnValuetoJSON();

        // The last argument is showings per day: daytime 600 with movietime 110 and cleantime 10
        // gives 600 / 120 = 5. The publish week is the current timer.week, and Down and Week start
        // at 0.
        if (inmovie100count > 0) totalmovie.Add(1, new Fdata(0, 0, Convert.ToInt32(json0["row"][0]["agecode"]["N"].ToString()), Convert.ToInt32(json0["row"][0]["power1"]["N"].ToString()), Convert.ToInt32(json0["row"][0]["power2"]["N"].ToString()),
    Convert.ToInt32(json0["row"][0]["genre"]["N"].ToString()), Convert.ToInt32(json0["row"][0]["movietime"]["N"].ToString()), timer.week, json0["row"][0]["title"]["S"].ToString(), json0["row"][0]["movietext"]["S"].ToString(), floorinfo.daytime/(Convert.ToInt32(json0["row"][0]["movietime"]["N"].ToString()) + floorinfo.cleantime)));  //Down, Week, Agecode, Power1, Power2, Genre, Movietime, Publishweek, Title, Movietext, Cafepos
        if (inmovie100count > 1) totalmovie.Add(2, new Fdata(0, 0, Convert.ToInt32(json1["row"][0]["agecode"]["N"].ToString()), Convert.ToInt32(json1["row"][0]["power1"]["N"].ToString()), Convert.ToInt32(json1["row"][0]["power2"]["N"].ToString()),
    Convert.ToInt32(json1["row"][0]["genre"]["N"].ToString()), Convert.ToInt32(json1["row"][0]["movietime"]["N"].ToString()), timer.week, json1["row"][0]["title"]["S"].ToString(), json1["row"][0]["movietext"]["S"].ToString(), floorinfo.daytime / (Convert.ToInt32(json1["row"][0]["movietime"]["N"].ToString()) + floorinfo.cleantime)));
        if (inmovie100count > 2) totalmovie.Add(3, new Fdata(0, 0, Convert.ToInt32(json2["row"][0]["agecode"]["N"].ToString()), Convert.ToInt32(json2["row"][0]["power1"]["N"].ToString()), Convert.ToInt32(json2["row"][0]["power2"]["N"].ToString()),
    Convert.ToInt32(json2["row"][0]["genre"]["N"].ToString()), Convert.ToInt32(json2["row"][0]["movietime"]["N"].ToString()), timer.week, json2["row"][0]["title"]["S"].ToString(), json2["row"][0]["movietext"]["S"].ToString(), floorinfo.daytime / (Convert.ToInt32(json2["row"][0]["movietime"]["N"].ToString()) + floorinfo.cleantime)));
        if (inmovie100count > 3) totalmovie.Add(4, new Fdata(0, 0, Convert.ToInt32(json3["row"][0]["agecode"]["N"].ToString()), Convert.ToInt32(json3["row"][0]["power1"]["N"].ToString()), Convert.ToInt32(json3["row"][0]["power2"]["N"].ToString()),
    Convert.ToInt32(json3["row"][0]["genre"]["N"].ToString()), Convert.ToInt32(json3["row"][0]["movietime"]["N"].ToString()), timer.week, json3["row"][0]["title"]["S"].ToString(), json3["row"][0]["movietext"]["S"].ToString(), floorinfo.daytime / (Convert.ToInt32(json3["row"][0]["movietime"]["N"].ToString()) + floorinfo.cleantime)));
        if (inmovie100count > 4) totalmovie.Add(5, new Fdata(0, 0, Convert.ToInt32(json4["row"][0]["agecode"]["N"].ToString()), Convert.ToInt32(json4["row"][0]["power1"]["N"].ToString()), Convert.ToInt32(json4["row"][0]["power2"]["N"].ToString()),
Convert.ToInt32(json4["row"][0]["genre"]["N"].ToString()), Convert.ToInt32(json4["row"][0]["movietime"]["N"].ToString()), timer.week, json4["row"][0]["title"]["S"].ToString(), json4["row"][0]["movietext"]["S"].ToString(), floorinfo.daytime / (Convert.ToInt32(json4["row"][0]["movietime"]["N"].ToString()) + floorinfo.cleantime)));
        // Nicknames and inDates are added in rank order so they line up with keys 1 to 5.
        if (inmovie100count > 0) usernicknamelist2.Add(json0["row"][0]["nickname"]["S"].ToString());
        if (inmovie100count > 1) usernicknamelist2.Add(json1["row"][0]["nickname"]["S"].ToString());
        if (inmovie100count > 2) usernicknamelist2.Add(json2["row"][0]["nickname"]["S"].ToString());
        if (inmovie100count > 3) usernicknamelist2.Add(json3["row"][0]["nickname"]["S"].ToString());
        if (inmovie100count > 4) usernicknamelist2.Add(json4["row"][0]["nickname"]["S"].ToString());
        if (inmovie100count > 0) indatelist2.Add(json0["row"][0]["inDate"]["S"].ToString());
        if (inmovie100count > 1) indatelist2.Add(json1["row"][0]["inDate"]["S"].ToString());
        if (inmovie100count > 2) indatelist2.Add(json2["row"][0]["inDate"]["S"].ToString());
        if (inmovie100count > 3) indatelist2.Add(json3["row"][0]["inDate"]["S"].ToString());
        if (inmovie100count > 4) indatelist2.Add(json4["row"][0]["inDate"]["S"].ToString());
        return totalmovie;
    }

    /// <summary>
    /// Returns up to 50 published films keyed 1 to usermoviecount, in the order the server sends
    /// them, and refills usernicknamelist and indatelist in that same order.
    /// </summary>
    public Dictionary<int, Fdata> Usermovieget()
    {
        BackendReturnObject bi = Backend.GameInfo.GetTableList();
        Dictionary<int, Fdata> totalmovie = new Dictionary<int, Fdata>();
        usernicknamelist = new List<string>();
        indatelist = new List<string>();
        // The table-list call works as a connection check. If it fails, the dictionary and lists
        // come back empty and usermoviecount keeps its old value.
        if (bi.IsSuccess())
        {
            BackendReturnObject bim = Backend.GameInfo.GetPublicContents("usermovie", 50);  //capped at 50
            LitJson.JsonData json1 = bim.GetReturnValuetoJSON();
            usermoviecount = json1["rows"].Count;  //number of rows
            Debug.Log(bim);
            for (int i = 0; i < usermoviecount; i++)
            {
                // Same Fdata layout as in Popmovieget, including the showings-per-day division.
                totalmovie.Add(i + 1, new Fdata(0, 0, Convert.ToInt32(json1["rows"][i]["agecode"]["N"].ToString()), Convert.ToInt32(json1["rows"][i]["power1"]["N"].ToString()), Convert.ToInt32(json1["rows"][i]["power2"]["N"].ToString()),
                    Convert.ToInt32(json1["rows"][i]["genre"]["N"].ToString()), Convert.ToInt32(json1["rows"][i]["movietime"]["N"].ToString()), timer.week, json1["rows"][i]["title"]["S"].ToString(), json1["rows"][i]["movietext"]["S"].ToString(), floorinfo.daytime / (Convert.ToInt32(json1["rows"][i]["movietime"]["N"].ToString()) + floorinfo.cleantime)));  //Down, Week, Agecode, Power1, Power2, Genre, Movietime, Publishweek, Title, Movietext, Cafepos
                usernicknamelist.Add(json1["rows"][i]["nickname"]["S"].ToString());
                indatelist.Add(json1["rows"][i]["inDate"]["S"].ToString());
                Debug.Log("체크");
            }
        }

        return totalmovie;
    }
}
