/*
 * Lets ES3 save Purchaser[] by passing each element to ES3Type_Purchaser.Instance, which must
 * already exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_PurchaserArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_PurchaserArray() : base(typeof(Purchaser[]), ES3Type_Purchaser.Instance)
		{
			Instance = this;
		}
	}
}
