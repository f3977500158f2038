using TMPro;
using UnityEngine;

/// <summary>
/// The film details popup: title, age, genre, power, running time, text and stars of one film.
/// temppicklevel is the highest star count the film wheel may give.
/// </summary>
public class MovieUnlock : MonoBehaviour
{
    public TextMeshProUGUI title;
    public TextMeshProUGUI age;
    public TextMeshProUGUI genre;
    public TextMeshProUGUI power;
    public TextMeshProUGUI time;
    public TextMeshProUGUI movietext;
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;
    public GameObject Star4;
    public GameObject Star5;
    public GameObject FloorInfo;
    public int temppicklevel;

    private FloorController floorcontroller;

    /// <summary>
    /// A film just added to stock, predata[key]. n is passed on by the callers and changes nothing
    /// shown.
    /// </summary>
    public void Showresult(int key, int n)
    {
        Show(Controller().predata[key]);
    }

    public void ShowresultTotal(int code)
    {
        Show(Controller().totalmovie[code]);
    }

    public void Showresultre(int key)
    {
        Show(Controller().knownmovie[key]);
    }

    public void Showresultfdata(Fdata fdata)
    {
        Show(fdata);
    }

    /// <summary>
    /// Stars from power1 with the bounds of Floorsetting.CheckStar: under 40, 50, 70, 90, else 5.
    /// </summary>
    public static int Stars(float power1)
    {
        if (power1 < 40) return 1;
        if (power1 < 50) return 2;
        if (power1 < 70) return 3;
        if (power1 < 90) return 4;
        return 5;
    }

    private FloorController Controller()
    {
        if (floorcontroller == null)
        {
            floorcontroller = FloorInfo.GetComponent<FloorController>();
        }
        return floorcontroller;
    }

    private void Show(Fdata fdata)
    {
        title.text = fdata.title;
        age.text = Controller().Checkage(fdata.age);
        genre.text = Controller().Checkgenre(fdata.genre);
        power.text = fdata.power1.ToString();
        time.text = fdata.time.ToString() + "분";
        movietext.text = fdata.movietext;
        int stars = Stars(fdata.power1);
        Star1.SetActive(stars == 1);
        Star2.SetActive(stars == 2);
        Star3.SetActive(stars == 3);
        Star4.SetActive(stars == 4);
        Star5.SetActive(stars == 5);
    }
}
