/// <summary>
/// Holds one item's code, title, effect text, time text and count, each assigned once by the
/// constructor from its five arguments in order.
/// </summary>
public class Itemdata{
    public string codenum;

    public string title;
    public string effecttext;
    public string timetext;
    public double howmany;
    
    public Itemdata(string newcodenum,string newtitletext,string neweffecttext,string newtimetext,double newhowmany)
    {
        codenum = newcodenum;

        title = newtitletext;
        effecttext = neweffecttext;
        timetext = newtimetext;
        howmany = newhowmany;
    }
}
