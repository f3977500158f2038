/*
 * Lets ES3 save Property[] by passing each element to ES3Type_Property.Instance, which must
 * already exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_PropertyArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_PropertyArray() : base(typeof(Property[]), ES3Type_Property.Instance)
		{
			Instance = this;
		}
	}
}
