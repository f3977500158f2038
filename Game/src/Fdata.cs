/// <summary>
/// Plain record for one movie. The first field stores whatever key the caller passes, and the
/// others hold catalogue code, rating, two power values, genre, running time, date, showings count,
/// title and intro; the constructor only copies its arguments.
/// </summary>
public class Fdata
{
    public int floor;
    public int moviecode;
    public int age;
    public int power1;
    public int power2;
    public int genre;
    public int time;
    public int date;
    public int schedule;
    public string title;
    public string movietext;

    public Fdata(int newfloor, int newmoviecode, int newage, int newpower1, int newpower2, int newgenre, int newtime, int newdate, string newtitle, string newmovietext, int newschedule)
    {
        floor = newfloor;
        moviecode = newmoviecode;
        age = newage;
        power1 = newpower1;
        power2 = newpower2;
        genre = newgenre;
        time = newtime;
        date = newdate;
        title = newtitle;
        movietext = newmovietext;
        schedule = newschedule;
    }
}
