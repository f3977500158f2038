/*
 * Lets ES3 save Itemdata[] by passing each element to ES3Type_Itemdata.Instance, which must
 * already exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_ItemdataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_ItemdataArray() : base(typeof(Itemdata[]), ES3Type_Itemdata.Instance)
		{
			Instance = this;
		}
	}
}
