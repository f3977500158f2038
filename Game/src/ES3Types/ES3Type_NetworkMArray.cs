/*
 * Lets ES3 save NetworkM[] by passing each element to ES3Type_NetworkM.Instance, which must
 * already exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_NetworkMArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_NetworkMArray() : base(typeof(NetworkM[]), ES3Type_NetworkM.Instance)
		{
			Instance = this;
		}
	}
}
