/*
 * Lets ES3 save ItemFun[] by passing each element to ES3Type_ItemFun.Instance, which must already
 * exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_ItemFunArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_ItemFunArray() : base(typeof(ItemFun[]), ES3Type_ItemFun.Instance)
		{
			Instance = this;
		}
	}
}
