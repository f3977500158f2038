using UnityEngine;

/// <summary>
/// The second kind of actor that WheelIntro shows and hides on the film wheel.
/// </summary>
public class MoviecType2 : MonoBehaviour
{
}
