using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Holds per-floor counts and timings as inspector fields. Nothing in this class computes or
/// changes them.
/// </summary>
public class Keyfactor : MonoBehaviour
{
    public int myfloor; //내 층수
    public int mymovie; //상영관 1-3관 중 몇관인지
    public int mycleanstaff; //해당층에 일하는 클린담당 수 
    public int myfloorstaff;//해당층에 일하는 플로어담당 수
    public int mywaitingnumber; // 해당층 라운지안에 있는 사람 수
    public int mytotalcustomer; // 임시 하루 있는 총 손님 수
    public int mydirty;//이전 청소 후 더러운 정도
    public int mycleanspeed;//내가 청소하는데 걸리는 시간
    public int mycheckspeed;//차지에서 사람 나보내는데 걸리는 시간

    public int thistimecustomer;//이번 상영 손님수

    void Start(){}
    void Update() { }

    void Mycleanspeedcal()
    {

    }
    void Mycheckspeedcal()
    {
    }
}
