/*
 * Keeps the movie catalogue and the player's film collections as int-keyed dictionaries of Fdata.
 * Start loads every catalogue row from the movielist CSV into totalmovie. Only when open is set
 * does it create the collection dictionaries and seed one film through PreMovieSet. The two Check
 * methods turn age and genre codes into display labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class FloorController : MonoBehaviour
{
    public Dictionary<int, Fdata> fdataMap;
    public Dictionary<int, Fdata> predata;
    public Dictionary<int, Fdata> totalmovie;
    public Dictionary<int, Fdata> knownmovie;
    public Dictionary<int, Fdata> tomorrowmovie;
    public Dictionary<int, Fdata> mymakingfilm;

    public int[] mymovielist;//무비코드별 보유개수

    public FloorInfo floorinfo;
    /// <summary>
    /// When true, Start builds empty collections and the first film, then clears the flag; when
    /// false those dictionaries are left as they are.
    /// </summary>
    public bool open = false;
    public int totalmovienum;

    List<Dictionary<string, object>> movielist;

    //영화 기본정보 읽기
    private void Start()
    {
        // Row 0 is skipped, so catalogue keys run from 1 to Count-1, and each row's index serves
        // as both its code and its date.
        movielist = CSVReader.Read("movielist");
        totalmovienum = movielist.Count - 1;

        totalmovie = new Dictionary<int, Fdata>();
        for (int i = 1; i < totalmovienum + 1; ++i)
        {
            // Showings per day are daytime divided by running time plus clean time in integer
            // division, e.g. 600 over 120+30 gives 4; that sum must not be zero.
            totalmovie.Add(i, new Fdata(i,
                                        i,
                                        System.Convert.ToInt32(movielist[i]["age"]),
                                        System.Convert.ToInt32(movielist[i]["power1"]),
                                        System.Convert.ToInt32(movielist[i]["power2"]),
                                        System.Convert.ToInt32(movielist[i]["genre"]),
                                        System.Convert.ToInt32(movielist[i]["time"]),
                                        i,
                                        movielist[i]["title"].ToString(),
                                        movielist[i]["intro"].ToString(),
                                        floorinfo.daytime / (System.Convert.ToInt32(movielist[i]["time"]) + floorinfo.cleantime)));
        }

        if (open)
        {
            predata = new Dictionary<int, Fdata>();
            fdataMap = new Dictionary<int, Fdata>();
            tomorrowmovie = new Dictionary<int, Fdata>();
            knownmovie = new Dictionary<int, Fdata>();
            mymakingfilm = new Dictionary<int, Fdata>();

            // Ownership counts are indexed by movie code, so codes must stay below 300.
            mymovielist = new int[300];

            PreMovieSet(100, 1);//처음 만들어진 영화들 임의로 셋팅

            open = false;
        }
    }

    /// <summary>
    /// Adds catalogue code as a newly owned film under key moviecount+1, with opendate as its date,
    /// reading the CSV again on each call. Add throws if that key already exists.
    /// </summary>
    public void PreMovieSet(int code, int opendate)
    {
        List<Dictionary<string, object>> movielist2 = CSVReader.Read("movielist");
        int thiscount = floorinfo.moviecount + 1;
        predata.Add(thiscount, new Fdata(thiscount,
                                        code,
                                        System.Convert.ToInt32(movielist2[code]["age"]),
                                        System.Convert.ToInt32(movielist2[code]["power1"]),
                                        System.Convert.ToInt32(movielist2[code]["power2"]),
                                        System.Convert.ToInt32(movielist2[code]["genre"]),
                                        System.Convert.ToInt32(movielist2[code]["time"]),
                                        opendate,
                                        movielist2[code]["title"].ToString(),
                                        movielist2[code]["intro"].ToString(),
                                        floorinfo.daytime / (System.Convert.ToInt32(movielist2[code]["time"]) + floorinfo.cleantime)));

        // A repeated code gets its copy number appended, so the second copy becomes title2 while
        // the first keeps the plain title.
        mymovielist[code]+=1;
        if (mymovielist[code] > 1)
        {
            predata[thiscount].title = predata[thiscount].title + mymovielist[code].ToString();
        }

        // knownmovie gets the same Fdata instance under its own counter, so later field changes
        // show in both dictionaries.
        int knowncount = floorinfo.onlyplusmoviecount + 1;
        knownmovie[knowncount] = predata[thiscount];
        floorinfo.onlyplusmoviecount += 1;

        floorinfo.moviecount += 1;
    }

    /// <summary>
    /// Codes 1 to 3 have their own labels; any other code, including 0, gets the fourth.
    /// </summary>
    public string Checkage(int i)
    {
        string s;
        if (i == 1)
            s = "전체";
        else if (i == 2)
            s = "12";
        else if (i == 3)
            s = "15";
        else
            s = "청불";
        return s;
    }

    /// <summary>
    /// Codes 1 to 7 have their own labels; 8 and any other value fall to the last one.
    /// </summary>
    public string Checkgenre(int i)
    {
        string s;
        if (i == 1)
            s = "드라마";
        else if (i == 2)
            s = "SF";
        else if (i == 3)
            s = "액션";
        else if (i == 4)
            s = "역사";
        else if (i == 5)
            s = "코미디";
        else if (i == 6)
            s = "애니메이션";
        else if (i == 7)
            s = "재난";
        else
            s = "공포스릴러";

        return s;
    }

}
