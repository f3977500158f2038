/*
 * Lets ES3 save SceneController[] by passing each element to ES3Type_SceneController.Instance,
 * which must already exist when constructed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_SceneControllerArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_SceneControllerArray() : base(typeof(SceneController[]), ES3Type_SceneController.Instance)
		{
			Instance = this;
		}
	}
}
