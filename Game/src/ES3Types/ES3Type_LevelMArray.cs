/*
 * Lets ES3 save LevelM[] by passing each element to ES3Type_LevelM.Instance, which must already
 * exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_LevelMArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_LevelMArray() : base(typeof(LevelM[]), ES3Type_LevelM.Instance)
		{
			Instance = this;
		}
	}
}
