/*
 * Saves and loads the single int mynum of a Newplayer component through ES3, under the key
 * "mynum".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	[ES3PropertiesAttribute("mynum")]
	public class ES3Type_Newplayer : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_Newplayer() : base(typeof(Newplayer))
		{
			Instance = this;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (Newplayer)obj;
			
			writer.WriteProperty("mynum", instance.mynum, ES3Type_int.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (Newplayer)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "mynum":
						instance.mynum = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Any other stored key is skipped, so its value is consumed without touching
					// the component, and reading continues with the next key.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
