/*
 * Draws one customer whose state lives in Totalcus's arrays at index mynum. Start picks the
 * animator controller and copies the position, sorting order and scale. Update copies them again
 * while the customer moves, sets the walk animation, and destroys the object once the customer is
 * off screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Sprites;

public class Newplayer : MonoBehaviour
{
    private GameObject CusManager;
    private Totalcus totalcus;
    private SpriteRenderer rend;
    private Animator animator;
    private Animator ani;
    private Color transparent = new Color(1f, 1f, 1f, 0f);
    private Color visible = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Index into Totalcus's per-customer arrays; it must be set before Start runs.
    /// </summary>
    public int mynum;

    // Start is called before the first frame update
    void Start()
    {
        CusManager = GameObject.FindGameObjectWithTag("CusManager");
        totalcus = CusManager.GetComponent<Totalcus>();
        rend = GetComponent<SpriteRenderer>();
        animator = this.gameObject.GetComponent<Animator>();
        animator.runtimeAnimatorController = totalcus.GuestList[totalcus.characternum[mynum]].runtimeAnimatorController;
        // This search checks this object first, so it returns the same Animator as animator
        // whenever one is attached here.
        ani = GetComponentInChildren<Animator>(true);
        transform.localPosition = new Vector3(totalcus.nowx[mynum], totalcus.nowy[mynum], 0);
        rend.sortingOrder = totalcus.sortingnum[mynum];
        this.transform.localScale = totalcus.cusscale[mynum];
    }

    // Update is called once per frame
    void Update()
    {
        if (totalcus.moving[mynum] || totalcus.movingupdown[mynum])
        {
            transform.localPosition = new Vector3(totalcus.nowx[mynum], totalcus.nowy[mynum], 0);
            rend.sortingOrder = totalcus.sortingnum[mynum];
            this.transform.localScale = totalcus.cusscale[mynum];
        }
        // In waiting place 17 only the sorting order is refreshed; the Speed parameter keeps its
        // last value.
        if (totalcus.waitingplace[mynum] == 17)  //cafewait
        {
            rend.sortingOrder = totalcus.sortingnum[mynum];
        }
        else
        {
            Animation();
        }
        if (!totalcus.onscreen[mynum])
        {
            Destroy(this.gameObject);
        }
    }

    private void Animation()
    {
        // Speed is 1 while the customer walks and 0 when it stands still.
        if (totalcus.moving[mynum])
        {
            ani.SetFloat("Speed", 1);
        }
        else
        {
            ani.SetFloat("Speed", 0);
        }
    }
}
