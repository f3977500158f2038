using UnityEngine;

/// <summary>
/// An actor that WheelIntro shows and hides on the film wheel.
/// </summary>
public class Moviec : MonoBehaviour
{
}
