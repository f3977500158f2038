/*
 * Holds the player's coin, gem and energy balances. The Plus methods add and the Using methods
 * deduct only when the balance covers the amount; otherwise they show the matching alert and
 * return false. When the device reports any network route and the scene controller's ID is not
 * empty, the amount is also passed to NetworkM.BackendAdd. Start must run first, since the alerts,
 * sc and networkm are set there.
 */
using UnityEngine;

public class Property : MonoBehaviour
{
    public double coin;
    public int gem;
    public int energy;

    public double dticketcoin;
    public double dpopcorncoin;
    public double dtipcoin;
    public double drefundcoin;
    public double dadcoin;

    public int dailycustomer;

    public GameObject Coinalert;
    public GameObject Gemalert;
    public GameObject Energyalert;
    public GameObject ShopPop;
    public GameObject NetworkM;

    private Alert coinalert;
    private Alert gemalert;
    private Alert energyalert;
    private NetworkM networkm;
    /// <summary>
    /// Overwritten in Start by the object tagged SceneManager, so any value set in the inspector is
    /// replaced.
    /// </summary>
    public SceneController sc;
     
    private void Start()
    {
        sc = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneController>();

        coinalert = Coinalert.GetComponent<Alert>();
        gemalert = Gemalert.GetComponent<Alert>();
        energyalert = Energyalert.GetComponent<Alert>();
        networkm = NetworkM.GetComponent<NetworkM>();
    }

    /// <summary>
    /// Unlike the other methods it never calls the backend.
    /// </summary>
    public void Pluscoin(double i)
    {
        coin += i;
    }

    public void Plusbigcoin(double i)
    {
        coin += i;
        // Reachability only says a route exists, not that the server answers.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (sc.ID != "")
            {
                // Convert.ToInt32 rounds to the nearest integer, halves to even, so 2.5 sends 2,
                // and it throws OverflowException outside the int range.
                networkm.BackendAdd(System.Convert.ToInt32(i));
            }
        }
    }

    public void Plusgem(int i)
    {
        gem += i;
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (sc.ID != "")
            {
                networkm.BackendAdd(i);
            }
        }
    }

    public void Plusenergy(int i)
    {
        energy += i;
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (sc.ID != "")
            {
                networkm.BackendAdd(i);
            }
        }
    }

    /// <summary>
    /// The int amount is compared with the double balance; on failure the balance is left
    /// unchanged.
    /// </summary>
    public bool Usingcoin(int i)
    {
        if (coin >= i)
        {
            coin -= i;
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (sc.ID != "")
                {
                    networkm.BackendAdd(i);
                }
            }
            return true;
        }
        else
        {
            Coinalert.SetActive(true);
            coinalert.FadeIn();
            return false;
        }

    }

    public bool Usinggem(int i)
    {
        if (gem >= i)
        {
            gem -= i;
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (sc.ID != "")
                {
                    networkm.BackendAdd(i);
                }
            }
            return true;
        }
        else
        {
            Gemalert.SetActive(true);
            gemalert.FadeIn();
            return false;
        }

    }

    public bool Usingenergy(int i)
    {
        if (energy >= i)
        {
            energy -= i;
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (sc.ID != "")
                {
                    networkm.BackendAdd(i);
                }
            }
            return true;
        }
        else
        {
            Energyalert.SetActive(true);
            energyalert.FadeIn();
            return false;
        }
    }
}
