/*
 * Runs one selling counter. When Update sees want set while no sale is running, it sets
 * salingcheck and starts Saling. Saling waits a time scaled by speed, employee count, a skill flag
 * and the play mode, read from Boxsetting when boxcheck is true or Consetting otherwise, then sets
 * done and clears salingcheck. Alongside, Check reruns every two seconds and sets distance from
 * how many visitors are still unfinished. Start must fetch the settings from Qm before any sale
 * begins, since Saling reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Info : MonoBehaviour
{
    public GameObject Qm;

    public GameObject Boxobject;
    public GameObject Conobject;

    public bool boxcheck;
    public bool opencheck;
    public bool caramelcheck;
    public bool setcheck;

    public int qline;
    public int level;
    public float speed;
    public int employee;
    public float satisfaction;
    public float floorstartspace;
    public float priceoption;
    public double price;

    public float skill;
    public float modenum;
    public float floorspace;
    IEnumerator coroutine;

    public int totalvisit;
    public int totaldone;
    public int totalgohome;
    public int autoin;

    public float waitingpointx;
    public float waitingpointy;

    public float liftx;
    public float distance;

    public bool waitdr;

    public bool salingcheck;

    public bool want;
    public bool done;

    private Boxsetting boxset;
    private Consetting conset;
    private Levelup boxpop;
    private Levelupcon conpop;

    /// <summary>
    /// Reading and writing clamp the stored value to at most 1. Lower values are kept unchanged.
    /// </summary>
    public float Satisfaction
    {
        get
        {
            if(satisfaction > 1)
            {
                satisfaction = 1;
            }
            return satisfaction;
        }
        set
        {
            satisfaction = value;
            if (satisfaction > 1)
            {
                satisfaction = 1;
            }
        }
    }

    void Awake()
    {
        // A set opencheck loads the starting values once and is then cleared.
        if(opencheck)
        {
            Newgame();
            opencheck = false;
        }
        StartCoroutine(Check());
    }

    // Start is called before the first frame update
    void Start()
    {
        if (salingcheck)
        {
            salingcheck = false;
        }
        boxset = Qm.GetComponent<Boxsetting>(); 
        conset = Qm.GetComponent<Consetting>();

        boxpop = Boxobject.GetComponent<Levelup>();
        conpop = Conobject.GetComponent<Levelupcon>();

        // Both popups are switched on only long enough for BasicUpdate to run on them, then hidden
        // again.
        Boxobject.SetActive(true);
        Conobject.SetActive(true);
        boxpop.BasicUpdate();
        conpop.BasicUpdate();
        Boxobject.SetActive(false);
        Conobject.SetActive(false);
    }

    void Newgame()
    {
        qline = 3;
        employee = 1;
        level = 1;
        satisfaction = 0.5f;
        distance = 0.6f;
    }
    // Update is called once per frame
    void Update()
    {
        // Once every visitor has either been served or gone home, done is cleared.
        if(totalvisit - totaldone - totalgohome == 0)
        {
            done = false;
        }

        // salingcheck is set before the coroutine starts, so later frames do not start a second
        // sale while this one waits.
        if (want && !salingcheck)
        {
            salingcheck = true;
            coroutine = Saling();
            StartCoroutine(coroutine);

        }
    }
    IEnumerator Saling()
    {

        if (boxcheck == true)
        {

       

            // A playmode outside 1 to 4 leaves modenum at its previous value.
            if (boxset.playmode == 1) { modenum = 1f; }
            if (boxset.playmode == 2) { modenum = 1.3f; }
            if (boxset.playmode == 3) { modenum = 0.7f; }
            if (boxset.playmode == 4) { modenum = 0.5f; }

            skill = 1f;
            if (boxset.boxskill[1]) { skill *= 0.5f; }

            // Example: speed 4, employee 2, skill halved and playmode 2 give 4 / 2 × 0.5 × 1.3 =
            // 1.3 seconds.
            yield return new WaitForSeconds((speed / employee) * skill * modenum);
        }
        else
        {
            if (conset.playmode == 1) { modenum = 1f; }
            if (conset.playmode == 2) { modenum = 1.3f; }
            if (conset.playmode == 3) { modenum = 0.7f; }
            if (conset.playmode == 4) { modenum = 0.8f; }


            skill = 1f;
            if (conset.conskill[2] == true) { skill *= 0.5f; }

            yield return new WaitForSeconds((speed / employee) * skill * modenum);
        }
        done = true;
        salingcheck = false;
        StopCoroutine(Saling());
    }

    IEnumerator Check()
    {   
        while (true)
        {
            // Each band tests two counts: visitors not yet done, and that count minus those gone
            // home. If no band matches, for instance at 23 or more, distance keeps its last value.
            // Example: visit 30, done 15 and gohome 3 give 15 and 12, which land in the second
            // band, so distance is 0.5.
            if (0 <= totalvisit - totaldone && totalvisit - totaldone - totalgohome < 10)
             {
                distance = 0.6f;
             }
             else if (10 <= totalvisit - totaldone && totalvisit - totaldone - totalgohome < 14)
             {
                 distance = 0.5f;
             }
             else if (14 <= totalvisit - totaldone && totalvisit - totaldone - totalgohome < 18)
             {
                 distance = 0.4f;
             }
             else if (18 <= totalvisit - totaldone && totalvisit - totaldone - totalgohome < 23)
             {
                 distance = 0.3f;
             }
             yield return new WaitForSeconds(2f);
        } 
    }
}
