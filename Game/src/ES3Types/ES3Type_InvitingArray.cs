/*
 * Lets ES3 save Inviting[] by passing each element to ES3Type_Inviting.Instance, which must
 * already exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	public class ES3Type_InvitingArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
		public ES3Type_InvitingArray() : base(typeof(Inviting[]), ES3Type_Inviting.Instance)
		{
			Instance = this;
		}
	}
}
