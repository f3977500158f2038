/*
 * Lets ES3 save Timer[] by passing each element to ES3Type_Timer.Instance, which must already
 * exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_TimerArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_TimerArray() : base(typeof(Timer[]), ES3Type_Timer.Instance)
		{
			Instance = this;
		}
	}
}
