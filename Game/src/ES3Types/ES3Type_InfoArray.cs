/*
 * Lets ES3 save Info[] by passing each element to ES3Type_Info.Instance, which must already exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_InfoArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_InfoArray() : base(typeof(Info[]), ES3Type_Info.Instance)
		{
			Instance = this;
		}
	}
}
