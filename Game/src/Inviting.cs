/*
 * Spawns customer objects under Parent. Start first recreates an object for each slot 1 to 5000
 * that Totalcus marks as on screen, then launches SpawnWaves, which loops forever. While Timer's
 * hour is 0 to 14 and fewer than 5000 customers are present, each pass creates one customer, gives
 * it the next slot number and counts it in Totalcus and Property, then waits spawnWait seconds.
 */
using System.Collections;
using UnityEngine;

public class Inviting : MonoBehaviour {
	public float spawnTime;
	public float spawnWait;
	public bool open;

	public GameObject BuildingInfo;

	public GameObject Timer;
	public GameObject Prefab;
	public GameObject Parent;
	public GameObject CustomerManager;
	public GameObject Property;
	public GameObject LevelM;
	public GameObject BoxInfo;
	public GameObject ConInfo;
	private Totalcus totalcus;
	private Timer timer;
	private Property property;
	public GameObject Set;
	private Boxsetting boxset;

	private LevelM levelm;
    private BuildingInfo buildinginfo;
	private Info boxinfo;
	private Info coninfo;

	void Start()
	{	
		timer = Timer.GetComponent<Timer>();
	 	totalcus = CustomerManager.GetComponent<Totalcus>();
		property = Property.GetComponent<Property>();

		levelm = LevelM.GetComponent<LevelM>();
		boxset = Set.GetComponent<Boxsetting>();
		buildinginfo = BuildingInfo.GetComponent<BuildingInfo>();
 		boxinfo = BoxInfo.GetComponent<Info>();
		coninfo = ConInfo.GetComponent<Info>();
		
		StartCoroutine (SpawnWaves ());
        // Index 0 of onscreen is not read here; restored customers reuse their saved slot number.
        for (int i = 1;i<5001;i++ )
        {
            if (totalcus.onscreen[i] == true )
            {
                GameObject newcustomer = Instantiate(Prefab);
                newcustomer.transform.parent = Parent.transform;
                newcustomer.GetComponent<Newplayer>().mynum = i;
                totalcus.totalnowcustomer++;
            }
        }
	}

	IEnumerator SpawnWaves ()
	{
		while (true) 
		{
			// open is recomputed on every pass, so spawning stops and resumes with the timer's
			// hour.
			if (0 <= timer.hour && timer.hour < 15) open = true;
			else open = false; 

			if (open && totalcus.totalnowcustomer < 5000)
			{
				// Each level starts from a base, subtracts currentfloor and clamps the result. At
				// level 1, floor 3 gives 8 - 3 + 2 = 7, while floor 1 gives 9, which is cut to 8.
				// Levels below 1 leave spawnWait unchanged.
				int level = levelm.theatherlevel;
                if (level == 1)
				{
                    spawnWait = 8f;
                    spawnWait = spawnWait - (buildinginfo.currentfloor) + 2;
                    if (spawnWait < 6)
                    {
                        spawnWait = 6f;
                    }
                    else if (spawnWait > 8f)
                    {
                        spawnWait = 8f;
                    }
                }
				else if (level == 2)
				{
                    spawnWait = 7f;
                    spawnWait = spawnWait - (buildinginfo.currentfloor) + 4;
                    if (spawnWait < 4)
                    {
                        spawnWait = 4f;
                    }
                    else if (spawnWait > 6)
                    {
                        spawnWait = 6f;
                    }
                }
				else if (level == 3)
				{
                    spawnWait = 4f;
                    spawnWait = spawnWait - (buildinginfo.currentfloor) + 8;
                    if (spawnWait < 2.5f)
                    {
                        spawnWait = 2.5f;
                    }
                    else if (spawnWait > 4f)
                    {
                        spawnWait = 4f;
                    }
                }
				else if (level == 4)
				{
                    spawnWait = 3f;
                    spawnWait = spawnWait - (buildinginfo.currentfloor) + 11;
                    if (spawnWait < 1.5f)
                    {
                        spawnWait = 1.5f;
                    }
                    else if (spawnWait > 2.5f)
                    {
                        spawnWait = 2.5f;
                    }
                }
				else if (level >= 5)
				{
                    spawnWait = 1.2f;
                }

				// The skill shortens the wait to a fifth, so 7 seconds becomes 1.4.
				if(boxset.boxskill[3] == true)
				{
					spawnWait *= 0.2f;
				}

				// Checked after the skill, so it overrides it: at level 2 any priceoption above
				// 140 forces a 15-second wait.
				if(100f+levelm.theatherlevel*20f - boxinfo.priceoption < 0)
				{
					spawnWait = 15;
				}


				GameObject newcustomer = Instantiate(Prefab);

				newcustomer.transform.parent = Parent.transform;


                totalcus.totalnowcustomer++;
				// cusnum cycles through 1 to 5000. When customerno is 4999, cusnum is 5000 and
				// customerno resets to 0, so the next customer gets 1.
				int cusnum = totalcus.customerno%5000+1;
				totalcus.customerno++;
                property.dailycustomer++;
                totalcus.Newcustomer(cusnum);

				if(cusnum == 5000) totalcus.customerno = 0;

                newcustomer.GetComponent<Newplayer>().mynum = cusnum;

            }
            // While closed or full, no new spawnWait is computed. The loop then waits using the
            // last value, or the field's initial value if none was computed yet.
            yield return new WaitForSeconds(spawnWait);
		}

	}
}
