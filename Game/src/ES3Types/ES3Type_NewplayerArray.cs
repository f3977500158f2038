/*
 * Lets ES3 save Newplayer[] by passing each element to ES3Type_Newplayer.Instance, which must
 * already exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_NewplayerArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_NewplayerArray() : base(typeof(Newplayer[]), ES3Type_Newplayer.Instance)
		{
			Instance = this;
		}
	}
}
