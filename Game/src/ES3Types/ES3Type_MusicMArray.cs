/*
 * Lets ES3 save MusicM[] by passing each element to ES3Type_MusicM.Instance, which must already
 * exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_MusicMArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_MusicMArray() : base(typeof(MusicM[]), ES3Type_MusicM.Instance)
		{
			Instance = this;
		}
	}
}
