/*
 * Lets ES3 save LoginManager[] by passing each element to ES3Type_LoginManager.Instance, which
 * must already exist when constructed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_LoginManagerArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_LoginManagerArray() : base(typeof(LoginManager[]), ES3Type_LoginManager.Instance)
		{
			Instance = this;
		}
	}
}
